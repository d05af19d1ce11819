// Stand-in for Unity's physics queries: ray casts against box colliders, and layers by name.
// There is no physics engine here to hand on to; written for this project.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    /// <summary>
    /// A box of size around center, in the object's own space: it follows the object's position,
    /// rotation and scale.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            Vector3 min = center - size / 2f, max = center + size / 2f;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            bool inside = true;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin, axis), d = Axis(dir, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                inside &= o > lo && o < hi;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            // A box that holds the ray's origin is not hit.
            if (inside || enter > exit || enter < 0f) return false;
            distance = enter;
            return true;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return RaycastAll(ray, maxDistance, ~0);
        }

        /// <summary>
        /// Every active and enabled collider on a layer in the mask that the ray meets within
        /// maxDistance, one hit each.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.colliders)
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Intersect(ray, out float distance) && distance <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance });
            }
            return hits.ToArray();
        }
    }

    [System.Serializable]
    public struct LayerMask
    {
        static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        /// <summary>
        /// A name not yet known takes the next free user layer (8 to 31) and keeps it.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer = s_layers.IndexOf(layerName);
            if (layer >= 0 || s_layers.Count == 32) return layer;
            s_layers.Add(layerName);
            return s_layers.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames) mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }
}
