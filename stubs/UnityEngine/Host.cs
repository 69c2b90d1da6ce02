// Stand-in only: the engine's frame loop, which start/ and the tests drive. It runs Start, FixedUpdate, Update,
// coroutines, Invoke, LateUpdate and the end-of-frame Destroy, and reports exceptions the way Unity's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on, so does the stand-in.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Hooks for the other stand-ins: physics after FixedUpdate, tweens after Update, and the reset between tests.</summary>
        public static event Action OnPhysics, OnUpdate, OnLateUpdate, OnReset;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time, repeat;
        }

        /// <summary>
        /// These are simulated seconds per Frame call: each frame moves the clock on by exactly
        /// this amount, whatever time really passes, whereas the length of a Unity frame follows
        /// the real elapsed time.
        /// </summary>
        public static float FrameTime = 0.02f;

        /// <summary>Counts the resets, so that work begun before one is dropped.</summary>
        public static int Generation { get; private set; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Unregister(GameObject go) { objects.Remove(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset) yield return go;
        }

        internal static void Awaken(Behaviour b)
        {
            if (b is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                toStart.Add(mb);
            }
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunStarts();
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero, one or
            // several times a frame, depending on how much time has passed against the fixed time
            // step.
            ForEach("FixedUpdate");
            Safe(OnPhysics);
            RunStarts();
            ForEach("Update");
            Safe(OnUpdate);
            RunInvokes();
            RunCoroutines(false);
            ForEach("LateUpdate");
            Safe(OnLateUpdate);
            RunCoroutines(true);
            foreach (Action a in endOfFrame.ToArray()) { endOfFrame.Remove(a); Safe(a); }
            RunDestroys();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2;
            while (Time.unscaledTime < end) Frame();
        }

        /// <summary>Runs frames until the condition holds; false if it never did within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 5000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        /// <summary>Destroys every object and asset and starts the clock again; the tests call it between cases.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTr == null) Try(go.DestroyNow);
            objects.Clear();
            behaviours.Clear();
            toStart.Clear();
            started.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            endOfFrame.Clear();
            Exceptions.Clear();
            Time.ResetClock();
            SceneManagement.SceneManager.ResetScene();
            Generation++;
            Safe(OnReset);
        }

        internal static void AtEndOfFrame(Action a) { endOfFrame.Add(a); }

        static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                bool any = false;
                foreach (MonoBehaviour mb in toStart.ToArray())
                {
                    if (!mb.Alive) { toStart.Remove(mb); continue; }
                    if (!mb.isActiveAndEnabled) continue;
                    toStart.Remove(mb);
                    started.Add(mb);
                    CallMessage(mb, "Start", null);
                    any = true;
                }
                if (!any) break;
            }
        }

        static void ForEach(string message)
        {
            behaviours.RemoveAll(b => !b.Alive);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.Alive && started.Contains(mb) && mb.isActiveAndEnabled) CallMessage(mb, message, null);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
                methods[(type, name)] = m;
                return m;
            }
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            CallMethod(mb, name, arg, out bool found);
            return found;
        }

        internal static object CallMethod(MonoBehaviour mb, string name, object arg, out bool found)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object r = m.Invoke(m.IsStatic ? null : mb, args);
                // Only an IEnumerator returned by Start, OnCollisionEnter or OnTriggerEnter is run
                // as a coroutine, and only while the behaviour is alive. Any other message that
                // returns an enumerator hands it back to the caller unstarted, whereas Unity also
                // runs messages such as OnTriggerExit as coroutines.
                if (r is IEnumerator e && (name == "Start" || name == "OnCollisionEnter" || name == "OnTriggerEnter") && mb.Alive) StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return null;
        }

        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        static void Safe(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList()) Try(d);
        }

        static void Try(Action a)
        {
            try { a(); }
            catch (Exception ex) { Report(ex); }
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.Alive || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.endOfFrame = false;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); Finish(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.readyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) { c.waitFor = w; c.resumeTime = Time.time + w.seconds; c.readyFrame = Time.frameCount; }
                else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.readyFrame = Time.frameCount; }
                else if (y is Coroutine || y is CustomYieldInstruction || y is AsyncOperation) c.waitFor = y;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endPhase)
        {
            if (c.endOfFrame != endPhase) return false;
            if (Time.frameCount < c.readyFrame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeTime;
                case Coroutine other: return other.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
            }
            return true;
        }

        static void RunCoroutines(bool endPhase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner.Alive) { Finish(c); continue; }
                bool ready;
                try { ready = Ready(c, endPhase); }
                catch (Exception ex) { Report(ex); Finish(c); continue; }
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner) Finish(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine co, string name)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && (c == (object)co || (routine != null && c.routine == routine) || (name != null && c.methodName == name)))
                    Finish(c);
        }

        // Invoke
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == (object)target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.time < inv.time) continue;
                if (!inv.target.Alive) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.time += inv.repeat;
                else invokes.Remove(inv);
                if (inv.repeat > 0 && !inv.target.isActiveAndEnabled) continue;
                CallMessage(inv.target, inv.method, null);
            }
        }

        // Destroy
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time + 1e-4f) continue;
                destroys.Remove(d);
                if (d.Key) Try(d.Key.DestroyNow);
            }
        }

        /// <summary>Scene change: destroys every scene object not kept by DontDestroyOnLoad.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.transform.parentTr == null && !go.keepOnLoad) Try(go.DestroyNow);
        }
    }
}
