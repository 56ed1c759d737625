/*
 * Supplies a tire chains stiffness value through the stat value interface. It is 2 when the
 * TireChains booster is in use outside the menu, and 0 otherwise, read after a 0.1 second delay.
 */
using UnityEngine;

public class TireChainsStat : IBoosterStatValueControl
{
    /// <summary>
    /// Until the delayed read runs, the value is 0.
    /// </summary>
    private float curTireChainsStriffnesValue;

    float IBoosterStatValueControl.CurStatValue
    {
        get => curTireChainsStriffnesValue;
    }

    public TireChainsStat()
    {
        Invoker.InvokeDelayed(GetTireChains, 0.1f);
    }

    private void GetTireChains()
    {
        bool isTireChains = false;
        float tireChainsCoef = 2.0f;

        if (!Singleton<SceneLoaderController>.Instance.IsMenu) 
        {
            isTireChains = GameManager.Instance.BoosterController.BoosterIsUsed(TypeBoosterEnum.TireChains);
        }

        curTireChainsStriffnesValue = isTireChains ? tireChainsCoef : 0;
    }
}
