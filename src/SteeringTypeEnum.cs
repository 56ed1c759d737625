/// <summary>
/// Steering input modes: arrows, accelerometer or steering wheel.
/// </summary>
public enum SteeringTypeEnum
{
  Arrows = 0,
  Accelerometer = 1,
  SteeringWheel = 2,
}
