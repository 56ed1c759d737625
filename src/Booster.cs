/*
 * Base for boosters: UseBooster does nothing unless overridden, and IsUseAction reports
 * activation.
 */
using System;
using UnityEngine;

public abstract class Booster : MonoBehaviour, IBooster
{
    public Action<bool> IsUseAction;

    public bool IsUseBooster;

    public virtual void UseBooster()
    {
    }
}
