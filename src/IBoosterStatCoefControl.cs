/// <summary>
/// Exposes a booster's current stat coefficient as a read-only float.
/// </summary>
public interface IBoosterStatCoefControl
{
  float CurStatCoef { get; }
}
