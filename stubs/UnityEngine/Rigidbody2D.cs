// Stand-in for Unity's Rigidbody2D (not available here): a dynamic body falls and is pushed by forces, stopping at the
// solid (non-trigger) 2D colliders that it does not ignore; a kinematic body is left to its transform.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float mass = 1f, gravityScale = 1f;
        Vector2 m_Force;

        static Rigidbody2D() => PhysicsStep.Hook();

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else m_Force += force;
        }

        internal void Simulate(float dt)
        {
            // A kinematic body does not move here at all, while in Unity a kinematic Rigidbody2D
            // still moves by its velocity.
            if (isKinematic)
            {
                m_Force = Vector2.zero;
                return;
            }
            velocity += (Physics2D.gravity * gravityScale + m_Force / mass) * dt;
            m_Force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
            foreach (var mine in GetComponents<Collider2D>())
            {
                if (!mine.enabled || mine.isTrigger) continue;
                foreach (var other in Physics2D.Colliders(Physics2D.AllLayers))
                {
                    if (other.isTrigger || other.gameObject == gameObject || Physics2D.s_Ignored.Contains(PhysicsStep.Key(mine, other))) continue;
                    var otherBody = other.GetComponent<Rigidbody2D>();
                    // Two dynamic bodies pass through each other here, while in Unity they
                    // collide.
                    if (otherBody != null && !otherBody.isKinematic) continue;
                    Bounds a = mine.bounds, b = other.bounds;
                    float ox = Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x);
                    float oy = Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y);
                    if (ox <= 0 || oy <= 0) continue;
                    if (ox < oy)
                    {
                        float dx = a.center.x < b.center.x ? -ox : ox;
                        transform.position += new Vector3(dx, 0, 0);
                        if (velocity.x * dx < 0) velocity.x = 0;
                    }
                    else
                    {
                        float dy = a.center.y < b.center.y ? -oy : oy;
                        transform.position += new Vector3(0, dy, 0);
                        if (velocity.y * dy < 0) velocity.y = 0;
                    }
                }
            }
        }
    }
}
