/// <summary>
/// Every purchasable item, numbered 0 to 35 without gaps: currency amounts, packs, boxes, an
/// ad-removal item, oil and boosters.
/// </summary>
public enum InAppConcretType
{
  None = 0,
  Diamonds1 = 1,
  Diamonds2 = 2,
  Diamonds3 = 3,
  Diamonds4 = 4,
  Diamonds5 = 5,
  Gold1 = 6,
  Gold2 = 7,
  Gold3 = 8,
  Gold4 = 9,
  Gold5 = 10, // 0x0000000A
  /// <summary>
  /// Pack1 to Pack5 hold 11 to 15, and ExtraPack1 to ExtraPack3 follow at 16 to 18.
  /// </summary>
  Pack1 = 11, // 0x0000000B
  Pack2 = 12, // 0x0000000C
  Pack3 = 13, // 0x0000000D
  Pack4 = 14, // 0x0000000E
  Pack5 = 15, // 0x0000000F
  ExtraPack1 = 16, // 0x00000010
  ExtraPack2 = 17, // 0x00000011
  ExtraPack3 = 18, // 0x00000012
  Box1 = 19, // 0x00000013
  Box2 = 20, // 0x00000014
  Box3 = 21, // 0x00000015
  DisableAds = 22, // 0x00000016
  BoosterSlowMo1 = 23, // 0x00000017
  BoosterSlowMo2 = 24, // 0x00000018
  BoosterSlowMo3 = 25, // 0x00000019
  OilForAds1 = 26, // 0x0000001A
  OilForAds2 = 27, // 0x0000001B
  FullOilTank = 28, // 0x0000001C
  ExtraOilTank = 29, // 0x0000001D
  /// <summary>
  /// The Booster_ items, 30 to 35, follow TypeBoosterEnum's TireChains to CarInsurance order, where
  /// the values are 4 to 9.
  /// </summary>
  Booster_TireChains = 30, // 0x0000001E
  Booster_EngineAdditive = 31, // 0x0000001F
  Booster_Antifreeze = 32, // 0x00000020
  Booster_RepairToolkit = 33, // 0x00000021
  Booster_ExtraTime = 34, // 0x00000022
  Booster_CarInsurance = 35, // 0x00000023
}
