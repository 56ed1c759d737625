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
            // The configuration is ignored here, while the plugin's InitializeInstance builds its
            // client from it.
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

        /// <summary>
        /// All query arguments are ignored and the callback gets score data whose Valid is false,
        /// with no scores loaded from the service.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            callback?.Invoke(new LeaderboardScoreData());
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

    public class PlayGamesLeaderboard : UnityEngine.SocialPlatforms.Impl.Leaderboard
    {
        public PlayGamesLeaderboard(string id)
        {
            this.id = id;
        }
    }
}
