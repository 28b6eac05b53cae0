// Stands in for the Unity engine: legacy Animation (states, play, cross-fade, queue), AnimationClip,
// AnimationState and AnimationEvent. Nothing is sampled: a state plays for its clip's length at its
// speed, measured on the clock whenever the component is asked.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        /// <summary>A blank clip lasts one second.</summary>
        public float length { get { return 1f; } }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// Events are only stored: Sync never sends them, unlike Unity, which calls the event's
        /// function when playback passes its time.
        /// </summary>
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public bool enabled { get; set; }

        internal bool Loops { get { WrapMode m = wrapMode == WrapMode.Default ? clip.wrapMode : wrapMode; return m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever; } }
    }

    public sealed class Animation : Behaviour
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private readonly List<KeyValuePair<string, PlayMode>> m_Queue = new List<KeyValuePair<string, PlayMode>>();
        private float m_SyncTime = Time.time;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

        /// <summary>Advances the playing states to the clock: a clip that does not loop stops at its end, then the queue moves.</summary>
        private void Sync()
        {
            float dt = Time.time - m_SyncTime;
            m_SyncTime = Time.time;
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (!s.Loops && s.time >= s.clip.length) { s.enabled = false; s.time = 0; }
            }
            while (m_Queue.Count > 0 && !m_States.Exists(s => s.enabled))
            {
                KeyValuePair<string, PlayMode> next = m_Queue[0];
                m_Queue.RemoveAt(0);
                Play(next.Key, next.Value);
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) { Debug.LogError("The clip to add is null"); return; }
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(clip, newName));
        }

        public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

        public bool Play(string name, PlayMode mode)
        {
            Sync();
            AnimationState state = this[name];
            if (state == null)
            {
                Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in m_States)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            return true;
        }

        /// <summary>
        /// The fade length is ignored and the named state switches on at once, unlike Unity, which
        /// blends the state weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(name, mode); }

        public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            Sync();
            if (queue == QueueMode.PlayNow || !m_States.Exists(s => s.enabled)) Play(name, mode);
            else m_Queue.Add(new KeyValuePair<string, PlayMode>(name, mode));
            return this[name];
        }

        public bool IsPlaying(string name) { Sync(); AnimationState s = this[name]; return s != null && s.enabled; }

        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; } m_Queue.Clear(); }

        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
    }

    /// <summary>The old `.animation` shortcut of GameObject and Component.</summary>
    public static class AnimationShortcut
    {
        extension(GameObject go)
        {
            public Animation animation { get { return go.GetComponent<Animation>(); } }
        }

        extension(Component c)
        {
            public Animation animation { get { return c.GetComponent<Animation>(); } }
        }
    }
}
