/*
 * Cargo kinds, from none at 0 through dangerBox at 5.
 */
namespace Assets.Scripts.Controllers
{
  public enum TypeCargoEnum
  {
    none = 0,
    box = 1,
    sack = 2,
    barrel = 3,
    gasTank = 4,
    dangerBox = 5,
  }
}
