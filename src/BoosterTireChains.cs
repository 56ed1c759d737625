/*
 * Tire chains booster: logs and signals listeners that it is active.
 */
using UnityEngine;

public class BoosterTireChains : Booster
{
    public override void UseBooster()
    {
        Debug.Log("BoosterTireChains In World");
        IsUseAction?.Invoke(true);
    }
}
