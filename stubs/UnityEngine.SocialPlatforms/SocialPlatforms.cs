// Stand-in for UnityEngine.SocialPlatforms (Unity's social API): the user, leaderboard and score
// interfaces, their scopes and ranges, and the platform that answers "not signed in".
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope
    {
        Global,
        FriendsOnly
    }

    public enum TimeScope
    {
        Today,
        Week,
        AllTime
    }

    public struct Range
    {
        /// <summary>
        /// The arguments are dropped and this Range has no fields, whereas Unity's Range keeps them
        /// in its public from and count fields.
        /// </summary>
        public Range(int fromValue, int valueCount) { }
    }

    /// <summary>
    /// This stub declares only two members, whereas Unity's ILocalUser also has Authenticate and
    /// the friends list, so no sign-in can be started through this interface.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
        void ReportScore(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        bool loading { get; }
        string id { get; set; }
        UserScope userScope { get; set; }
        Range range { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        uint maxRange { get; }
        IScore[] scores { get; }
        string title { get; }
        void LoadScores(Action<bool> callback);
        void SetUserFilter(string[] userIDs);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    // The platform in use before another is activated: nobody is signed in and nothing is reported.
    internal class LocalPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }

        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }

        public ILeaderboard CreateLeaderboard() { return new Impl.Leaderboard(); }

        public void ShowAchievementsUI() { }

        public void ShowLeaderboardUI() { }
    }

    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get { return false; } }

        public string userName { get { return ""; } }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class Leaderboard : ILeaderboard
    {
        public bool loading { get { return false; } }
        public string id { get; set; } = "";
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
