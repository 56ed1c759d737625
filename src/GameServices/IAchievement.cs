/*
 * An achievement carrying separate ids for Google Play services and Game Center.
 */
namespace GameServices
{
  public interface IAchievement
  {
    string GooglePlayServiceId { get; }

    string GameCenterId { get; }
  }
}
