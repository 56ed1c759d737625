/// <summary>
/// Four sides at 0 to 3, then corners, with BackRight at 6 before BackLeft at 7.
/// </summary>
public enum SideEnum
{
  Front = 0,
  Back = 1,
  Left = 2,
  Right = 3,
  FrontLeft = 4,
  FrontRight = 5,
  BackRight = 6,
  BackLeft = 7,
}
