// Stand-in for Unity's legacy Animation and its clips: states play by name on the frame loop's clock and fire their clips' events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> evts = new List<AnimationEvent>();
        float len;

        /// <summary>Settable in the stand-in; a clip nobody gave a length lasts 1 s, or until its last event.</summary>
        public float length
        {
            get { return len > 0 ? len : Mathf.Max(1, evts.Count > 0 ? evts[evts.Count - 1].time : 0); }
            set { len = value; }
        }

        public WrapMode wrapMode { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            int i = evts.FindLastIndex(e => e.time <= evt.time);
            evts.Insert(i + 1, evt);
        }

        // Sends the events whose time lies in [from, to) of the clip's clock (to itself too when a clip ends there), each loop over.
        internal void Fire(GameObject go, float from, float to, bool loop)
        {
            if (to <= from || evts.Count == 0) return;
            float l = length;
            int last = loop ? Mathf.FloorToInt(to / l) : 0;
            for (int n = loop ? Mathf.FloorToInt(from / l) : 0; n <= last; n++)
                foreach (AnimationEvent e in evts.ToArray())
                {
                    float t = n * l + e.time;
                    if (t >= from && (t < to || (!loop && t <= to && to >= l)) && go != null && !go.destroyed)
                        go.SendMessage(e.functionName);
                }
        }
    }

    [Serializable]
    public class AnimationState
    {
        internal Animation owner;

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        public static implicit operator bool(AnimationState s) { return s != null; }

        internal void Advance(float dt)
        {
            WrapMode wrap = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
            // PingPong counts as Loop here and restarts forward each cycle, where Unity plays it
            // alternately forward and backward.
            bool loop = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
            float from = time, l = length;
            time += dt * speed;
            bool end = !loop && (speed >= 0 ? time >= l : time <= 0);
            if (end) time = speed >= 0 ? l : 0;
            if (speed > 0) clip.Fire(owner.gameObject, from, time, loop);
            if (end && wrap != WrapMode.ClampForever) { enabled = false; time = 0; }
        }
    }

    public sealed class Animation : Behaviour
    {
        static readonly List<Animation> live = new List<Animation>();
        List<AnimationState> states = new List<AnimationState>();
        List<string> queued = new List<string>();

        static Animation()
        {
            Host.OnUpdate += Tick;
            Host.OnReset += live.Clear;
        }

        public AnimationClip clip { get; set; }

        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null) states.Add(s = new AnimationState { owner = this, name = newName });
            s.clip = clip;
            s.wrapMode = clip.wrapMode;
            if (this.clip == null) this.clip = clip;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        // Unknown names get a placeholder clip, even on an inactive object. A state that is already playing goes on; the others stop and rewind.
        public bool Play(string name)
        {
            // Unity returns false for a name with no state and adds no state for it.
            AnimationState s = this[name];
            if (s == null) AddClip(new AnimationClip { name = name }, name);
            if (!isActiveAndEnabled) return false;
            s = this[name];
            foreach (AnimationState o in states)
                if (o != s) { o.enabled = false; o.time = 0; }
            if (!s.enabled && s.time >= s.length) s.time = 0;
            s.enabled = true;
            if (!live.Contains(this)) live.Add(this);
            return true;
        }

        /// <summary>
        /// Both CrossFade overloads switch at once with no blending and ignore fadeLength, where
        /// Unity fades the weights over fadeLength, 0.3 s by default.
        /// </summary>
        public void CrossFade(string name) { Play(name); }

        public void CrossFade(string name, float fadeLength) { Play(name); }

        public AnimationState CrossFadeQueued(string name, float fadeLength)
        {
            // fadeLength is ignored; Unity blends the queued clip in and returns a queued
            // duplicate of the state, not the named state this returns.
            if (isPlaying) queued.Add(name);
            else Play(name);
            return this[name];
        }

        public void Stop()
        {
            queued.Clear();
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
        }

        public void Rewind()
        {
            foreach (AnimationState s in states) s.time = 0;
        }

        internal override void OnAwake()
        {
            if (playAutomatically && clip != null) Play(clip.name);
            else if (isPlaying && !live.Contains(this)) live.Add(this);
        }

        static void Tick()
        {
            live.RemoveAll(a => !a.Alive);
            foreach (Animation a in live.ToArray())
            {
                if (!a.isActiveAndEnabled) continue;
                foreach (AnimationState s in a.states.ToArray())
                    if (s.enabled) s.Advance(Time.deltaTime);
                if (!a.isPlaying && a.queued.Count > 0)
                {
                    string next = a.queued[0];
                    a.queued.RemoveAt(0);
                    a.Play(next);
                }
            }
        }
    }
}
