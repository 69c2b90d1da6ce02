// Stand-in for Unity's Animator and its controller: a state machine of named states, each playing a clip, that moves on triggers or when a clip ends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<KeyValuePair<string, AnimationClip>> states = new List<KeyValuePair<string, AnimationClip>>();
        internal readonly List<(string from, string to, string trigger)> transitions = new List<(string, string, string)>();

        public AnimationClip[] animationClips
        {
            get
            {
                List<AnimationClip> res = new List<AnimationClip>();
                foreach (KeyValuePair<string, AnimationClip> s in states)
                    if (s.Value != null && !res.Contains(s.Value)) res.Add(s.Value);
                return res.ToArray();
            }
        }

        /// <summary>Stand-in only: adds a state of the base layer; the first one is the default state. A null clip gets a placeholder.</summary>
        public void AddState(string name, AnimationClip clip)
        {
            states.Add(new KeyValuePair<string, AnimationClip>(name, clip ?? new AnimationClip { name = name }));
        }

        /// <summary>Stand-in only: from a state (null = any state) to another when the trigger is set, or, with a null trigger, once the clip has played through.</summary>
        public void AddTransition(string from, string to, string trigger)
        {
            transitions.Add((from, to, trigger));
        }

        internal AnimationClip Clip(string state)
        {
            return states.Find(s => s.Key == state).Value;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }

        public float normalizedTime { get; }

        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    public sealed class Animator : Behaviour
    {
        static readonly List<Animator> live = new List<Animator>();
        RuntimeAnimatorController controller;
        [NonSerialized] string state;
        [NonSerialized] float time;
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] AnimationClip placeholder = new AnimationClip();

        static Animator()
        {
            Host.OnUpdate += Tick;
            Host.OnReset += live.Clear;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Rebind(); }
        }

        public void SetTrigger(string name) { triggers.Add(name); }

        /// <summary>
        /// Any name is stored here; Unity warns about a parameter the controller does not declare
        /// and leaves it unset.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }

        /// <summary>
        /// Switches at once, even to a name with no state, which then plays a placeholder clip;
        /// Unity applies the change at its next update and warns when the state is missing.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
        }

        public void Rebind()
        {
            state = null;
            time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored: every index reads the one base layer.
            return new AnimatorStateInfo(State(), time / Clip().length);
        }

        string State()
        {
            if (state == null) state = controller != null && controller.states.Count > 0 ? controller.states[0].Key : "";
            return state;
        }

        AnimationClip Clip() { return controller?.Clip(State()) ?? placeholder; }

        internal override void OnAwake()
        {
            if (!live.Contains(this)) live.Add(this);
        }

        void Advance(float dt)
        {
            AnimationClip clip = Clip();
            float from = time;
            time += dt;
            clip.Fire(gameObject, from, time, clip.wrapMode == WrapMode.Loop);
            if (controller == null) return;
            foreach (var t in controller.transitions)
            {
                if (t.from != null && t.from != state) continue;
                if (t.trigger == null ? time < clip.length : !triggers.Remove(t.trigger)) continue;
                Play(t.to);
                return;
            }
        }

        static void Tick()
        {
            live.RemoveAll(a => !a.Alive);
            foreach (Animator a in live.ToArray())
                if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
        }
    }
}
