// Stand-in for Unity's colliders and CharacterController: axis-aligned world bounds that the physics step and raycasts test.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        PhysicMaterial mat;

        public Collider() { Physics.Hook(); }

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public PhysicMaterial material
        {
            get { return mat ?? (mat = new PhysicMaterial()); }
            set { mat = value; }
        }

        public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }

        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public virtual Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 e = Vector3.Scale(LocalSize * 0.5f, t.lossyScale);
                Quaternion r = t.rotation;
                Vector3 ext = Abs(r * new Vector3(e.x, 0, 0)) + Abs(r * new Vector3(0, e.y, 0)) + Abs(r * new Vector3(0, 0, e.z));
                return new Bounds(t.TransformPoint(LocalCenter), ext * 2);
            }
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * r));
            }
        }
    }

    // Upright capsules: bounds of radius and height around the centre.
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize { get { return new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius); } }
    }

    public sealed class CharacterController : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize { get { return new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius); } }

        // Grounded while a solid collider lies just below it.
        public bool isGrounded
        {
            get
            {
                // Unity reports whether the last Move touched ground below; this probes 0.05 below
                // the bounds on every read instead.
                if (!enabled || !go.activeInHierarchy) return false;
                Physics.Sweep(bounds, new Vector3(0, -0.05f, 0), transform, out int blocked);
                return (blocked & 2) != 0;
            }
        }

        // Moves until a solid collider blocks each axis; there is no sliding up steps or slopes.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !go.activeInHierarchy) return CollisionFlags.None;
            transform.position += Physics.Sweep(bounds, motion, transform, out int blocked);
            CollisionFlags flags = CollisionFlags.None;
            if ((blocked & 5) != 0) flags |= CollisionFlags.Sides;
            if ((blocked & 2) != 0) flags |= motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
            return flags;
        }
    }

    public class PhysicMaterial : Object
    {
        public float bounciness { get; set; }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
}
