/// <summary>
/// Two daily reward value kinds, def at implicit 0 and extra at 1.
/// </summary>
public enum DailyRewardValueType
{
  def,
  extra,
}
