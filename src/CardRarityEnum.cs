/// <summary>
/// Card rarities, with None at 0 and two Common kinds split into car and part.
/// </summary>
public enum CardRarityEnum
{
  None = 0,
  CommonCar = 1,
  CommonPart = 2,
  Uncommon = 3,
  Rape = 4,
  Legendary = 5,
}
