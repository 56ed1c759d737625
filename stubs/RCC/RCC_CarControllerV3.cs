// Stand-in for RCC_CarControllerV3 (car physics asset): the car's settings and state as plain
// values, its four wheels (made on demand as children), speed read from the
// Rigidbody, and the members the game added (isForEvacuate, CollisionAction, difflock,
// biasedWheelTorque, orgMaxSpeed).
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool AIController;
    public bool semiAutomaticGear;
    public bool isForEvacuate;

    public float engineTorque = 2000f;
    public float maxspeed = 220f;
    public float orgMaxSpeed = 220f;
    public bool difflock;
    public float biasedWheelTorque = 70f;

    public float speed;
    public int direction = 1;
    public float gasInput;
    public float brakeInput;

    public bool lowBeamHeadLightsOn;
    public bool highBeamHeadLightsOn;

    public RCC_WheelCollider[] ExtraRearWheelsCollider = new RCC_WheelCollider[0];

    [SerializeField] private RCC_WheelCollider frontLeftWheel;
    [SerializeField] private RCC_WheelCollider frontRightWheel;
    [SerializeField] private RCC_WheelCollider rearLeftWheel;
    [SerializeField] private RCC_WheelCollider rearRightWheel;

    // Raised with the contact point when the car hits something.
    public event Action<Vector3> CollisionAction;

    public RCC_WheelCollider FrontLeftWheelCollider
    {
        get { return Wheel(ref frontLeftWheel, "FrontLeftWheel", new Vector3(-0.8f, 0.5f, 1.3f)); }
        set { frontLeftWheel = value; }
    }

    public RCC_WheelCollider FrontRightWheelCollider
    {
        get { return Wheel(ref frontRightWheel, "FrontRightWheel", new Vector3(0.8f, 0.5f, 1.3f)); }
        set { frontRightWheel = value; }
    }

    public RCC_WheelCollider RearLeftWheelCollider
    {
        get { return Wheel(ref rearLeftWheel, "RearLeftWheel", new Vector3(-0.8f, 0.5f, -1.3f)); }
        set { rearLeftWheel = value; }
    }

    public RCC_WheelCollider RearRightWheelCollider
    {
        get { return Wheel(ref rearRightWheel, "RearRightWheel", new Vector3(0.8f, 0.5f, -1.3f)); }
        set { rearRightWheel = value; }
    }

    private RCC_WheelCollider Wheel(ref RCC_WheelCollider wheel, string wheelName, Vector3 localPosition)
    {
        if (wheel == null)
        {
            var go = new GameObject(wheelName);
            go.transform.SetParent(transform, false);
            go.transform.localPosition = localPosition;
            wheel = go.AddComponent<RCC_WheelCollider>();
        }
        return wheel;
    }

    /// <summary>
    /// Empty in this stub, as is StartEngine, unlike the car controller's own methods, which switch
    /// the engine off and on.
    /// </summary>
    public void KillEngine() { }

    public void StartEngine() { }

    private void Update()
    {
        var body = GetComponent<Rigidbody>();
        if (body != null) speed = body.velocity.magnitude * 3.6f;
    }

    private void OnCollisionEnter(Collision collision)
    {
        CollisionAction?.Invoke(collision.contacts[0].point);
    }
}
