/*
 * Looks up an achievement by id, returning success and the match through an out parameter.
 */
namespace GameServices
{
  public interface IAchievementsController
  {
    bool TryGetAchievement(string achievementId, out IAchievement foundAchievement);
  }
}
