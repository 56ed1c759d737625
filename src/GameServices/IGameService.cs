/*
 * Game service contract. Auth reports success to a callback. The achievement, leaderboard and
 * score calls return IEnumerator, so a caller can run them as Unity coroutines, and results arrive
 * through their callbacks.
 */
using System;
using System.Collections;
using UnityEngine.SocialPlatforms;

namespace GameServices
{
  public interface IGameService
  {
    void Auth(Action<bool> onComplete);

    bool IsAuthenticated { get; }

    IEnumerator ReportAchievementProgress(string achievementId, float percent);

    IEnumerator ActivateAchievement(string achievementId);

    IEnumerator LoadLeaderboard(
      string leaderboardGameId,
      int maxRange,
      bool onlyFriends,
      TimeScope timeScope,
      Action<ILeaderboard, IScore> onComplete);

    IEnumerator ReportScore(string leaderboardGameId, int scores, Action<bool> onComplete);
  }
}
