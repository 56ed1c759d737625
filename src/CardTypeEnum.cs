/// <summary>
/// Card kinds: a car, a tuning item or an upgrade.
/// </summary>
public enum CardTypeEnum
{
  CardCar = 0,
  CardTuning = 1,
  CardUpgrade = 2,
}
