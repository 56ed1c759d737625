/// <summary>
/// Tuning item names laid out in blocks per car class in the order Suv, Mt, Truck. Bumpers come
/// first, at 0 to 17, in blocks of six. Colours follow at 18 to 56, in blocks of thirteen.
/// </summary>
public enum NameTuningEnum
{
  SuvBumperTypeDefault = 0,
  SuvBumperType1 = 1,
  SuvBumperType2 = 2,
  SuvBumperType3 = 3,
  SuvBumperType4 = 4,
  SuvBumperType5 = 5,
  /// <summary>
  /// Each class block opens with its Default entry, so MtBumperTypeDefault is 6 because the Suv
  /// bumper block holds six values.
  /// </summary>
  MtBumperTypeDefault = 6,
  MtBumperType1 = 7,
  MtBumperType2 = 8,
  MtBumperType3 = 9,
  MtBumperType4 = 10, // 0x0000000A
  MtBumperType5 = 11, // 0x0000000B
  TruckBumperTypeDefault = 12, // 0x0000000C
  TruckBumperType1 = 13, // 0x0000000D
  TruckBumperType2 = 14, // 0x0000000E
  TruckBumperType3 = 15, // 0x0000000F
  TruckBumperType4 = 16, // 0x00000010
  TruckBumperType5 = 17, // 0x00000011
  /// <summary>
  /// A colour value is its block start plus its number; for example, MtColorType3 is 31 + 3 = 34.
  /// </summary>
  SuvColorTypeDefault = 18, // 0x00000012
  SuvColorType1 = 19, // 0x00000013
  SuvColorType2 = 20, // 0x00000014
  SuvColorType3 = 21, // 0x00000015
  SuvColorType4 = 22, // 0x00000016
  SuvColorType5 = 23, // 0x00000017
  SuvColorType6 = 24, // 0x00000018
  SuvColorType7 = 25, // 0x00000019
  SuvColorType8 = 26, // 0x0000001A
  SuvColorType9 = 27, // 0x0000001B
  SuvColorType10 = 28, // 0x0000001C
  SuvColorType11 = 29, // 0x0000001D
  SuvColorType12 = 30, // 0x0000001E
  MtColorTypeDefault = 31, // 0x0000001F
  MtColorType1 = 32, // 0x00000020
  MtColorType2 = 33, // 0x00000021
  MtColorType3 = 34, // 0x00000022
  MtColorType4 = 35, // 0x00000023
  MtColorType5 = 36, // 0x00000024
  MtColorType6 = 37, // 0x00000025
  MtColorType7 = 38, // 0x00000026
  MtColorType8 = 39, // 0x00000027
  MtColorType9 = 40, // 0x00000028
  MtColorType10 = 41, // 0x00000029
  MtColorType11 = 42, // 0x0000002A
  MtColorType12 = 43, // 0x0000002B
  TruckColorTypeDefault = 44, // 0x0000002C
  TruckColorType1 = 45, // 0x0000002D
  TruckColorType2 = 46, // 0x0000002E
  TruckColorType3 = 47, // 0x0000002F
  TruckColorType4 = 48, // 0x00000030
  TruckColorType5 = 49, // 0x00000031
  TruckColorType6 = 50, // 0x00000032
  TruckColorType7 = 51, // 0x00000033
  TruckColorType8 = 52, // 0x00000034
  TruckColorType9 = 53, // 0x00000035
  TruckColorType10 = 54, // 0x00000036
  TruckColorType11 = 55, // 0x00000037
  TruckColorType12 = 56, // 0x00000038
  /// <summary>
  /// None sits last at 57 rather than at 0, so default(NameTuningEnum) is SuvBumperTypeDefault.
  /// </summary>
  None = 57, // 0x00000039
}
