/// <summary>
/// Extra companies numbered 1 to 6 by name, with None at 0.
/// </summary>
public enum ExtraCompanyType
{
  None = 0,
  Company1_ = 1,
  Company2_ = 2,
  Company3_ = 3,
  Company4_ = 4,
  Company5_ = 5,
  Company6_MudBath = 6,
}
