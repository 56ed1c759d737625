/// <summary>
/// Two dirt wheel physics modes, Default at 0 and Separate at 1.
/// </summary>
public enum DirtWheelPhysicsType
{
  Default = 0,
  Separate = 1,
}
