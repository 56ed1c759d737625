/// <summary>
/// Earning currencies Gold and Diamonds, with None at 0.
/// </summary>
public enum EarnType
{
  None = 0,
  Gold = 1,
  Diamonds = 2,
}
