// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): the social platform
// that the game activates; sign-in always answers "not signed in" and nothing is reported.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly PlayGamesUserProfile user = new PlayGamesUserProfile();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void Authenticate(Action<bool> callback)
        {
            user.Authenticate(callback);
        }

        public void SignOut() { }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }

        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }

        public ILeaderboard CreateLeaderboard() { return new PlayGamesLeaderboard(""); }

        public void ShowAchievementsUI() { }

        public void ShowLeaderboardUI() { }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            callback?.Invoke(new LeaderboardScoreData(leaderboardId));
        }

        public void HandleLoadingScores(PlayGamesLeaderboard board, LeaderboardScoreData scoreData, Action<bool> callback)
        {
            callback?.Invoke(scoreData.Valid);
        }
    }

    public class PlayGamesUserProfile : ILocalUser
    {
        public bool authenticated { get { return false; } }

        public string userName { get { return ""; } }

        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
    }

    public class PlayGamesLeaderboard : ILeaderboard
    {
        public PlayGamesLeaderboard(string id)
        {
            this.id = id;
        }

        public bool loading { get { return false; } }
        public string id { get; set; }
        public UserScope userScope { get; set; }
        public UnityEngine.SocialPlatforms.Range range { get; set; }
        public TimeScope timeScope { get; set; }
        public IScore localUserScore { get { return null; } }
        public uint maxRange { get { return 0; } }
        public IScore[] scores { get { return new IScore[0]; } }
        public string title { get { return ""; } }

        public void LoadScores(Action<bool> callback) { callback?.Invoke(false); }

        public void SetUserFilter(string[] userIDs) { }
    }
}
