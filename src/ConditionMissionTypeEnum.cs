/// <summary>
/// Mission conditions numbered 1 to 11, each name's number matching its value, with None at 0.
/// </summary>
public enum ConditionMissionTypeEnum
{
  None = 0,
  Condition1_Timer = 1,
  Condition2_DamageCar = 2,
  Condition3_Winch = 3,
  Condition4_Cargo = 4,
  Condition5_HardTimer = 5,
  Condition6_LowTires = 6,
  Condition7_LockDiff = 7,
  Condition8_LowGear = 8,
  Condition9_SoftCargo = 9,
  Condition10_DamageEvacuateCar = 10, // 0x0000000A
  Condition11_HotEngine = 11, // 0x0000000B
  Condition0_None = None,
}
