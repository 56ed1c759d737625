/// <summary>
/// Shop sections with implicit values, None at 0 and Other at 11.
/// </summary>
public enum InAppSectionType
{
  None,
  Diamonds,
  Gold,
  Boxes,
  Packs,
  SpecialOffer,
  Ads,
  CardDetail,
  Booster,
  Oil,
  ExtraOilTank,
  Other,
}
