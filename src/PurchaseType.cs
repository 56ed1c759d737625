/// <summary>
/// Payment kinds Real, InGame and Ads, with None at 0.
/// </summary>
public enum PurchaseType
{
  None = 0,
  Real = 1,
  InGame = 2,
  Ads = 3,
}
