/*
 * A DirtTrigger that gives the player's DirtChecker a fixed, inspector-set force direction;
 * DirtSettingsController leaves its DirtForce unchanged.
 */
using UnityEngine;

public class RiverTrigger : DirtTrigger
{
        
    [SerializeField]
    private Vector3 forceDirection;

    protected override void SetForceDirection(DirtChecker otherDirtChecker)
    {
        otherDirtChecker.isOneDirectionForce = true;
        otherDirtChecker.oneDirectionForce = forceDirection;
    }
    
}
