/// <summary>
/// Booster kinds numbered 1 to 9, with None at 0.
/// </summary>
public enum TypeBoosterEnum
{
  None = 0,
  BoosterSlowMo = 1,
  NoWreck = 2,
  FastStart = 3,
  TireChains = 4,
  EngineAdditive = 5,
  Antifreeze = 6,
  RepairToolkit = 7,
  ExtraTime = 8,
  CarInsurance = 9,
}
