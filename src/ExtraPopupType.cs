/// <summary>
/// Extra popup kinds, None at implicit 0, then counting up in declared order.
/// </summary>
public enum ExtraPopupType
{
  None,
  Bonus,
  RateUs,
  LikeUs,
  NewCar,
  UpgradeYourCar,
  StarterPack,
  EmptyOil,
  TemperatureOutOfLimits,
}
