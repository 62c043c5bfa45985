using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    //progress time with delays and loop with delays
    public class ProgressTWithSequence
    {
        private int m_repeatAnimationSequence;
        private float m_delayOnAnimationSequence;
        private int m_cRepeatAnimationSequence;
        private float m_cDelayOnAnimationSequence;

        private ProgressT m_animProgress;

        public ProgressTWithSequence()
        {
            m_animProgress = new ProgressT();
        }

        public void SetSettings(int timesAnimate, float delayOnAnimation, float firstTimeDelay, 
            int repeatAnimationSequence, float delayOnAnimationSequence)
        {
            m_animProgress.SetSettings(timesAnimate, firstTimeDelay, delayOnAnimation);
            m_repeatAnimationSequence = repeatAnimationSequence;
            m_delayOnAnimationSequence = delayOnAnimationSequence;
            Reset(true);
        }


        public void Reset(bool resetFirstDelay = false)
        {
            m_animProgress.Reset(resetFirstDelay);
            m_cRepeatAnimationSequence = m_repeatAnimationSequence;
            // Only a sequence that is followed by another waits the delay.
            m_cDelayOnAnimationSequence = m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1 ? m_delayOnAnimationSequence : 0;
        }

        public float Update(float speed, float deltaTime)
        {
            if (m_animProgress.IsCompleted())
            {
                //wwait for delay, move to other loop
                if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1)
                {
                    m_cDelayOnAnimationSequence -= deltaTime;
                    if (m_cDelayOnAnimationSequence <= 0)
                    {
                        // Counts the finished sequence, so repeatAnimationSequence 3 plays the
                        // sequence 3 times, not 4.
                        m_cRepeatAnimationSequence--;
                        if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1)
                            m_cDelayOnAnimationSequence = m_delayOnAnimationSequence;
                        else
                            m_cDelayOnAnimationSequence = 0; //no delay for last loop
                        // false keeps the first delay spent, so it applies only before the very
                        // first sequence.
                        m_animProgress.Reset(false);
                    }
                }
            }
            else
            {
                m_animProgress.Update(speed, deltaTime);
            }
            return m_animProgress.GetT();
        }

        public float GetT()
        {
            return m_animProgress.GetT();
        }

        public bool IsCompleted()
        {
            // With repeatAnimationSequence 0 or less, completion is the inner progress completing;
            // -1 never completes.
            return m_animProgress.IsCompleted()
                && m_cRepeatAnimationSequence <= 0 && m_repeatAnimationSequence != -1
                && m_cDelayOnAnimationSequence <= 0f;
        }

        public bool IsProgressing()
        {
            return m_animProgress.IsProgressing();
        }
        /// <summary>
        /// Return true if animation is paused on delay between sequences repeats
        /// </summary>
        public bool WaitingForSequenceDalay()
        {
            // Also true before the first sequence finishes, because the counter is loaded with the
            // full delay on Reset when another sequence follows.
            return m_cDelayOnAnimationSequence > 0f;
        }

        /// <summary>
        /// force set animation progress /0-1/ and reset completed
        /// </summary>
        public void SetT(float time)
        {
            m_animProgress.SetT(time);
        }

        public void SetFirstTimeDelay(float progress)
        {
            m_animProgress.SetFirstTimeProgress(progress);
        }
    }
}
