/// <summary>
/// A booster that is used through one parameterless call.
/// </summary>
public interface IBooster
{
  void UseBooster();
}
