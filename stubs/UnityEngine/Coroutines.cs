// Stands in for the Unity engine: coroutines and what they can wait on (yield null, WaitForSeconds,
// WWW, another Coroutine, a nested IEnumerator, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            // Always true, so a coroutine waiting on any operation goes on at its next check; in
            // Unity isDone turns true only once the operation has finished.
            get { return true; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_waitingFor;
        private int m_yieldFrame;
        private float m_waitUntil;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal void Resume()
        {
            if (m_done)
            {
                return;
            }
            if (m_owner.m_destroyed)
            {
                Finish();
                return;
            }
            if (IsReady())
            {
                Step();
            }
        }

        private bool IsReady()
        {
            if (m_waitingFor is WaitForSeconds)
            {
                return Time.time >= m_waitUntil;
            }
            if (m_waitingFor is Coroutine)
            {
                return ((Coroutine)m_waitingFor).m_done;
            }
            if (m_waitingFor is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)m_waitingFor).keepWaiting;
            }
            if (m_waitingFor is AsyncOperation)
            {
                return ((AsyncOperation)m_waitingFor).isDone;
            }
            return Time.frameCount > m_yieldFrame;
        }

        /// <summary>Runs the routine (and the nested ones it yields) up to its next wait.</summary>
        internal void Step()
        {
            while (!m_done)
            {
                if (m_stack.Count == 0)
                {
                    Finish();
                    return;
                }
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_owner);
                    Finish();
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    m_stack.Push((IEnumerator)current);
                    continue;
                }
                m_waitingFor = current;
                m_yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    m_waitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
                }
                return;
            }
        }

        internal void Finish()
        {
            m_done = true;
            PlayerLoopStandIn.RemoveCoroutine(this);
        }
    }
}
