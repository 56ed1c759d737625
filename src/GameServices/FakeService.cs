/*
 * Implements the game-service interface without any network: authentication always succeeds and
 * leaderboards come from an in-memory table. Auth builds twenty scores in descending order with
 * ranks 1 to 20 and hands them to one shared FakeLeaderboard. ReportScore rebuilds that board's
 * score array with the local player appended and a computed rank. LoadLeaderboard and ReportScore
 * call back after two seconds, while achievement calls only log. ReportScore reads otherScores, so
 * Auth must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GameServices
{
    public class FakeScore : IScore
    {
        private string boardId;
        private long curValue;

        public string leaderboardID { get { return boardId; }
            set{ boardId = value; }
        }
        public long value
        {
            get { return curValue; }
            set { curValue = value;  }
        }
        /// <summary>
        /// Getter-only auto-property that is never assigned, so it returns default(DateTime).
        /// </summary>
        public System.DateTime date { get; }
        public string formattedValue { get { return string.Empty; } }
        public string userID { get { return currentUserId; } }
        public int rank { get { return currentRank; } }

        public string currentUserId;
        public int currentRank;

        /// <summary>
        /// Calls back with true at once and keeps nothing.
        /// </summary>
        public void ReportScore(System.Action<bool> callback)
        {
            callback.Invoke(true);
        }
    }

    public class FakeLeaderboard : ILeaderboard
    {
        private string boardId;
        private UserScope currentUserScope;
        private Range currentRange;
        private TimeScope currentTimeScope;

        public uint currentMaxRange;
        public FakeScore[] currentScores;

        public bool loading { get { return false; } }
        public string id { get { return boardId; } set{ boardId = value; } }
        public UserScope userScope { get { return currentUserScope; } set { currentUserScope = value; } }
        public Range range { get { return currentRange; } set { currentRange = value; } }
        public TimeScope timeScope { get { return currentTimeScope; } set { currentTimeScope = value; } }
        public IScore localUserScore { get { return userScore; } }
        public uint maxRange { get { return currentMaxRange; } }
        /// <summary>
        /// Null until FakeService.Auth assigns the generated array.
        /// </summary>
        public IScore[] scores { get { return currentScores; } }

        public string title { get { return "title"; } }

        public FakeScore userScore = new FakeScore();

        /// <summary>
        /// Calls back with true at once; the scores are set directly by FakeService, not loaded
        /// here.
        /// </summary>
        public void LoadScores(System.Action<bool> callback)
        {
            callback.Invoke(true);
        }

        public void SetUserFilter(string[] userIDs)
        {
        }
    }

    public class FakeService : IGameService
    {
        public bool IsAuthenticated {
            get { return true;  }
        } 

        private const int UserCount = 20;

        private FakeLeaderboard fakeLeaderboard = new FakeLeaderboard();
        private FakeScore[] otherScores = new FakeScore[UserCount];

        public void Auth(System.Action<bool> onComplete)
        {
            UnityEngine.Debug.Log("Fake auth service!");
            int maxScore = UserCount;
            // Reported maximum range is fixed at 999, independent of the twenty generated entries.
            fakeLeaderboard.currentMaxRange = 999;

            var addString = " bla bla bla bla bla";
            for(int i = 0; i < UserCount; i++)
            {
                otherScores[i] = new FakeScore();
                // Values fall from 20 while ranks rise from 1: i = 0 gives value 20 and rank 1, i
                // = 19 gives value 1 and rank 20.
                otherScores[i].value = maxScore - i;
                otherScores[i].currentRank = i + 1;
                // The id starts with the index and, on about half the entries at random, ends with
                // an extra suffix.
                otherScores[i].currentUserId = i + "st user. " + (UnityEngine.Random.value > 0.5f ? addString : string.Empty);
            };

            fakeLeaderboard.currentScores = otherScores;

            fakeLeaderboard.userScore.currentUserId = "ME";
            fakeLeaderboard.userScore.value = 0;
            // Rank -1 marks the local player as unranked until a score is reported.
            fakeLeaderboard.userScore.currentRank = -1;
            onComplete.Invoke(true);
        }

        public IEnumerator ReportAchievementProgress(string achievementId, float percent)
        {
            IAchievement foundAchievement = null;
            // Logs only when the manager's achievements controller resolves the id; otherwise
            // nothing happens.
            if (GameServiceManager.Instance.AchievementsController.TryGetAchievement(achievementId, out foundAchievement))
            {
                UnityEngine.Debug.Log("Report achievement progress to fake google service with id=" + foundAchievement.GooglePlayServiceId + "; progress=" + percent);
            }
            yield return null;
        }

        public IEnumerator ActivateAchievement(string achievementId)
        {
            UnityEngine.Debug.Log("Fake activate achievement with id=" + achievementId);
            yield return null;
        }

        public IEnumerator LoadLeaderboard(string leaderboardGameId, int maxRange, bool onlyFriends, TimeScope timeScope, System.Action<ILeaderboard, IScore> onComplete)
        {
            // Returns the shared board after two seconds, ignoring the requested id, range,
            // friends filter and time scope.
            yield return new UnityEngine.WaitForSeconds(2.0f);
            onComplete.Invoke(fakeLeaderboard, fakeLeaderboard.localUserScore);
        }

        public IEnumerator ReportScore(string leaderboardGameId, int scores, System.Action<bool> onComplete)
        {
            // Rebuilt on each call with one extra slot: the twenty generated entries at indexes 0
            // to 19 and the player at 20.
            fakeLeaderboard.currentScores = new FakeScore[UserCount + 1];
            int myRank = -1; 
            for(int i = 0; i < otherScores.Length; i++)
            {
                fakeLeaderboard.currentScores[i] = otherScores[i];
                // The player's rank is the best rank among entries with a strictly lower value;
                // e.g. scores = 15 beats values 14 down to 1 at ranks 7 to 20, so myRank = 7,
                // while scores <= 1 beats none and leaves -1.
                if(otherScores[i].value < scores)
                {
                    if(myRank == -1 || otherScores[i].rank < myRank)
                    {
                        myRank = otherScores[i].rank;
                    }
                }
            }

            fakeLeaderboard.userScore.currentUserId = "ME";
            fakeLeaderboard.userScore.value = scores;
            fakeLeaderboard.userScore.currentRank = myRank;
            // Appended last whatever its rank, so the array is not in rank order.
            fakeLeaderboard.currentScores[UserCount] = fakeLeaderboard.userScore;

            yield return new UnityEngine.WaitForSeconds(2.0f);
            onComplete.Invoke(true);
        }
    }
}
