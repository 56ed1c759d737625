/// <summary>
/// Device power tiers with implicit values Low 0, Middle 1 and High 2.
/// </summary>
public enum DevicePowerLevel
{
  Low,
  Middle,
  High,
}
