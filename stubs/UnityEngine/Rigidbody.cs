// Stand-in for UnityEngine.Rigidbody, ForceMode and the joints (Unity engine): no simulation;
// velocity, mass and the other settings are plain values, and forces move nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool isKinematic;

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { }
    }

    public enum ForceMode
    {
        Force = 0,
        VelocityChange = 2,
        Acceleration = 5
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class ConfigurableJoint : Joint
    {
    }
}
