// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners added to a
// signal are called on each Dispatch.

using System;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private Action m_Listeners = delegate { };

        public void AddListener(Action callback)
        {
            // A callback added twice runs twice per Dispatch here, while StrangeIoC adds each
            // callback only once.
            m_Listeners += callback;
        }

        public void RemoveListener(Action callback)
        {
            m_Listeners -= callback;
        }

        public void Dispatch()
        {
            m_Listeners();
        }
    }

    public class Signal<T>
    {
        private Action<T> m_Listeners = delegate { };

        public void AddListener(Action<T> callback)
        {
            m_Listeners += callback;
        }

        public void RemoveListener(Action<T> callback)
        {
            m_Listeners -= callback;
        }

        public void Dispatch(T value)
        {
            m_Listeners(value);
        }
    }
}
