/*
 * Turns elapsed seconds into an animation value. Update feeds delta, scaled by _Duration, into a
 * ProgressTWithSequence and maps its 0–1 progress through a built-in wave or a custom
 * AnimationCurve. Reset pushes the public fields into the sequence, OnEnable picks where a run
 * starts, and COMPLETED_ANIMATION is dispatched once when the whole sequence ends.
 */
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    [System.Serializable]
    public class TimingWrapper : IInspectable
    {
        public enum ANIMATION_TYPE
        {
            SIN,
            HALF_SIN,
            QUATER_SIN,
            COS,
            /// <summary>
            /// //digital makes jumps from 0 / 1 by length== repeats
            /// </summary>
            DIGITAL,
            LINEAR

        }

        public enum START_TIME
        {
            START,
            START_ONCE,
            RANDOM,
            RANDOM_ONCE
        }

        public Signal COMPLETED_ANIMATION = new Signal();

        public bool _CustomAnimation;
        public AnimationCurve _CustomCurve;



        public ANIMATION_TYPE _AnimationType = ANIMATION_TYPE.SIN;

        public START_TIME _StartType = START_TIME.START;

        public float _Duration = 1;

        /// <summary>
        /// -1 foerver
        /// </summary>
        public int _Repeats = -1;

        private float m_T;

        /// <summary>
        /// Able to put delay on first anim - in seconds
        /// </summary>
        public float _FirstDelay;
        public float _Delay;

        public int _RepeatSequence;
        public float _TimesSequenceDelay;

        /// <summary>
        /// The constructor sets no settings, so the public fields reach this object only when Reset
        /// runs, directly or from OnEnable; edits to those fields apply after the next Reset.
        /// </summary>
        private ProgressTWithSequence m_ProgressTWithSequence;

        private bool m_Completed;

        private bool m_StartTimeSet = false;

        public TimingWrapper()
        {
            m_ProgressTWithSequence = new ProgressTWithSequence();
        }


        public float Update(float delta)
        {

            // Passing delta / _Duration as the step makes one run last _Duration seconds: with
            // _Duration 2 and 0.5-second frames, t grows 0.25 per call.
            float t = m_ProgressTWithSequence.Update(delta / _Duration,delta);
            bool completed = m_ProgressTWithSequence.IsCompleted();
            // The value is mapped one last time on the call where completion is first seen, so the
            // signal fires once; later calls return 1 without evaluating the curve.
            if (!m_Completed)
            {
                if (_CustomAnimation)
                    m_T = _CustomCurve.Evaluate(t);
                else
                    m_T = GetOverrideTime(t, _AnimationType);

                if (completed)
                    COMPLETED_ANIMATION.Dispatch();
                m_Completed = completed;
            }
            else
            {
                m_T = 1;
            }
            return m_T;
        }

        /// <summary>
        /// Traced values for t from 0 to 1: SIN gives 0.5 at 0, about 1 at 0.25 and about 0 at
        /// 0.75. COS starts at 1 and dips to about 0 at 0.5. HALF_SIN rises from 0 to about 1 at
        /// 0.5 and falls back. QUATER_SIN rises from 0 to about 1 at 1. Any other type falls
        /// through to the digital step, which gives 1 up to 0.5 and 0 after.
        /// </summary>
        public static float GetOverrideTime(float t, ANIMATION_TYPE animationType)
        {
            if (animationType == ANIMATION_TYPE.HALF_SIN)
                return Mathf.Sin(t * 3.1415f);
            if (animationType == ANIMATION_TYPE.COS)
                return (Mathf.Cos(t * 6.283f) + 1f) / 2f;
            if (animationType == ANIMATION_TYPE.SIN)
                return (Mathf.Sin(t * 6.283f) + 1f) / 2f;
            if (animationType == ANIMATION_TYPE.QUATER_SIN)
                return Mathf.Sin(t * 1.57079f);
            if (animationType == ANIMATION_TYPE.LINEAR)
                return t;
            //DIGITAL
            if (t > 0.5f)
                return 0f;
            return 1f;
        }

        public void OnEnable()
        {
            if (_StartType == START_TIME.START || _StartType == START_TIME.START_ONCE)
            {
                if (!m_StartTimeSet || _StartType == START_TIME.START)
                {
                    Reset();
                    m_StartTimeSet = true;
                }
            }
            if (_StartType == START_TIME.RANDOM || _StartType == START_TIME.RANDOM_ONCE)
            {
                if (!m_StartTimeSet || _StartType == START_TIME.RANDOM)
                {
                    // Randomizes the start point. With no first delay, t jumps to a random point
                    // of the run; otherwise a random share of the first delay counts as already
                    // waited.
                    if (_FirstDelay == 0)
                    {
                        Reset();
                        m_ProgressTWithSequence.SetT(UnityEngine.Random.value);
                    }
                    else
                    {
                        Reset();
                        m_ProgressTWithSequence.SetFirstTimeDelay(UnityEngine.Random.value);
                    }
                    m_StartTimeSet = true;
                }
            } 
        }

        public void Reset()
        {
            m_StartTimeSet = false;
            m_Completed = false;
            m_ProgressTWithSequence.SetSettings(_Repeats, _Delay, _FirstDelay,
                                                _RepeatSequence, _TimesSequenceDelay);

        }



    }
}
