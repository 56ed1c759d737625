/// <summary>
/// Locations, each name's number one greater than its value, so Loc20_menu is 19. The tutorial,
/// desert, jungle, taiga and dirt groups each sit in contiguous runs.
/// </summary>
public enum LocationEnum
{
  Loc1_tutor = 0,
  Loc2_tutor_winter = 1,
  Loc3_tutor_summer = 2,
  Loc4_desert1 = 3,
  Loc5_desert2 = 4,
  Loc6_desert3 = 5,
  Loc7_desert4 = 6,
  Loc8_jungle1 = 7,
  Loc9_jungle2 = 8,
  Loc10_jungle3 = 9,
  Loc11_jungle4 = 10,
  Loc12_taiga1 = 11,
  Loc13_taiga2 = 12,
  Loc14_taiga3 = 13,
  Loc15_taiga4 = 14,
  Loc16_wintertaiga1 = 15,
  Loc17_wintertaiga2 = 16,
  Loc18_wintertaiga3 = 17,
  Loc19_wintertaiga4 = 18,
  Loc20_menu = 19,
  Loc21_dirt1 = 20,
  Loc22_dirt2 = 21,
  Desert = 22,
}
