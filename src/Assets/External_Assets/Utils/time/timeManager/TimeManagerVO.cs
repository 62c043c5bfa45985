/*
 * Serializable data containers for timers. One groups expired timers, running timers and stored
 * timestamps, each keyed by a string id; the other holds one timer's id, expiry as DateTime and as
 * text, duration and expired flag.
 */
using System;
using System.Collections.Generic;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /* Represents Unit of information.
     * Note: Using VO Pattern: http://en.wikipedia.org/wiki/Value_object
     * */

    [Serializable]
    public class TimeManagerVO
    {
        public Dictionary<string, TimerInfoVO> _ExpiredTimer = new Dictionary<string, TimerInfoVO>();
        public Dictionary<string, TimerInfoVO> _RunningTimer = new Dictionary<string, TimerInfoVO>();
        public Dictionary<string, long> _TimeStamp = new Dictionary<string, long>();
    }

    [Serializable]
    public class TimerInfoVO
    {
        public string _Id;
        public DateTime _ExpirateDateTime;
        public string _ExpirateDateTimeString;
        public float _Duration=0;
        public bool _IsExpired=false;
    }


}
