// Stands in for the Unity engine: the player loop. The host (example, tests) runs frames with RunFrame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();

        /// <summary>Seconds that one frame lasts (30 frames a second).</summary>
        public const float FrameTime = 1f / 30f;

        internal static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

        public static IReadOnlyList<GameObject> RootObjects { get { return s_Roots.ToArray(); } }

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, then pending destroys and loads.</summary>
        public static void RunFrame(float deltaTime = FrameTime)
        {
            // The loop calls no FixedUpdate and no OnGUI, and steps no physics, unlike Unity's
            // player loop.
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!Runs(mb) || mb.m_Started) continue;
                mb.m_Started = true;
                Messages.Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (Runs(mb) && mb.m_Started) Messages.Call(mb, "Update");
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.Step();
                RunInvokes(mb);
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (Runs(mb) && mb.m_Started) Messages.Call(mb, "LateUpdate");
            foreach (var pending in s_DestroyQueue.ToArray())
            {
                if (pending.Value > Time.time) continue;
                s_DestroyQueue.Remove(pending);
                DestroyNow(pending.Key);
            }
            // Every pending load completes at the end of the frame it was started in, whatever it
            // loads, unlike Unity, where a load takes as long as its work and may span many
            // frames.
            foreach (AsyncOperation op in s_Loads.ToArray())
            {
                s_Loads.Remove(op);
                op.Complete();
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        /// <summary>Runs frames until the condition holds or the count runs out; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 300)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        /// <summary>Destroys every object at once and starts the clock anew (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_Loads.Clear();
            Time.Reset();
            Input.Reset();
        }

        private static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy; }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (InvokeEntry e in mb.m_Invokes.ToArray())
            {
                if (e.Due > Time.time || !mb.m_Invokes.Contains(e)) continue;
                if (e.Rate > 0) e.Due += e.Rate;
                else mb.m_Invokes.Remove(e);
                Messages.Call(mb, e.Method);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        internal static void ComponentAddedQuietly(MonoBehaviour mb) { if (!s_Behaviours.Contains(mb)) s_Behaviours.Add(mb); }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnabledCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnabledCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_EnabledCalled) return;
            mb.m_EnabledCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void Activated(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) Wake(mb);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
            {
                foreach (Component c in t.gameObject.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    mb.StopAllCoroutines();
                    Sleep(mb);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivated(go);
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToArray())
                {
                    foreach (Component c in t.gameObject.m_Components.ToArray()) DestroyComponent(c);
                    t.gameObject.m_Destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                RemoveRoot(go);
            }
            else if (obj is Transform tr)
            {
                DestroyNow(tr.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) { mb.StopAllCoroutines(); Sleep(mb); }
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                mb.m_Coroutines.Clear();
                mb.m_Invokes.Clear();
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        /// <summary>A non-additive scene load drops every root object that was not kept with DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject root in s_Roots.ToArray())
                if (!root.m_Persistent) DestroyNow(root);
        }
    }
}
