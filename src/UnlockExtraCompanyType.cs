/// <summary>
/// What can gate an extra company: player level, car class or car type.
/// </summary>
public enum UnlockExtraCompanyType
{
  None = 0,
  PlayerLevel = 1,
  CarClass = 2,
  CarType = 3,
}
