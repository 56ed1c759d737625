/*
 * Using this booster logs it and raises IsUseAction with true when a listener is attached.
 */
using UnityEngine;

public class BoosterAntifreeze : Booster
{
    public BoosterAntifreeze()
    {
    }

    public override void UseBooster()
    {
        Debug.Log("BoosterAntifreeze In World");

        if (IsUseAction != null)
            IsUseAction(true);
    }
}
