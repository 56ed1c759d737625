/*
 * Scales the car's top speed by engine condition and updates explosion effects; at 25 or below
 * both controllers are held to a speed of 0.1.
 */
using UnityEngine;

public class PartCarEngine : PartCar
{
    public override void SetCondition(float condition)
    {
        base.SetCondition(condition);
        EnginePart();
    }

    private void EnginePart()
    {
        // The factor runs from 0.1 to 1.1: condition 50 gives 0.6, so a max speed of 100 becomes
        // 60, and each call multiplies the current values again.
        var speedFactor = 0.1f + _conditon / 100f;
        if (rccCarControllerV3 == null)
            rccCarControllerV3 = GetComponentInParent<RCC_CarControllerV3>();
        
        rccCarControllerV3.maxspeed *= speedFactor;
        rccCarControllerV3.orgMaxSpeed *= speedFactor;
        if (offroadCarController == null)
            offroadCarController = GetComponentInParent<OffroadCarController>();

        offroadCarController.OriginalMaxSpeed *= speedFactor;
        if (_conditon <= 25)
        {
            rccCarControllerV3.maxspeed = 0.1f;
            rccCarControllerV3.orgMaxSpeed = 0.1f;
            offroadCarController.OriginalMaxSpeed = 0.1f;
        }
        
        if (explosionsController)
        {
            explosionsController.SetDisplayExplosions(_conditon);
        }
    }
}
