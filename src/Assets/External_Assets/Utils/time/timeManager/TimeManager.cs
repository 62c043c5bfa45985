using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.signal.impl;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// Named timers that run on the wall clock, so they keep running while the game is closed.
    /// They live in the TimeManagerVO given to Init, which the owner saves; a running timer moves
    /// to the expired ones the first time it is looked at after its time has come.
    /// </summary>
    public class TimeManager
    {
        public static TimeManager Instance { get; private set; }

        /// <summary>
        /// Dispatched when a timer is created or expires.
        /// </summary>
        public Signal SignalTimeManagerChanged = new Signal();

        private TimeManagerVO m_VO;

        private TimeManager(TimeManagerVO vo)
        {
            m_VO = vo;
        }

        public static void Init(TimeManagerVO vo)
        {
            Instance = new TimeManager(vo);
        }

        public bool IsExist(string id)
        {
            UpdateExpired();
            return m_VO._RunningTimer.ContainsKey(id) || m_VO._ExpiredTimer.ContainsKey(id);
        }

        public bool IsExpired(string id)
        {
            UpdateExpired();
            return m_VO._ExpiredTimer.ContainsKey(id);
        }

        /// <summary>
        /// A timer with the same id is replaced.
        /// </summary>
        public void CreateTimer(string id, float seconds)
        {
            DateTime expiration = DateTime.UtcNow.AddSeconds(seconds);

            m_VO._ExpiredTimer.Remove(id);
            m_VO._RunningTimer[id] = new TimerInfoVO()
            {
                _Id = id,
                _ExpirateDateTime = expiration,
                _ExpirateDateTimeString = expiration.ToString("o"),
                _Duration = seconds,
                _IsExpired = false
            };

            SignalTimeManagerChanged.Dispatch();
        }

        public List<TimerInfoVO> GetExpiredIds()
        {
            UpdateExpired();
            return m_VO._ExpiredTimer.Values.ToList();
        }

        public List<TimerInfoVO> GetRunningIds()
        {
            UpdateExpired();
            return m_VO._RunningTimer.Values.ToList();
        }

        private void UpdateExpired()
        {
            DateTime now = DateTime.UtcNow;
            List<TimerInfoVO> expired = m_VO._RunningTimer.Values.Where(t => t._ExpirateDateTime <= now).ToList();
            if (expired.Count == 0)
                return;

            foreach (TimerInfoVO timer in expired)
            {
                timer._IsExpired = true;
                m_VO._RunningTimer.Remove(timer._Id);
                m_VO._ExpiredTimer[timer._Id] = timer;
            }

            SignalTimeManagerChanged.Dispatch();
        }
    }
}
