/// <summary>
/// Tire chains button that uses the base booster button behaviour unchanged.
/// </summary>
public class BoosterTireChainsUI : BoosterUI
{
}
