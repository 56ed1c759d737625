/// <summary>
/// Achievement keys numbered 0 to 42 without gaps, so an int cast into that range always names a
/// member. Lists of them are handed to IAchievementEarnedListener.AchievementsEarned.
/// </summary>
public enum AchievementNames
{
  BuyAllCar = 0,
  BuyFirstCar = 1,
  FirstCarUpgrade = 2,
  AllUpgradesInCar = 3,
  AllUpgradesInAllCars = 4,
  AllSUVMissionsComplete = 5,
  AllMTMissionsComplete = 6,
  AllTruckMissionsComplete = 7,
  BuyFirstMTCar = 8,
  BuyFirstTruckCar = 9,
  /// <summary>
  /// StatisticValues also has a FullCrashCar member, but there its value is 8, so casting between
  /// the two enums does not keep the name.
  /// </summary>
  FullCrashCar = 10, // 0x0000000A
  Get3StartFirstTime = 11, // 0x0000000B
  Get3StartInAllMissions = 12, // 0x0000000C
  CompleteFirstDailyMission = 13, // 0x0000000D
  Complete10DailyMissions = 14, // 0x0000000E
  CompleteAllDailyMissions = 15, // 0x0000000F
  BuyATLAS = 16, // 0x00000010
  GetStarsForAllConditions = 17, // 0x00000011
  ColoredCar = 18, // 0x00000012
  Buy25Tuning = 19, // 0x00000013
  CompleteAllMissionsWithMexican = 20, // 0x00000014
  CompleteTutorial = 21, // 0x00000015
  CompleteMissionWithoutDamage = 22, // 0x00000016
  Lose5MissionsInLine = 23, // 0x00000017
  UseFlatTires100Times = 24, // 0x00000018
  UseWinch100Times = 25, // 0x00000019
  UseLowGear100Times = 26, // 0x0000001A
  UseLockDiff100Times = 27, // 0x0000001B
  /// <summary>
  /// Race wins have five separate threshold members, 5 to 200, and the lootbox and gold members
  /// below follow the same tiered pattern.
  /// </summary>
  Win5Races = 28, // 0x0000001C
  Win10Races = 29, // 0x0000001D
  Win25Races = 30, // 0x0000001E
  Win50Races = 31, // 0x0000001F
  Win200Races = 32, // 0x00000020
  Open10Lootboxes = 33, // 0x00000021
  Open25Lootboxes = 34, // 0x00000022
  Open50Lootboxes = 35, // 0x00000023
  Open100Lootboxes = 36, // 0x00000024
  Open250Lootboxes = 37, // 0x00000025
  Earn5000Gold = 38, // 0x00000026
  Earn10000Gold = 39, // 0x00000027
  Earn25000Gold = 40, // 0x00000028
  Earn50000Gold = 41, // 0x00000029
  Earn100000Gold = 42, // 0x0000002A
}
