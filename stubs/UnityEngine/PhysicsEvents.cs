// Stand-in for UnityEngine.Collision and ContactPoint (Unity engine), and PhysicsEvents, a
// stand-in-only class through which the host delivers what the physics engine would detect:
// trigger and collision messages between two objects (no simulation).
using System.Linq;

namespace UnityEngine
{
    public static class PhysicsEvents
    {
        public static void Trigger(GameObject a, GameObject b) { SendTrigger(a, b, "OnTriggerEnter"); }

        public static void TriggerExit(GameObject a, GameObject b) { SendTrigger(a, b, "OnTriggerExit"); }

        // OnCollisionEnter both ways, with a contact point halfway between the two objects.
        public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity)
        {
            var colliderA = ColliderOf(a);
            var colliderB = ColliderOf(b);
            if (!colliderA.enabled || !colliderB.enabled) return;
            var point = (a.transform.position + b.transform.position) * 0.5f;
            Send(colliderA, "OnCollisionEnter", new Collision(relativeVelocity, point));
            Send(colliderB, "OnCollisionEnter", new Collision(relativeVelocity, point));
        }

        private static void SendTrigger(GameObject a, GameObject b, string message)
        {
            var colliderA = ColliderOf(a);
            var colliderB = ColliderOf(b);
            if (!colliderA.enabled || !colliderB.enabled) return;
            Send(colliderA, message, colliderB);
            Send(colliderB, message, colliderA);
        }

        // The object's first enabled collider (a disabled one meets nothing); a BoxCollider is added if it has none.
        private static Collider ColliderOf(GameObject go)
        {
            var colliders = go.GetComponents<Collider>();
            if (colliders.Length == 0) return go.AddComponent<BoxCollider>();
            return colliders.FirstOrDefault(c => c.enabled) ?? colliders[0];
        }

        // To the collider's object, and also to the object of its Rigidbody when that is a parent.
        private static void Send(Collider receiver, string message, object argument)
        {
            EngineLoop.SendMessageToObject(receiver.gameObject, message, argument);
            var body = receiver.attachedRigidbody;
            if (body != null && body.gameObject != receiver.gameObject) EngineLoop.SendMessageToObject(body.gameObject, message, argument);
        }
    }

    public class Collision
    {
        internal Collision(Vector3 relativeVelocity, Vector3 point)
        {
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }
}
