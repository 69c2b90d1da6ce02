// Stand-in for UnityEngine.Rigidbody, Collision and ContactPoint: velocity, gravity and forces integrated each step, stopped by solid colliders.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 force, torque, angularVelocity;

        public Rigidbody() { Physics.Hook(); }

        public Vector3 velocity { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        public bool useGravity { get; set; } = true;

        public bool isKinematic { get; set; }

        public RigidbodyConstraints constraints { get; set; }

        /// <summary>
        /// Force is added as if mass were 1; Unity's AddForce divides by the body's mass, which
        /// this stub does not have.
        /// </summary>
        public void AddForce(Vector3 f) { force += f; }

        public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }

        // One step with unit mass: forces and gravity change the velocity, the body moves until a solid blocks an axis,
        // and a blocked axis bounces by its material's bounciness or stops.
        internal void Step(float dt)
        {
            if (isKinematic || dt <= 0) { force = torque = Vector3.zero; return; }
            Vector3 v = velocity + ((useGravity ? Physics.gravity : Vector3.zero) + force) * dt;
            force = Vector3.zero;
            for (int k = 0; k < 3; k++)
                if (((int)constraints & (2 << k)) != 0) v[k] = 0;
            Bounds box = default(Bounds);
            bool solid = false;
            float bounce = 0;
            foreach (Collider c in go.GetComponentsInChildren<Collider>())
            {
                if (!c.enabled || c.isTrigger || c.attachedRigidbody != this) continue;
                Bounds b = c.bounds;
                // Only the first collider's bounciness is kept; Unity combines the bounciness of
                // both touching colliders, by default their average.
                if (!solid) { box = b; solid = true; bounce = c.material.bounciness; continue; }
                Vector3 min = Vector3.Min(box.min, b.min), max = Vector3.Max(box.max, b.max);
                box = new Bounds((min + max) * 0.5f, max - min);
            }
            Vector3 d = v * dt;
            if (solid)
            {
                d = Physics.Sweep(box, d, transform, out int blocked);
                for (int k = 0; k < 3; k++)
                    if ((blocked & (1 << k)) != 0) v[k] = Mathf.Abs(v[k] * bounce) >= 2 ? -v[k] * bounce : 0;
            }
            transform.position += d;
            velocity = v;
            angularVelocity = (angularVelocity + torque * dt) * Mathf.Clamp01(1 - angularDrag * dt);
            torque = Vector3.zero;
            if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity != Vector3.zero)
                transform.Rotate(angularVelocity * (Mathf.Rad2Deg * dt), Space.World);
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Collision
    {
        public Collider collider { get; internal set; }

        public GameObject gameObject { get { return collider.gameObject; } }

        public Transform transform { get { return collider.transform; } }

        public ContactPoint[] contacts { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }

        public Vector3 normal { get; internal set; }

        public Collider thisCollider { get; internal set; }

        public Collider otherCollider { get; internal set; }
    }
}
