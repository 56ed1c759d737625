/// <summary>
/// Causes listed for ending a run, from Drowning at 0 to LoseCargo at 5.
/// </summary>
public enum CauseOfDeathEnum
{
  Drowning = 0,
  Timer = 1,
  BrokenCar = 2,
  BrokenEvacuateCar = 3,
  TemperatureOutOfLimit = 4,
  LoseCargo = 5,
}
