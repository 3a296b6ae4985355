// Stand-in for Unity's 3D physics queries (not available here): answered from the enabled colliders on active objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public const int AllLayers = -1, DefaultRaycastLayers = -5;

        internal static IEnumerable<Collider> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var probe = new Shape { box = new Bounds(position, Vector3.one * radius * 2f), radius = radius, round = true };
            return Colliders(layerMask).Where(c => c.Shape.Overlaps(probe)).ToArray();
        }

        // Like Unity, a ray does not hit a collider that contains its origin; hits are sorted nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
                if (c.Shape.Raycast(origin, d, maxDistance, out var dist, out var normal) && dist > 0)
                    hits.Add(new RaycastHit { collider = c, point = origin + d * dist, normal = normal, distance = dist });
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
