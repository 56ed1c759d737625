/// <summary>
/// Receives a DevicePowerLevel both when quality is set up and when a scene loads.
/// </summary>
public interface IQualityChange
{
  void SetupQualityLevel(DevicePowerLevel powerLevel);

  void OnLoadScene(DevicePowerLevel currentPowerLevel);
}
