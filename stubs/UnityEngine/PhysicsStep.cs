// Stand-in for Unity's physics simulation step (not available here): moves dynamic 2D bodies and sends the trigger
// messages, on EngineLoop.PhysicsStepping.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PhysicsStep
    {
        static readonly Dictionary<long, (Component a, Component b)> s_Contacts3D = new Dictionary<long, (Component, Component)>();
        static readonly Dictionary<long, (Component a, Component b)> s_Contacts2D = new Dictionary<long, (Component, Component)>();

        static PhysicsStep()
        {
            EngineLoop.PhysicsStepping += Step;
            EngineLoop.Resetting += () =>
            {
                s_Contacts3D.Clear();
                s_Contacts2D.Clear();
                Physics2D.s_Ignored.Clear();
            };
        }

        internal static void Hook() { }

        internal static long Key(Object a, Object b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? x << 32 | (uint)y : y << 32 | (uint)x;
        }

        static void Step()
        {
            // Only Rigidbody2D bodies are simulated and only trigger messages are sent. Unlike
            // Unity, solid contacts raise no OnCollisionEnter, Stay or Exit messages, in 3D or 2D.
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Simulate(Time.fixedDeltaTime);
            var cols3D = Physics.Colliders(Physics.AllLayers).ToArray();
            Triggers(cols3D, s_Contacts3D, "", (a, b) => (((Collider)a).isTrigger || ((Collider)b).isTrigger) && ((Collider)a).Shape.Overlaps(((Collider)b).Shape));
            var cols2D = Physics2D.Colliders(Physics2D.AllLayers).ToArray();
            Triggers(cols2D, s_Contacts2D, "2D", (a, b) => (((Collider2D)a).isTrigger || ((Collider2D)b).isTrigger) &&
                !Physics2D.s_Ignored.Contains(Key(a, b)) && ((Collider2D)a).Shape.Overlaps(((Collider2D)b).Shape));
        }

        // Every overlapping pair with a trigger on either side: OnTriggerEnter/Stay/Exit (2D: ...2D) to both objects.
        // A pair whose collider went away (disabled, inactive, destroyed) is dropped without a message.
        static void Triggers(Component[] cols, Dictionary<long, (Component a, Component b)> contacts, string suffix, System.Func<Component, Component, bool> touching)
        {
            var now = new Dictionary<long, (Component a, Component b)>();
            // Any two colliders can pair up here, even when neither has a Rigidbody or
            // Rigidbody2D, while Unity sends trigger messages only when at least one side has a
            // rigidbody.
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                    if (cols[i].gameObject != cols[j].gameObject && touching(cols[i], cols[j]))
                        now[Key(cols[i], cols[j])] = (cols[i], cols[j]);
            var live = new HashSet<Component>(cols);
            var sends = new List<(Component to, string message, Component other)>();
            foreach (var pair in now)
            {
                var message = (contacts.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter") + suffix;
                sends.Add((pair.Value.a, message, pair.Value.b));
                sends.Add((pair.Value.b, message, pair.Value.a));
            }
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && live.Contains(pair.Value.a) && live.Contains(pair.Value.b))
                {
                    sends.Add((pair.Value.a, "OnTriggerExit" + suffix, pair.Value.b));
                    sends.Add((pair.Value.b, "OnTriggerExit" + suffix, pair.Value.a));
                }
            contacts.Clear();
            foreach (var pair in now) contacts.Add(pair.Key, pair.Value);
            foreach (var (to, message, other) in sends)
                if (to && other) to.gameObject.SendMessage(message, other);
        }
    }
}
