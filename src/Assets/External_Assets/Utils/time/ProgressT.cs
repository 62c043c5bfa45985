/*
 * Advances a progress value t by a caller-given step on each Update, after an initial delay. It
 * repeats the run a set number of times, or endlessly for -1, with a delay between runs.
 * SetSettings stores the limits, and Reset copies them into the m_c working counters that Update
 * counts down.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    public class ProgressT
    {

        private float m_t;

        private bool m_progressCompleted;

        private int m_times;
        private float m_delayTime;
        private float m_firstTimeDelay;

        private int m_cTimes;
        private float m_cDelayTime;
        private float m_cFirstTimeDelay;

        public System.Action _callBackCurrentTimeCompleted;

        public ProgressT()
        {
            m_times = -1;
            m_delayTime = 0;
            m_firstTimeDelay = 0;
            Reset(true);
        }

        public void SetSettings(int times = -1, float firstTimeDelay = 0, float delayTime = 0)
        { 
            m_times = times;
            m_delayTime = delayTime;
            m_firstTimeDelay = firstTimeDelay;
            Reset(true);
        }

        /// <param name="resetFirstDelay">If true reset also first delay time</param>
        public void Reset(bool resetFirstDelay = false)
        {
            m_cTimes = m_times;
            m_cDelayTime = m_delayTime;
            // With false, the first-delay countdown keeps its current value, so a restart made
            // after that delay has elapsed does not wait for it again.
            if(resetFirstDelay)
                m_cFirstTimeDelay = m_firstTimeDelay;
            m_progressCompleted = false;
            m_t = 0;
        }

        /// <summary>
        /// A run counts as finished only once t passes 1. With speed 0.5 and times 2, t reads 0.5,
        /// then 1, then 1.5; the next call restarts at 0 and adds 0.5 in that same call. The second
        /// run ends when t exceeds 1 again, which sets completed. Between runs t keeps growing, but
        /// GetT clamps it to 1.
        /// </summary>
        public float Update(float speed,float deltaTime)
        {
            if (m_progressCompleted || m_times == 0)
            {
                m_progressCompleted = true;
                return GetT();
            }
            m_cFirstTimeDelay -= deltaTime;
            if (m_cFirstTimeDelay <= 0)
            {
                if (m_t > 1)
                {
                    m_cDelayTime -= deltaTime;
                    if (m_cDelayTime <= 0)
                    {
                        // A negative counter means endless: it keeps decreasing and never reaches
                        // 1. The callback fires as the next run starts, after the gap, so the
                        // final run never fires it.
                        if (m_cTimes > 1 || m_cTimes <= -1)
                        {
                            m_cTimes--;
                            m_t = 0;
                            m_cDelayTime = m_delayTime;
                            if (_callBackCurrentTimeCompleted != null)
                                _callBackCurrentTimeCompleted();
                        }
                        else if (m_cTimes == 1)
                        {
                            if (m_t >= 1)
                            {
                                m_t = 1;
                                m_progressCompleted = true;
                            }
                        }
                    }

                }
                m_t += speed;
            }
            return GetT();
        }

        public void SetT(float t)
        {
            m_t = t;
            m_progressCompleted = false;
        }

        public void SetFirstTimeProgress(float time)
        {
            // Treats time as the fraction of the first delay already elapsed: with a 2-second
            // delay, 0.25 leaves 1.5 seconds.
            m_cFirstTimeDelay = m_firstTimeDelay  * (1-time);
            m_progressCompleted = false;
        }

        public float GetT()
        {
            if(m_t >= 1)
                return 1;
            return m_t;
        }

        public bool IsProgressing()
        {
            return m_t < 1 && m_t != 0;
        }

        public bool IsCompleted()
        {
            return m_progressCompleted;
        }
    }
}
