/*
 * Using the car insurance booster logs it and raises IsUseAction with true when a listener is
 * attached.
 */
using UnityEngine;

public class BoosterCarInsurance : Booster
{
    public BoosterCarInsurance()
    {
    }

    public override void UseBooster()
    {
        Debug.Log("BoosterCarInsurance In World");

        if (IsUseAction != null)
            IsUseAction(true);
    }
}
