/// <summary>
/// UI counterpart of the antifreeze booster, adding nothing to BoosterUI.
/// </summary>
public class BoosterAntifreezeUI : BoosterUI
{
	public BoosterAntifreezeUI()
	{
	}

}
