/// <summary>
/// UI counterpart of the car insurance booster, adding nothing to BoosterUI.
/// </summary>
public class BoosterCarInsuranceUI : BoosterUI
{
	public BoosterCarInsuranceUI()
	{
	}

}
