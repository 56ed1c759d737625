/// <summary>
/// Graphics setting levels Low, Optimal and High at 0 to 2.
/// </summary>
public enum SettingsGraphicsEnum
{
  Low = 0,
  Optimal = 1,
  High = 2,
}
