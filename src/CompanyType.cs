/// <summary>
/// Company kinds: Default at 0, then Daily and Extra.
/// </summary>
public enum CompanyType
{
  Default = 0,
  Daily = 1,
  Extra = 2,
}
