/*
 * Slow-motion button that keeps the base use behaviour unchanged.
 */
using UnityEngine;

public class BoosterSlowMoUI : BoosterUI
{
    protected override void UseBooster(bool isUse)
    {
        base.UseBooster(isUse);
    }
}
