/*
 * Passes part condition to the RCC wheel collider on the same object, and lets TypeWheel set that
 * collider's radius and visible model.
 */
using UnityEngine;

public class PartCarWheel : PartCar
{
    private RCC_WheelCollider rccWheel;

    private void Awake()
    {
        base.Awake();
        rccWheel = GetComponent<RCC_WheelCollider>();
    }

    public override void SetCondition(float condition)
    {
        base.SetCondition(condition);
        WheelPart();
    }

    private void WheelPart()
    {
        rccWheel.SetConditionPart(_conditon);
    }

    public void SetRadius(float valueRadius, Transform wheelTransform)
    {
        // Looked up here if it is still unset when SetRadius comes first.
        if (!rccWheel)
        {
            rccWheel = GetComponent<RCC_WheelCollider>();
        }

        rccWheel.wheelCollider.radius = valueRadius;
        rccWheel.SetWheelModel(wheelTransform);
    }
}
