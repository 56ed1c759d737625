/// <summary>
/// Exposes a booster's current stat state as a read-only bool.
/// </summary>
public interface IBoosterStatStateControl
{
  bool CurStatState { get; }
}
