// Stand-in for UnityEngine.GameObject: components, activation with Awake/OnEnable/OnDisable, tags, layers and lookup.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool building;
        string tagName = "Untagged";
        int layerIndex;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform tr = Array.Exists(types, t => t == typeof(RectTransform)) ? new RectTransform() : new Transform();
            tr.go = this;
            components.Add(tr);
            Host.Register(this);
            foreach (Type t in types)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return tagName; }
            // Any string is accepted here; Unity throws when the tag is not defined in the Tag
            // Manager.
            set { tagName = value; }
        }

        public int layer
        {
            get { return layerIndex; }
            // Any value is stored here; Unity accepts only layers 0 to 31 and logs an error
            // otherwise.
            set { layerIndex = value; }
        }

        public bool isStatic { get; set; }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentTr)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool CompareTag(string tag) { return tagName == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before == after) return;
            if (after) Activate();
            else Deactivate();
        }

        // Runs Awake and OnEnable on every component of the tree that is now active.
        internal void Activate()
        {
            if (!activeInHierarchy || building) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.Wake();
            foreach (Transform child in transform.children.ToArray())
                if (child.go.activeSelfFlag) child.go.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.Sleep();
            foreach (Transform child in transform.children.ToArray())
                if (child.go.activeSelfFlag) child.go.Deactivate();
        }

        internal void SetAsset(bool value)
        {
            isAsset = value;
            foreach (Transform child in transform.children) child.go.SetAsset(value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // Only m_Type0 and m_Type1 are read here, while Unity's RequireComponent can name a
            // third type that it also adds.
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type r in new[] { req.m_Type0, req.m_Type1 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                return transform.BecomeRect();
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && !building) b.Wake();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.Alive) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && c.Alive) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> res = new List<T>();
            foreach (Component c in components)
                if (c is T t && c.Alive) res.Add(t);
            return res.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> res = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.Alive) res.Add(c);
            return res.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> res = new List<Component>();
            Collect(type, false, res);
            return res.Count > 0 ? res[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> res = new List<Component>();
            Collect(typeof(T), includeInactive, res);
            T[] arr = new T[res.Count];
            for (int i = 0; i < arr.Length; i++) arr[i] = (T)(object)res[i];
            return arr;
        }

        void Collect(Type type, bool includeInactive, List<Component> res)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return;
            if (!includeInactive && !activeSelfFlag) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.Alive) res.Add(c);
            foreach (Transform child in transform.children)
                child.go.Collect(type, includeInactive, res);
        }

        /// <summary>
        /// Inactive parents are searched too here; Unity's parameterless form returns only
        /// components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTr)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// includeInactive is ignored: components of inactive objects are always included here,
        /// while Unity leaves them out unless it is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> res = new List<T>();
            for (Transform t = transform; t != null; t = t.parentTr)
                res.AddRange(t.go.GetComponents<T>());
            return res.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.Alive) found |= Host.CallMessage(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// options is ignored and no error is logged when nothing receives the message; Unity logs
        /// one under RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parentTr)
                t.go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// A missing receiver never logs an error here, since each object is sent
        /// DontRequireReceiver; Unity logs one under RequireReceiver when no object in the tree has
        /// the method.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray())
                child.go.BroadcastMessage(methodName, parameter, options);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Host.SceneObjects())
                    if (root.transform.parentTr == null && root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject go in Host.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// An undefined tag gives null here; Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.SceneObjects())
                if (go.tagName == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// Here too an undefined tag gives an empty array instead of Unity's exception.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> res = new List<GameObject>();
            foreach (GameObject go in Host.SceneObjects())
                if (go.tagName == tag && go.activeInHierarchy) res.Add(go);
            return res.ToArray();
        }

        // Copies this tree without running any message; the caller activates it.
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name);
            copy.building = true;
            copy.tagName = tagName;
            copy.layerIndex = layerIndex;
            copy.activeSelfFlag = activeSelfFlag;
            map[this] = copy;
            Transform src = transform;
            if (src is RectTransform) copy.transform.BecomeRect();
            Transform dst = copy.transform;
            src.CopyLocalTo(dst);
            map[src] = dst;
            foreach (Component c in components)
            {
                if (c is Transform || !c.Alive) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                nc.go = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.children)
                child.go.CloneTree(map).transform.SetParentRaw(dst);
            copy.building = false;
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (Transform child in transform.children.ToArray()) child.go.DestroyNow();
            foreach (Component c in components.ToArray())
                if (!(c is Transform)) c.DestroyComponent();
            transform.SetParentRaw(null);
            transform.destroyed = true;
            destroyed = true;
            Host.Unregister(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
