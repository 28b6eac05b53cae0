// Stands in for the Unity engine: coroutines and the things they can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
    }

    /// <summary>
    /// Step treats these two like a plain null yield, so the routine resumes in the next frame's
    /// coroutine pass, unlike Unity, which resumes at the end of the same frame or after the next
    /// physics step.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        private System.Action m_OnComplete;
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event System.Action<AsyncOperation> completed;

        public AsyncOperation() { }
        internal AsyncOperation(System.Action onComplete) { m_OnComplete = onComplete; }

        internal void Complete()
        {
            m_OnComplete?.Invoke();
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour m_Owner;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly IEnumerator m_Root;
        internal string m_MethodName;
        private object m_Waiting;
        private float m_WaitUntil;
        internal bool m_Done;
        // The frame of the last yield: a routine resumes in a later frame, as in Unity, even when it
        // was started during this frame's updates.
        private int m_YieldFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        private bool StillWaiting()
        {
            switch (m_Waiting)
            {
                case null: return false;
                case WaitForSeconds _: return Time.time < m_WaitUntil;
                case AsyncOperation op: return !op.isDone;
                case Coroutine co: return !co.m_Done;
                default: return false;
            }
        }

        /// <summary>Resumes the routine once, unless what it waits for is not ready.</summary>
        internal void Step()
        {
            if (m_Done || m_YieldFrame == Time.frameCount || StillWaiting()) return;
            m_Waiting = null;
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction && !((CustomYieldInstruction)y).keepWaiting))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                m_Waiting = y;
                m_YieldFrame = Time.frameCount;
                return;
            }
            if (m_Stack.Count == 0) Stop();
        }
    }
}
