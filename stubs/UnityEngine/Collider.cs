// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, WheelCollider, WheelFrictionCurve
// and PhysicMaterial (Unity engine): shapes and settings kept as plain values, no simulation.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;

        // The Rigidbody on this object or on the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;

        // On the flat ground: the wheel's centre is within its radius and the default suspension
        // travel (0.3) above y = 0.
        public bool isGrounded { get { return transform.position.y <= radius + 0.3f; } }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public class PhysicMaterial : Object
    {
        public float staticFriction = 0.6f;
        public float dynamicFriction = 0.6f;
        public float bounciness;
    }
}
