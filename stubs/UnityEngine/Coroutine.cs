// Stand-in for UnityEngine's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Resumes the coroutine after the given seconds of game time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    // Resumes the coroutine at the end of the current frame.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine, stepped by PlayerLoop.Frame. Yield it from another coroutine to wait for its end.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        float m_WaitUntil;
        internal bool m_WaitsEndOfFrame;
        internal int m_StartFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        bool Waiting()
        {
            if (m_Wait == null)
            {
                return false;
            }
            Coroutine c = m_Wait as Coroutine;
            if (c != null)
            {
                return !c.m_Done;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.time < m_WaitUntil;
            }
            AsyncOperation op = m_Wait as AsyncOperation;
            if (op != null)
            {
                return !op.isDone;
            }
            WWW www = m_Wait as WWW;
            if (www != null)
            {
                return !www.isDone;
            }
            return false;
        }

        // Runs the routine until its next yield that waits. endOfFrame: this is the end-of-frame pass.
        internal void Step(bool endOfFrame)
        {
            if (m_Done)
            {
                return;
            }
            if (m_WaitsEndOfFrame)
            {
                if (!endOfFrame)
                {
                    return;
                }
                m_WaitsEndOfFrame = false;
            }
            else if (Waiting())
            {
                return;
            }
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    m_Done = true;
                    m_Stack.Clear();
                    PlayerLoop.Report(e);
                    return;
                }
                if (m_Done)
                {
                    return; // stopped from inside
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y == null)
                {
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is WaitForEndOfFrame)
                {
                    m_WaitsEndOfFrame = true;
                    return;
                }
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null)
                {
                    m_Wait = wfs;
                    m_WaitUntil = Time.time + wfs.m_Seconds;
                    return;
                }
                // Any object of a type that Waiting does not test resumes on the next frame here,
                // while Unity holds such yields as WaitForFixedUpdate until their own moment.
                m_Wait = y;
                if (!Waiting())
                {
                    // already done (a finished coroutine, a completed load): resume next frame
                    m_Wait = null;
                }
                return;
            }
            m_Done = true;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }
    }
}
