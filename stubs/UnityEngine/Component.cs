// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: messages, coroutines and Invoke on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        internal override bool Alive { get { return !destroyed && go != null && !go.destroyed; } }

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go?.transform; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public Component GetComponent(string type) { return go.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.BroadcastMessage(methodName, parameter, options);
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform takes down its whole GameObject here; Unity refuses, logs an
            // error and leaves the object in place.
            if (this is Transform) { go.DestroyNow(); return; }
            DestroyComponent();
        }

        internal virtual void DestroyComponent()
        {
            if (destroyed) return;
            destroyed = true;
            go?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enabledCalled;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!awoken || go == null || !go.activeInHierarchy) return;
                if (value) CallEnable();
                else CallDisable();
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }

        internal void Wake()
        {
            if (go == null || go.isAsset) return;
            if (!awoken)
            {
                awoken = true;
                Host.Awaken(this);
                OnAwake();
                if (this is MonoBehaviour mb) Host.CallMessage(mb, "Awake", null);
            }
            if (enabledFlag && go != null && go.activeInHierarchy) CallEnable();
        }

        internal void Sleep()
        {
            if (awoken && enabledCalled) CallDisable();
            if (this is MonoBehaviour mb) Host.StopCoroutines(mb);
        }

        void CallEnable()
        {
            if (enabledCalled) return;
            enabledCalled = true;
            if (this is MonoBehaviour mb) Host.CallMessage(mb, "OnEnable", null);
        }

        void CallDisable()
        {
            if (!enabledCalled) return;
            enabledCalled = false;
            if (this is MonoBehaviour mb) Host.CallMessage(mb, "OnDisable", null);
        }

        // Engine components that need set-up when they wake (audio pools, colliders) override this.
        internal virtual void OnAwake() { }

        internal override void DestroyComponent()
        {
            if (destroyed) return;
            if (enabledCalled) CallDisable();
            if (this is MonoBehaviour mb)
            {
                Host.StopCoroutines(mb);
                Host.CancelInvokes(mb, null);
                if (awoken) Host.CallMessage(mb, "OnDestroy", null);
            }
            base.DestroyComponent();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unity starts this at true; the stub's default is false.
        /// </summary>
        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Host.CallMethod(this, methodName, value, out bool found);
            if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            Coroutine c = Host.StartCoroutine(this, (IEnumerator)r);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine, null, null); }

        public void StopCoroutine(Coroutine routine) { Host.StopCoroutine(this, null, routine, null); }

        public void StopCoroutine(string methodName) { Host.StopCoroutine(this, null, null, methodName); }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Host.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return Host.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitFor;
        internal float resumeTime;
        internal int readyFrame;
        internal bool endOfFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
}
