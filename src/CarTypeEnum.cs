/// <summary>
/// Twenty-six car ids, each valued one less than its number, so Car1 is 0.
/// </summary>
public enum CarTypeEnum
{
  Car1 = 0,
  Car2 = 1,
  Car3 = 2,
  Car4 = 3,
  Car5 = 4,
  Car6 = 5,
  Car7 = 6,
  Car8 = 7,
  Car9 = 8,
  Car10 = 9,
  Car11 = 10,
  Car12 = 11,
  Car13 = 12,
  Car14 = 13,
  Car15 = 14,
  Car16 = 15,
  Car17 = 16,
  Car18 = 17,
  Car19 = 18,
  Car20 = 19,
  Car21 = 20,
  Car22 = 21,
  Car23 = 22,
  Car24 = 23,
  Car25 = 24,
  Car26 = 25,
}
