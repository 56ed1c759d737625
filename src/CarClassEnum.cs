/// <summary>
/// Car classes numbered 0 to 4, ending with an Any value.
/// </summary>
public enum CarClassEnum
{
  Suv = 0,
  MonsterTruck = 1,
  Truck = 2,
  Special = 3,
  Any = 4,
}
