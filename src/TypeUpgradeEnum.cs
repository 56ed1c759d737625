/// <summary>
/// Upgrade categories in the same order as NameUpgradeEnum's four blocks.
/// </summary>
public enum TypeUpgradeEnum
{
  Engine = 0,
  Suspension = 1,
  Buses = 2,
  Racks = 3,
}
