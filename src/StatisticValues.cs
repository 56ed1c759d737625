/// <summary>
/// Statistic keys numbered 0 to 25. Many share names with AchievementNames members but have
/// different values; for example, FullCrashCar is 8 here and 10 there.
/// </summary>
public enum StatisticValues
{
  BuyCar = 0,
  UpgradeCar = 1,
  BuyAllUpgradeInCar = 2,
  MissionSUVComplete = 3,
  MissionMTComplete = 4,
  MissionTruckComplete = 5,
  BuyMTCar = 6,
  BuyTruckCar = 7,
  FullCrashCar = 8,
  Get3Start = 9,
  DailyMissionComplete = 10,
  BuyATLAS = 11,
  GetStarForCondition = 12,
  ColoredCar = 13,
  BuyTuning = 14,
  CompleteMissionWithMexican = 15,
  CompleteTutorial = 16,
  CompleteMissionWithoutDamage = 17,
  LoseMissionInLine = 18,
  UseFlatTires = 19,
  UseWinch = 20,
  UseLowGear = 21,
  UseLockDiff = 22,
  WinRace = 23,
  OpenLootbox = 24,
  EarnGold = 25,
}
