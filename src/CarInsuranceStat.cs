/*
 * Reports through the stat state interface whether the CarInsurance booster is in use, read after
 * a short delay.
 */
using UnityEngine;

public class CarInsuranceStat : IBoosterStatStateControl
{
    private bool isCarInsurance;

    bool IBoosterStatStateControl.CurStatState
    {
        get => isCarInsurance;
    }

    public CarInsuranceStat()
    {
        // Stays false in menus and until this delayed read runs.
        Invoker.InvokeDelayed(GetBoosters, 0.1f);
    }

    private void GetBoosters()
    {
        if (!Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            isCarInsurance = GameManager.Instance.BoosterController.BoosterIsUsed(TypeBoosterEnum.CarInsurance);
        }
    }
}
