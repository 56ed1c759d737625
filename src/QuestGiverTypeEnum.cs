/// <summary>
/// Six quest givers with implicit values, giver1 at 0 to giver6 at 5.
/// </summary>
public enum QuestGiverTypeEnum
{
  giver1,
  giver2,
  giver3,
  giver4,
  giver5,
  giver6,
}
