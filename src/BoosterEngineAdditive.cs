/*
 * Using the engine additive booster logs it and raises IsUseAction with true when a listener is
 * attached.
 */
using UnityEngine;

public class BoosterEngineAdditive : Booster
{
    public BoosterEngineAdditive()
    {
    }

    public override void UseBooster()
    {
        Debug.Log("BoosterEngineAdditive In World");

        if (IsUseAction != null)
            IsUseAction(true);
    }
}
