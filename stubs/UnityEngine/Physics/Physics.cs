// Stand-in for UnityEngine.Physics, RaycastHit and LayerMask: raycasts against collider bounds, and a step after FixedUpdate
// that moves rigidbodies and reports trigger and collision messages. There is no solver.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Eps = 1e-4f, Touch = 0.01f;

        class Contact
        {
            public Collider a, b;
            public Bounds ba, bb;
        }

        static Dictionary<(int, int, bool), Contact> pairs = new Dictionary<(int, int, bool), Contact>();

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static Physics()
        {
            Host.OnPhysics += Step;
            Host.OnReset += () => { pairs.Clear(); gravity = new Vector3(0, -9.81f, 0); };
        }

        internal static void Hook() { }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (RaycastHit h in Cast(origin, direction, maxDistance, layerMask))
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers).ToArray(); }

        // Slab test against each collider's bounds; a collider the ray starts inside is not hit, as in Unity.
        static List<RaycastHit> Cast(Vector3 o, Vector3 direction, float max, int mask)
        {
            List<RaycastHit> res = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return res;
            foreach (Collider c in Live())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                float enter = float.NegativeInfinity, exit = max;
                int axis = 0;
                for (int k = 0; k < 3 && enter <= exit; k++)
                {
                    if (Mathf.Abs(d[k]) < 1e-8f)
                    {
                        if (o[k] < lo[k] || o[k] > hi[k]) exit = -1;
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > enter) { enter = t1; axis = k; }
                    if (t2 < exit) exit = t2;
                }
                if (enter > exit || enter < 0) continue;
                Vector3 n = Vector3.zero;
                n[axis] = d[axis] > 0 ? -1 : 1;
                res.Add(new RaycastHit { point = o + d * enter, normal = n, distance = enter, collider = c });
            }
            return res;
        }

        internal static List<Collider> Live()
        {
            List<Collider> res = new List<Collider>();
            foreach (GameObject go in Host.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed) res.Add(col);
            return res;
        }

        // Moves box b by d one axis at a time, stopping each axis at the first solid collider outside self's tree.
        // Bit k of blocked is set when axis k was cut short. A solid the box already overlaps does not block it, but one
        // whose upper half holds the box's feet (a platform moved up into it) puts the box back on its top.
        internal static Vector3 Sweep(Bounds b, Vector3 d, Transform self, out int blocked)
        {
            blocked = 0;
            List<Bounds> solids = new List<Bounds>();
            foreach (Collider c in Live())
                if (!c.isTrigger && !c.transform.IsChildOf(self)) solids.Add(c.bounds);
            for (int k = 0; k < 3; k++)
            {
                float m = d[k];
                if (m == 0 && k != 1) continue;
                Vector3 lo = b.min, hi = b.max;
                foreach (Bounds o in solids)
                {
                    if (k == 1 && Near(b, o, -Eps, -1) && lo.y >= o.center.y) m = Mathf.Max(m, o.max.y - lo.y);
                    if (!Near(b, o, -Eps, k) || Near(b, o, -Eps, -1)) continue;
                    if (m > 0 && hi[k] <= o.min[k] + Eps) m = Mathf.Min(m, Mathf.Max(0, o.min[k] - hi[k]));
                    else if (m < 0 && lo[k] >= o.max[k] - Eps) m = Mathf.Max(m, Mathf.Min(0, o.max[k] - lo[k]));
                }
                if (m != d[k]) blocked |= 1 << k;
                d[k] = m;
                Vector3 c = b.center;
                c[k] += m;
                b.center = c;
            }
            return d;
        }

        // True when a and b overlap by more than -t on every axis but skip (t < 0 asks for depth, t > 0 allows a gap).
        static bool Near(Bounds a, Bounds b, float t, int skip)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            for (int k = 0; k < 3; k++)
                if (k != skip && (a0[k] >= b1[k] + t || b0[k] >= a1[k] + t)) return false;
            return true;
        }

        static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

        // Trigger messages go between overlapping colliders when one is a trigger; collision messages between touching
        // solid colliders when one has a non-kinematic Rigidbody. Colliders of one object or one Rigidbody are skipped.
        // As in Unity, a pair whose collider is disabled, deactivated or destroyed ends without an Exit message.
        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in Host.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Rigidbody rb && !rb.destroyed) rb.Step(dt);
            List<Collider> live = Live();
            live.Sort((x, y) => x.GetInstanceID().CompareTo(y.GetInstanceID()));
            Bounds[] bounds = new Bounds[live.Count];
            Rigidbody[] bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++) { bounds[i] = live[i].bounds; bodies[i] = live[i].attachedRigidbody; }
            Dictionary<(int, int, bool), Contact> now = new Dictionary<(int, int, bool), Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.go == b.go || (bodies[i] != null && bodies[i] == bodies[j])) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? !Near(bounds[i], bounds[j], -Eps, -1)
                        : !(Dynamic(bodies[i]) || Dynamic(bodies[j])) || !Near(bounds[i], bounds[j], Touch, -1)) continue;
                    now[(a.GetInstanceID(), b.GetInstanceID(), trigger)] = new Contact { a = a, b = b, ba = bounds[i], bb = bounds[j] };
                }
            HashSet<Collider> alive = new HashSet<Collider>(live);
            Dictionary<(int, int, bool), Contact> before = pairs;
            pairs = now;
            foreach (KeyValuePair<(int, int, bool), Contact> p in now)
                Report(p.Value, p.Key.Item3, before.ContainsKey(p.Key) ? "Stay" : "Enter");
            foreach (KeyValuePair<(int, int, bool), Contact> p in before)
                if (!now.ContainsKey(p.Key) && alive.Contains(p.Value.a) && alive.Contains(p.Value.b) && p.Value.a && p.Value.b)
                    Report(p.Value, p.Key.Item3, "Exit");
        }

        static void Report(Contact c, bool trigger, string phase)
        {
            if (trigger)
            {
                Send(c.a, "OnTrigger" + phase, c.b);
                Send(c.b, "OnTrigger" + phase, c.a);
                return;
            }
            bool touching = phase != "Exit";
            Send(c.a, "OnCollision" + phase, Hit(c.a, c.b, c.ba, c.bb, touching));
            Send(c.b, "OnCollision" + phase, Hit(c.b, c.a, c.bb, c.ba, touching));
        }

        // One contact at the middle of the touching region; the normal points from the other collider to this one.
        static Collision Hit(Collider self, Collider other, Bounds s, Bounds o, bool touching)
        {
            Collision col = new Collision { collider = other, contacts = new ContactPoint[0] };
            if (!touching) return col;
            Vector3 lo = Vector3.Max(s.min, o.min), hi = Vector3.Min(s.max, o.max), n = Vector3.zero;
            int axis = 0;
            for (int k = 1; k < 3; k++)
                if (hi[k] - lo[k] < hi[axis] - lo[axis]) axis = k;
            n[axis] = s.center[axis] >= o.center[axis] ? 1 : -1;
            col.contacts = new[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = n, thisCollider = self, otherCollider = other } };
            return col;
        }

        // Unity sends these to every script on the collider's object, enabled or not, and on its Rigidbody's object.
        static void Send(Collider self, string message, object arg)
        {
            if (!self) return;
            GameObject g = self.gameObject;
            Rigidbody rb = self.attachedRigidbody;
            SendTo(g, message, arg);
            if (rb != null && rb.gameObject != g) SendTo(rb.gameObject, message, arg);
        }

        static void SendTo(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.Alive) Host.CallMessage(mb, message, arg);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; internal set; }

        public Transform transform { get { return collider == null ? null : (collider.attachedRigidbody ?? (Component)collider).transform; } }
    }

    public struct LayerMask
    {
        int mask;

        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Ignore Raycast", 2 }, { "Map", 11 }, { "Highlight", 12 } };

        public static implicit operator int(LayerMask m) { return m.mask; }

        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }

        public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int l) ? l : -1; }
    }
}
