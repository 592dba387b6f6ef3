// Stands in for the Unity engine: UnityEngine.Events (UnityAction delegates and UnityEvents whose
// listeners are called in the order they were added).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_listeners = new List<Delegate>();

        protected void Add(Delegate call)
        {
            m_listeners.Add(call);
        }

        protected void Remove(Delegate call)
        {
            // Removes only the first equal listener, so a listener added twice still runs once;
            // Unity's RemoveListener removes every matching listener.
            int index = m_listeners.FindIndex(d => d.Equals(call));
            if (index >= 0)
            {
                m_listeners.RemoveAt(index);
            }
        }

        protected Delegate[] Listeners()
        {
            return m_listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction)d)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Listeners())
            {
                ((UnityAction<T0, T1>)d)(arg0, arg1);
            }
        }
    }
}
