// Stand-in for Unity's 3D colliders (not available here): shapes in world space from their transform, for the Physics stand-in.
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public Vector3 ClosestPoint(Vector3 p) => new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    }

    // A collider's world shape: an axis-aligned box, or a sphere (2D colliders use z = 0).
    internal struct Shape
    {
        public Bounds box;
        public float radius;
        public bool round;

        public static Shape Box(Transform t, Vector3 center, Vector3 size, bool flat)
        {
            Vector3 min = Vector3.one * float.MaxValue, max = -min;
            for (int i = 0; i < 8; i++)
            {
                var local = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var p = t.TransformPoint(local);
                if (flat) p.z = 0;
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            return new Shape { box = new Bounds((min + max) * 0.5f, max - min) };
        }

        public static Shape Sphere(Transform t, Vector3 center, float radius, bool flat)
        {
            var s = t.lossyScale;
            var c = t.TransformPoint(center);
            if (flat) c.z = 0;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), flat ? Mathf.Abs(s.y) : Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Shape { box = new Bounds(c, new Vector3(r, r, flat ? 0 : r) * 2f), radius = r, round = true };
        }

        public Vector3 Closest(Vector3 p)
        {
            if (!round) return box.ClosestPoint(p);
            var d = p - box.center;
            return d.magnitude <= radius ? p : box.center + d.normalized * radius;
        }

        public bool Overlaps(Shape o)
        {
            if (round) return Vector3.Distance(o.Closest(box.center), box.center) <= radius;
            if (o.round) return Vector3.Distance(Closest(o.box.center), o.box.center) <= o.radius;
            return box.Intersects(o.box);
        }

        // Distance along a normalized direction to the surface (0 when the origin is inside).
        public bool Raycast(Vector3 o, Vector3 d, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            if (round)
            {
                var m = o - box.center;
                float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
                if (c > 0 && b > 0 || b * b - c < 0) return false;
                distance = Mathf.Max(0, -b - Mathf.Sqrt(b * b - c));
                normal = (o + d * distance - box.center).normalized;
                return distance <= maxDistance;
            }
            float tmin = 0, tmax = maxDistance;
            for (int a = 0; a < 3; a++)
            {
                float oa = Axis(o, a), da = Axis(d, a), lo = Axis(box.min, a), hi = Axis(box.max, a);
                if (Mathf.Abs(da) < 1e-8f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = Vector3.zero;
                    if (a == 0) normal.x = -Mathf.Sign(da); else if (a == 1) normal.y = -Mathf.Sign(da); else normal.z = -Mathf.Sign(da);
                }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }

        static float Axis(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        static Collider() => PhysicsStep.Hook();

        internal abstract Shape Shape { get; }
        public Bounds bounds => Shape.box;
        public Vector3 ClosestPoint(Vector3 position) => Shape.Closest(position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// A rotated box becomes the axis-aligned box around its eight corners, so overlaps,
        /// raycasts and ClosestPoint use that larger box; Unity keeps a BoxCollider's rotation for
        /// these and only its bounds are axis-aligned.
        /// </summary>
        internal override Shape Shape => Shape.Box(transform, center, size, false);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Shape Shape => Shape.Sphere(transform, center, radius, false);
    }
}
