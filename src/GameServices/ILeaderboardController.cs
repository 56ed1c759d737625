/*
 * Looks up a Leaderboard by game id through a try-get with an out parameter.
 */
namespace GameServices
{
  public interface ILeaderboardController
  {
    bool TryGetLeaderboard(string leaderboardGameId, out Leaderboard foundLeaderboard);
  }
}
