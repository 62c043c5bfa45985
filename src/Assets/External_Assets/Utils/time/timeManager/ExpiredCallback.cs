/*
 * Holds a list of TimerInfoVO listeners with no duplicate delegates, and Execute calls each one
 * with a timer's info in the order they were added.
 */
using System;
using System.Collections.Generic;

/*Class purpose is to group Callbacks.*/

namespace Assets.External_Assets.Utils.time.timeManager
{
    class ExpiredCallback
    {
        private readonly List<Action<TimerInfoVO>> m_UniqueActions;

        public ExpiredCallback()
        {
            m_UniqueActions = new List<Action<TimerInfoVO>>();
        }

        public void AddAction(Action<TimerInfoVO> action)
        {
            // IndexOf compares delegates by equality, so adding the same method on the same target
            // again is ignored.
            if (m_UniqueActions.IndexOf(action) == -1)
            {
                m_UniqueActions.Add(action);
            }
        }

        public void RemoveAction(Action<TimerInfoVO> action)
        {
            if (m_UniqueActions.IndexOf(action) != -1)
            {
                m_UniqueActions.Remove(action);
            }
        }

        public void Execute(TimerInfoVO timerInfoVo)
        {
            for (int i = 0; i < m_UniqueActions.Count; i++)
            {
                m_UniqueActions[i](timerInfoVo);
            }
        }
    }
}
