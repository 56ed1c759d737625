/*
 * NoWrack booster in the world: logs its use and signals listeners that it is active.
 */
using UnityEngine;

public class BoosterNoWrack : Booster
{
    public override void UseBooster()
    {
        Debug.Log("Booster NO Wrack");
        IsUseAction?.Invoke(true);
    }
} 
