// Stand-in for Unity's 2D physics queries (not available here): answered from the enabled 2D colliders on active objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int AllLayers = -1, DefaultRaycastLayers = -5;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<long> s_Ignored = new HashSet<long>();

        internal static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) s_Ignored.Add(PhysicsStep.Key(collider1, collider2));
            else s_Ignored.Remove(PhysicsStep.Key(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => s_Ignored.Contains(PhysicsStep.Key(collider1, collider2));

        // Like Unity's default (queries start in colliders), a collider holding the origin is hit at distance 0.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
                if (c.Shape.Raycast(origin, d, distance, out var dist, out var normal))
                    hits.Add(new RaycastHit2D { collider = c, point = origin + d * dist, normal = normal, distance = dist });
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
