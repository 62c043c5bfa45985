/*
 * Runs callbacks at Time.time deadlines. TimeoutEngine keeps elements sorted by execute time with
 * the soonest at the end, and each Update fires every due element from that end. A repeating
 * element is rescheduled into a waiting list that joins the sorted list on the next Update, so it
 * fires at most once per Update. TimeoutSingleton wraps one shared engine and is marked obsolete
 * as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.External_Assets.Utils.time.timeoutManager
{
    public class TimeoutEngine
    {
        public TimeoutEngine()
        {
            m_sortedList = new List<TimeoutElement>();
            m_Wait = new List<TimeoutElement>();
        }

        public TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            TimeoutElement timeoutElement = new TimeoutElement();
            timeoutElement._ExecuteTime = delay + Time.time;
            timeoutElement._Delay = delay;
            // repeatTimes counts extra runs: 0 fires once and 1 fires twice, because each firing
            // with a positive count decrements it and reschedules the element.
            timeoutElement._RepeatTimes = repeatTimes;
            timeoutElement._CallBack = callBack;
            m_sortedList.Add(timeoutElement);
            m_sortedList = m_sortedList.OrderByDescending(x => x._ExecuteTime).ToList();
            return timeoutElement;
        }

        public void Remove(TimeoutElement timeoutElement)
        {
            m_sortedList.Remove(timeoutElement);
            // A repeating element that has just run waits in m_Wait until the next Update.
            m_Wait.Remove(timeoutElement);
        }

        public void Remove(Action action)
        {
            // If no element has that callback, element is null and both List.Remove calls find
            // nothing.
            TimeoutElement element = m_sortedList.Find(x => x._CallBack == action) ?? m_Wait.Find(x => x._CallBack == action);
            Remove(element);
        }

        private List<TimeoutElement> m_sortedList;

        private List<TimeoutElement> m_Wait;

        public void Update()
        {
            if (m_Wait.Count > 0)
            {
                m_sortedList.AddRange(m_Wait);
                m_sortedList = m_sortedList.OrderByDescending(x => x._ExecuteTime).ToList();
                m_Wait.Clear();
            }

            // A callback may remove other elements, so the next index never passes the list's end.
            for (int i = m_sortedList.Count - 1; i >= 0; i = Math.Min(i - 1, m_sortedList.Count - 1))
            {
                var element = m_sortedList[i];
                if (element._ExecuteTime <= Time.time)
                {
                    if (element._RepeatTimes > 0)
                    {
                        element._RepeatTimes--;
                        element._ExecuteTime = element._Delay + Time.time;
                        m_Wait.Add(element);
                    }
                    // The element leaves the sorted list before its callback runs, so the callback
                    // may call Add or Remove on this engine while the loop goes on under the index
                    // clamp.
                    m_sortedList.RemoveAt(i);
                    element._CallBack();
                    
                }
                else
                {
                    // Because the list is sorted, the first element not yet due means every
                    // remaining one is later.
                    break;
                }
            }
        }

    }

    [Obsolete("tuto triedu uz nepouzivaj, pouzivaj CallBackManger namiesto toho",true)]
    public class TimeoutSingleton
    {
        static TimeoutEngine m_TimeoutEngine;

        public static Action XUpdateFunction
        {
            get
            {
                // Only this getter creates the engine, so Add and Remove need it to have been read
                // first. Each read returns a new delegate bound to the same engine.
                if (m_TimeoutEngine == null)
                    m_TimeoutEngine = new TimeoutEngine();
                return new Action(m_TimeoutEngine.Update);
            }
        }

        public static TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            return m_TimeoutEngine.Add(delay, callBack, repeatTimes);
        }

        public static void Remove(TimeoutElement timeoutElement)
        {
            m_TimeoutEngine.Remove(timeoutElement);
        }
    }
}
