// Stand-in for DOTween (DG.Tweening): a tween from a value to another over game time, with an
// ease, loops, a delay and a completion callback. TweenRunner plays it from the next frame.

using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        private readonly Func<Vector3> m_Getter;
        private readonly Action<Vector3> m_Setter;
        private readonly float m_Duration;

        private Vector3 m_StartValue;
        private Vector3 m_EndValue;
        private bool m_IsFrom = false;
        private bool m_Started = false;

        private Ease m_Ease = Ease.OutQuad;
        private int m_Loops = 1;
        private bool m_Yoyo = false;
        private float m_Delay = 0.0f;
        private float m_Elapsed = 0.0f;
        private TweenCallback m_OnComplete;

        internal Tween(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;

            TweenRunner.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            m_Ease = ease;
            return this;
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            m_Loops = loops;
            m_Yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            m_Delay = delay;
            return this;
        }

        /// <summary>
        /// Plays from the given value to the current one; the target jumps to the given value at
        /// once, also through the delay.
        /// </summary>
        public Tween From()
        {
            m_IsFrom = true;
            m_StartValue = m_EndValue;
            m_EndValue = m_Getter();
            m_Setter(m_StartValue);
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        /// <summary>
        /// Returns true once the tween has completed.
        /// </summary>
        internal bool Update(float deltaTime)
        {
            m_Elapsed += deltaTime;
            if (m_Elapsed < m_Delay)
                return false;

            // A tween starts from the value its target has when the delay ends.
            if (!m_Started)
            {
                m_Started = true;
                if (!m_IsFrom)
                    m_StartValue = m_Getter();
            }

            float time = m_Elapsed - m_Delay;
            int loop = m_Duration > 0 ? Mathf.FloorToInt(time / m_Duration) : m_Loops;
            bool completed = loop >= m_Loops;

            float t = 1.0f;
            if (completed)
                loop = m_Loops - 1;
            else
                t = (time - loop * m_Duration) / m_Duration;

            if (m_Yoyo && loop % 2 == 1)
                t = 1.0f - t;

            // Not clamped: OutBack overshoots the end value.
            m_Setter(m_StartValue + (m_EndValue - m_StartValue) * Evaluate(m_Ease, t));

            if (completed && m_OnComplete != null)
                m_OnComplete();

            return completed;
        }

        private static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.OutBack)
            {
                // Overshoots by about 10% before settling.
                const float s = 1.70158f;
                t -= 1.0f;
                return t * t * ((s + 1.0f) * t + s) + 1.0f;
            }
            if (ease == Ease.OutBounce)
            {
                // Four falling parabolas, each bounce lower than the one before.
                if (t < 1.0f / 2.75f)
                    return 7.5625f * t * t;
                if (t < 2.0f / 2.75f)
                {
                    t -= 1.5f / 2.75f;
                    return 7.5625f * t * t + 0.75f;
                }
                if (t < 2.5f / 2.75f)
                {
                    t -= 2.25f / 2.75f;
                    return 7.5625f * t * t + 0.9375f;
                }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            }
            // OutQuad
            return -t * (t - 2.0f);
        }
    }
}
