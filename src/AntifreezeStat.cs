/*
 * Reports through the stat state interface whether the Antifreeze booster is in use, read after a
 * short delay.
 */
using UnityEngine;

public class AntifreezeStat : IBoosterStatStateControl
{
    private bool isAntifreeze;

    bool IBoosterStatStateControl.CurStatState
    {
        get => isAntifreeze; 
    }

    public AntifreezeStat() 
    {
        // Stays false in menus and until this delayed read runs.
        Invoker.InvokeDelayed(GetBoosters, 0.1f);
    }

    private void GetBoosters()
    {
        if (!Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            isAntifreeze = GameManager.Instance.BoosterController.BoosterIsUsed(TypeBoosterEnum.Antifreeze);
        }
    }
}
