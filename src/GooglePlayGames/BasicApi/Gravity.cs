/*
 * Popup gravity values, taken by IClientImpl.SetGravityForPopups.
 */
namespace GooglePlayGames.BasicApi
{
  public enum Gravity
  {
    TOP = 48, // 0x00000030
    BOTTOM = 80, // 0x00000050
    LEFT = 3,
    RIGHT = 5,
    CENTER_HORIZONTAL = 1,
  }
}
