/// <summary>
/// UI counterpart of the engine additive booster, adding nothing to BoosterUI.
/// </summary>
public class BoosterEngineAdditiveUI : BoosterUI
{
    public BoosterEngineAdditiveUI()
    {
    }

}
