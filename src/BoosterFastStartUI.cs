/*
 * Fast-start button: using it activates the panel and disables the button. Show only makes the
 * button non-interactable and never calls the base Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterFastStartUI : BoosterUI
{
    public BoosterFastStartUI()
    {
    }

    protected override void UseBooster(bool isUse)
    {
        base.UseBooster(isUse);

        _panelObject.SetActive(true);
        _boosterButton.interactable = false;

        if (isUse)
        {
            return;
        }
    }

    public override void Show()
    {
        _boosterButton.interactable = false;
    }
}
