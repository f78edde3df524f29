// A stand-in for the Unity engine: colliders as boxes and rays through them; no forces, no contacts.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct Bounds
    {
        internal Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }

        public bool Contains(Vector3 point) =>
            point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;

        // Where the ray enters the box; a ray that starts inside never enters it.
        internal bool Enters(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (d == 0)
                {
                    if (o < min[i] || o > max[i]) near = float.PositiveInfinity;
                    continue;
                }
                float a = (min[i] - o) / d, b = (max[i] - o) / d;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            distance = near;
            return near > 0 && near <= far;
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Bounds here ignore rotation and any parent's scale, using only localScale, unlike Unity,
        /// whose collider bounds enclose the collider in world space.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, transform.localScale));
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Move here only adds the motion to the position, with no collisions and no returned
        /// flags, unlike Unity, where colliders stop the move and CollisionFlags are returned.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Select(c => (hit: c.bounds.Enters(ray, out float d), result: new RaycastHit { collider = c, distance = d }))
                .Where(h => h.hit && h.result.distance <= maxDistance).Select(h => h.result).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = RaycastAll(ray, float.PositiveInfinity).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }
    }
}
