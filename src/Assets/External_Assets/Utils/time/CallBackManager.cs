using System;
using Assets.External_Assets.Utils.time.timeoutManager;
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    /// <summary>
    /// Runs delayed and repeated callbacks on game time, from a TimeoutEngine it updates each frame.
    /// </summary>
    public class CallBackManager : MonoBehaviour
    {
        public static CallBackManager Instance;

        private TimeoutEngine m_TimeoutEngine = new TimeoutEngine();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// repeatTimes counts the runs after the first one, each delay apart.
        /// </summary>
        public void AddCallBack(float delay, Action callBack, int repeatTimes)
        {
            m_TimeoutEngine.Add(delay, callBack, repeatTimes);
        }

        void Update()
        {
            m_TimeoutEngine.Update();
        }
    }
}
