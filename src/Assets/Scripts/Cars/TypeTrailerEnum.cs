/*
 * Trailer kinds, None at 0 and Trailer1 to Trailer3 at 1 to 3.
 */
namespace Assets.Scripts.Cars
{
  public enum TypeTrailerEnum
  {
    None = 0,
    Trailer1 = 1,
    Trailer2 = 2,
    Trailer3 = 3,
  }
}
