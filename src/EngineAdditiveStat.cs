/*
 * Supplies an engine coefficient through the stat coefficient interface. It is 2 when the
 * EngineAdditive booster is in use outside the menu, and 1 otherwise.
 */
using UnityEngine;

public class EngineAdditiveStat : IBoosterStatCoefControl
{
    /// <summary>
    /// Until the delayed read, the coefficient is the neutral 1.
    /// </summary>
    private float curEngineAdditiveCoef = 1.0f;

    float IBoosterStatCoefControl.CurStatCoef
    {
        get => curEngineAdditiveCoef; 
    }

    public EngineAdditiveStat()
    {
        Invoker.InvokeDelayed(GetEngineAdditive, 0.1f);
    }

    private void GetEngineAdditive()
    {
        bool isEngineAdditive = false;
        float engineAdditiveCoef = 2.0f;

        // In the menu the booster is treated as unused, so the coefficient stays 1.
        if (!Singleton<SceneLoaderController>.Instance.IsMenu) 
        {
            isEngineAdditive = GameManager.Instance.BoosterController.BoosterIsUsed(TypeBoosterEnum.EngineAdditive);
        }
        
        curEngineAdditiveCoef = isEngineAdditive ? engineAdditiveCoef : 1;
    }
}
