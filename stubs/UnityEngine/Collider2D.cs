// Stand-in for Unity's 2D colliders (not available here): shapes in x/y from their transform, for the Physics2D stand-in.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public LayerMask includeLayers;

        static Collider2D() => PhysicsStep.Hook();

        internal abstract Shape Shape { get; }
        public Bounds bounds => Shape.box;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Shape Shape => Shape.Box(transform, offset, size, true);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape Shape => Shape.Sphere(transform, offset, radius, true);
    }
}
