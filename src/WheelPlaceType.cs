/// <summary>
/// Wheel positions FL, FR, RL and RR at 1 to 4, with None at 0.
/// </summary>
public enum WheelPlaceType
{
  None = 0,
  FL = 1,
  FR = 2,
  RL = 3,
  RR = 4,
}
