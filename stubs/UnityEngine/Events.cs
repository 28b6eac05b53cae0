// Stands in for the Unity engine: UnityEngine.Events (UnityEvent with runtime listeners, and the persistent
// listeners that a prefab line wires: src/Prefabs, see Placeholders).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> m_Calls = new List<Delegate>();
        /// <summary>Persistent listeners: target, method and the sender (the Button or Toggle) they may be given.</summary>
        private readonly List<(Object target, MethodInfo method, Object sender)> m_Persistent = new List<(Object, MethodInfo, Object)>();
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public int GetPersistentEventCount() { return m_Persistent.Count; }
        public int ListenerCount { get { return m_Calls.Count; } }
        protected void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
        protected void Remove(Delegate d) { int i = m_Calls.FindLastIndex(c => Equals(c, d)); if (i >= 0) m_Calls.RemoveAt(i); }

        internal void AddPersistent(Object target, MethodInfo method, Object sender) { m_Persistent.Add((target, method, sender)); }

        /// <summary>Instantiate: the copy's persistent listeners point into the copy.</summary>
        internal void CopyPersistent(UnityEventBase from, Func<object, object> remap)
        {
            foreach (var p in from.m_Persistent)
                m_Persistent.Add(((Object)remap(p.target), p.method, (Object)remap(p.sender)));
        }

        /// <summary>Calls the persistent listeners, as Unity does before the runtime ones.</summary>
        protected void InvokePersistent(object arg)
        {
            foreach (var p in m_Persistent.ToArray())
            {
                if (p.target == null) continue;
                ParameterInfo[] ps = p.method.GetParameters();
                // Unity gives each persistent call the argument kind stored with it, but this stub
                // chooses by the method's first parameter type: the sender when it fits, otherwise
                // the event's first argument, so a persistent listener on UnityEvent<T0, T1> never
                // receives arg1.
                object[] args = ps.Length == 0 ? null : new[] { ps[0].ParameterType.IsInstanceOfType(p.sender) ? p.sender : arg };
                try { p.method.Invoke(p.target, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { InvokePersistent(null); foreach (UnityAction a in m_Calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokePersistent(arg0); foreach (UnityAction<T0, T1> a in m_Calls.ToArray()) a(arg0, arg1); }
    }
}
