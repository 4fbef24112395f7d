// Stand-in for UnityEngine physics, as far as the scripts need it: box colliders around the object's
// position, rigidbodies under gravity, trigger messages and OverlapSphere.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Starts false here; Unity's Rigidbody starts with gravity on.
        /// </summary>
        public bool useGravity;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
    }

    /// <summary>A box of the given size around transform.position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal (Vector3 min, Vector3 max) Bounds => (transform.position - size * 0.5f, transform.position + size * 0.5f);
    }

    public static class Physics
    {
        const float Gravity = -9.81f;

        internal static bool Overlaps(this (Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        /// <summary>
        /// Bodies pass through colliders with no collision response, unlike Unity.
        /// </summary>
        internal static void Step(float seconds)
        {
            foreach (Rigidbody body in Host.Active<Rigidbody>())
            {
                if (body.useGravity)
                    body.velocity.y += Gravity * seconds;
                Vector3 p = body.transform.position;
                if ((body.constraints & RigidbodyConstraints.FreezePositionX) == 0) p.x += body.velocity.x * seconds;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) == 0) p.y += body.velocity.y * seconds;
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) == 0) p.z += body.velocity.z * seconds;
                body.transform.position = p;
            }
            Host.Triggers(Host.Active<Collider>());
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius) => Host.Active<Collider>().Where(c =>
        {
            var (min, max) = c.Bounds;
            float dx = Math.Max(min.x - center.x, Math.Max(0, center.x - max.x));
            float dy = Math.Max(min.y - center.y, Math.Max(0, center.y - max.y));
            float dz = Math.Max(min.z - center.z, Math.Max(0, center.z - max.z));
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }).ToArray();
    }
}
