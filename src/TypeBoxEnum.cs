/// <summary>
/// Box tiers from BoxDefault to BoxPlatinum, with None at implicit 0.
/// </summary>
public enum TypeBoxEnum
{
  None,
  BoxDefault,
  BoxSilver,
  BoxGold,
  BoxPlatinum,
  NONE = None,
}
