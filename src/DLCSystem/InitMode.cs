/*
 * Modes named for when initialisation runs: on enable, on start or other.
 */
namespace DLCSystem
{
  public enum InitMode
  {
    ON_Enable,
    On_Start,
    Other,
    Awake,
  }
}
