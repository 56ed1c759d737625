/*
 * Booster button that stays disabled when shown and, after use, keeps its panel visible with the
 * button disabled.
 */
using UnityEngine;

public class BoosterNoWreckUI : BoosterUI
{
    protected override void UseBooster(bool isUse)
    {
        base.UseBooster(isUse);
        _panelObject.SetActive(true);
        _boosterButton.interactable = false;
    }

    public override void Show()
    {
        _boosterButton.interactable = false;
    }
}
