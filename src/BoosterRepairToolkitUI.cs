/*
 * Repair kit button whose use callback is empty, leaving the button and panels unchanged.
 */
using UnityEngine;

public class BoosterRepairToolkitUI : BoosterUI
{
    protected override void UseBooster(bool isUse)
    {
    }
}
