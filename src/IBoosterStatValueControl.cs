/// <summary>
/// Exposes a booster's current stat value as a read-only float.
/// </summary>
public interface IBoosterStatValueControl
{
  float CurStatValue { get; }
}
