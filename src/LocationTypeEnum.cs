/// <summary>
/// Area types from QualificationArea at 0 to JungleDirt at 8.
/// </summary>
public enum LocationTypeEnum
{
  QualificationArea = 0,
  WinterTestArea = 1,
  SoilTestArea = 2,
  TaigaArea = 3,
  JungleArea = 4,
  DesertArea = 5,
  MountainArea = 6,
  TaigaDirt = 7,
  JungleDirt = 8,
}
