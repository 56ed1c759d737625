/*
 * Daily reward kinds: money, a box, or one of three card kinds.
 */
namespace VALRABEX.Plugins.DailyReward
{
  public enum TypeDailyRewardEnum
  {
    Money,
    Box,
    CardCummonCar,
    CardUpgrade,
    CardUncommon,
  }
}
