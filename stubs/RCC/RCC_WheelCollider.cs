// Stand-in for RCC_WheelCollider (car physics asset): a wheel over a WheelCollider on the same
// object, with its friction settings and the members the game added (IsGrounded,
// SetDirtChecker, SetConditionPart, SetWheelModel).
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelFrictionCurve forwardFrictionCurve;
    public WheelFrictionCurve sidewaysFrictionCurve;

    public WheelCollider wheelCollider
    {
        get
        {
            var collider = GetComponent<WheelCollider>();
            return collider != null ? collider : gameObject.AddComponent<WheelCollider>();
        }
    }

    public bool IsGrounded { get { return wheelCollider.isGrounded; } }

    public void SetDirtChecker(MonoBehaviour checker) { }

    public void SetConditionPart(float condition) { }

    public void SetWheelModel(Transform model) { }
}
