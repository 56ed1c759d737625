/// <summary>
/// Car damage states from None at 0 to HardDamage at 4.
/// </summary>
public enum ScreenCarDamagedState
{
  None,
  AllRight,
  SmallDamage,
  TemperatureOutOfLimits,
  HardDamage,
}
