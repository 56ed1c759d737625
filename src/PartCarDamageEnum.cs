/// <summary>
/// Damageable car parts: engine, transmission and four wheels.
/// </summary>
public enum PartCarDamageEnum
{
  Engine = 0,
  Transmission = 1,
  WheelFrontLeft = 2,
  WheelFrontRight = 3,
  WheelBackLeft = 4,
  WheelBackRight = 5,
}
