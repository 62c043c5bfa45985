/*
 * A lazily created shared scheduler that runs registered actions either on every CoreUpdate call
 * or on a repeating interval through a TimeoutEngine. It keeps one dictionary entry per delegate,
 * so the same action cannot be registered twice or in both ways. It is marked obsolete as an
 * error, so any reference to it fails to compile.
 */
using Assets.External_Assets.Utils.time.timeoutManager;
using System;
using System.Collections.Generic;

namespace Assets.External_Assets.Utils.time
{
    [Obsolete("tuto triedu uz nepouzivaj, pouzivaj CallBackManger namiesto toho",true)]
    public class UpdateSingleton
    {
        public UpdateSingleton()
        {
            m_UniqueActions = new Dictionary<Action, TimeoutElement>();
            m_TimeoutEngine = new TimeoutEngine();
        }
        static UpdateSingleton m_Instance;
        public static UpdateSingleton Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new UpdateSingleton();
                }
                return m_Instance;
            }
        }
        /// <param name="function">function to perform</param>
        public void Add(Action function, float time)
        {
            if (!m_UniqueActions.ContainsKey(function))
            {
                // int.MaxValue repeats keeps the action firing every time seconds until it is
                // removed. The dictionary keeps the returned element so that exact entry can be
                // cancelled.
                m_UniqueActions[function] = m_TimeoutEngine.Add(time, function,int.MaxValue);
            }
        }

        public void Add(Action function)
        {
            if (!m_UniqueActions.ContainsKey(function))
            {
                m_Update += function;
                // The per-frame entry stores a new TimeoutElement whose _CallBack is not set here,
                // which is how Remove tells it apart from an interval entry.
                m_UniqueActions[function] = new TimeoutElement();
            }
        }

        /// <param name="function">function to perform</param>
        public void Remove(Action function)
        {
            if (m_UniqueActions.ContainsKey(function))
            {
                TimeoutElement element = m_UniqueActions[function];
                if (element._CallBack == null)
                {
                    m_Update -= function;
                }
                else
                {
                    m_TimeoutEngine.Remove(element);
                }
                m_UniqueActions.Remove(function);
            }
        }

        public void CoreUpdate()
        {
            // Actions run only when CoreUpdate is called; per-frame ones run before due interval
            // ones.
            if (m_Update != null)
                m_Update();
            m_TimeoutEngine.Update();
        }

        private TimeoutEngine m_TimeoutEngine;

        private Action m_Update;

        private Dictionary<Action, TimeoutElement> m_UniqueActions;

    }
}
