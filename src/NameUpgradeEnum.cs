/// <summary>
/// Upgrade names in four category blocks, in the same order as TypeUpgradeEnum: Engine 0 to 29,
/// Suspension 30 to 41, Buses 42 to 71 and Racks 72 to 101. Inside each block the classes run Suv,
/// Mt, Truck. Each class gets ten tiers, except Suspension, which has four, so a member's value is
/// its block start, plus class offset, plus tier minus one.
/// </summary>
public enum NameUpgradeEnum
{
  SuvEngineType1 = 0,
  SuvEngineType2 = 1,
  SuvEngineType3 = 2,
  SuvEngineType4 = 3,
  SuvEngineType5 = 4,
  SuvEngineType6 = 5,
  SuvEngineType7 = 6,
  SuvEngineType8 = 7,
  SuvEngineType9 = 8,
  SuvEngineType10 = 9,
  /// <summary>
  /// Mt engines start at 10, after the ten Suv engines.
  /// </summary>
  MtEngineType1 = 10, // 0x0000000A
  MtEngineType2 = 11, // 0x0000000B
  MtEngineType3 = 12, // 0x0000000C
  MtEngineType4 = 13, // 0x0000000D
  MtEngineType5 = 14, // 0x0000000E
  MtEngineType6 = 15, // 0x0000000F
  MtEngineType7 = 16, // 0x00000010
  MtEngineType8 = 17, // 0x00000011
  MtEngineType9 = 18, // 0x00000012
  MtEngineType10 = 19, // 0x00000013
  TruckEngineType1 = 20, // 0x00000014
  TruckEngineType2 = 21, // 0x00000015
  TruckEngineType3 = 22, // 0x00000016
  TruckEngineType4 = 23, // 0x00000017
  TruckEngineType5 = 24, // 0x00000018
  TruckEngineType6 = 25, // 0x00000019
  TruckEngineType7 = 26, // 0x0000001A
  TruckEngineType8 = 27, // 0x0000001B
  TruckEngineType9 = 28, // 0x0000001C
  TruckEngineType10 = 29, // 0x0000001D
  /// <summary>
  /// Suspension has four tiers per class, so the Mt run starts at 34 and the Truck run starts at
  /// 38.
  /// </summary>
  SuvSuspension1 = 30, // 0x0000001E
  SuvSuspension2 = 31, // 0x0000001F
  SuvSuspension3 = 32, // 0x00000020
  SuvSuspension4 = 33, // 0x00000021
  MtSuspension1 = 34, // 0x00000022
  MtSuspension2 = 35, // 0x00000023
  MtSuspension3 = 36, // 0x00000024
  MtSuspension4 = 37, // 0x00000025
  TruckSuspension1 = 38, // 0x00000026
  TruckSuspension2 = 39, // 0x00000027
  TruckSuspension3 = 40, // 0x00000028
  TruckSuspension4 = 41, // 0x00000029
  /// <summary>
  /// Buses return to ten tiers per class; for example, TruckBuses4 is 42 + 20 + 3 = 65.
  /// </summary>
  SuvBuses1 = 42, // 0x0000002A
  SuvBuses2 = 43, // 0x0000002B
  SuvBuses3 = 44, // 0x0000002C
  SuvBuses4 = 45, // 0x0000002D
  SuvBuses5 = 46, // 0x0000002E
  SuvBuses6 = 47, // 0x0000002F
  SuvBuses7 = 48, // 0x00000030
  SuvBuses8 = 49, // 0x00000031
  SuvBuses9 = 50, // 0x00000032
  SuvBuses10 = 51, // 0x00000033
  MtBuses1 = 52, // 0x00000034
  MtBuses2 = 53, // 0x00000035
  MtBuses3 = 54, // 0x00000036
  MtBuses4 = 55, // 0x00000037
  MtBuses5 = 56, // 0x00000038
  MtBuses6 = 57, // 0x00000039
  MtBuses7 = 58, // 0x0000003A
  MtBuses8 = 59, // 0x0000003B
  MtBuses9 = 60, // 0x0000003C
  MtBuses10 = 61, // 0x0000003D
  TruckBuses1 = 62, // 0x0000003E
  TruckBuses2 = 63, // 0x0000003F
  TruckBuses3 = 64, // 0x00000040
  TruckBuses4 = 65, // 0x00000041
  TruckBuses5 = 66, // 0x00000042
  TruckBuses6 = 67, // 0x00000043
  TruckBuses7 = 68, // 0x00000044
  TruckBuses8 = 69, // 0x00000045
  TruckBuses9 = 70, // 0x00000046
  TruckBuses10 = 71, // 0x00000047
  /// <summary>
  /// Racks start at 72; for example, MtRacks7 is 72 + 10 + 6 = 88.
  /// </summary>
  SuvRacks1 = 72, // 0x00000048
  SuvRacks2 = 73, // 0x00000049
  SuvRacks3 = 74, // 0x0000004A
  SuvRacks4 = 75, // 0x0000004B
  SuvRacks5 = 76, // 0x0000004C
  SuvRacks6 = 77, // 0x0000004D
  SuvRacks7 = 78, // 0x0000004E
  SuvRacks8 = 79, // 0x0000004F
  SuvRacks9 = 80, // 0x00000050
  SuvRacks10 = 81, // 0x00000051
  MtRacks1 = 82, // 0x00000052
  MtRacks2 = 83, // 0x00000053
  MtRacks3 = 84, // 0x00000054
  MtRacks4 = 85, // 0x00000055
  MtRacks5 = 86, // 0x00000056
  MtRacks6 = 87, // 0x00000057
  MtRacks7 = 88, // 0x00000058
  MtRacks8 = 89, // 0x00000059
  MtRacks9 = 90, // 0x0000005A
  MtRacks10 = 91, // 0x0000005B
  TruckRacks1 = 92, // 0x0000005C
  TruckRacks2 = 93, // 0x0000005D
  TruckRacks3 = 94, // 0x0000005E
  TruckRacks4 = 95, // 0x0000005F
  TruckRacks5 = 96, // 0x00000060
  TruckRacks6 = 97, // 0x00000061
  TruckRacks7 = 98, // 0x00000062
  TruckRacks8 = 99, // 0x00000063
  TruckRacks9 = 100, // 0x00000064
  /// <summary>
  /// The highest value in the enum is 101.
  /// </summary>
  TruckRacks10 = 101, // 0x00000065
}
