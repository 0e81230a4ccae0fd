// Stand-in for the Unity engine, written for this project: what a coroutine may yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // A running coroutine; yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal object m_wait;
        internal int m_yieldFrame;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }
    }
}
