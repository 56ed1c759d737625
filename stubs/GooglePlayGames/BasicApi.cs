// Stand-in for the GooglePlayGames.BasicApi types that the game uses and src/ does not hold
// (Google Play Games plugin): client configuration, leaderboard queries, status codes, player stats.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum LeaderboardStart
    {
        TopScores = 1
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    // Scores loaded for a leaderboard; never valid here, since nobody is signed in.
    public class LeaderboardScoreData
    {
        public bool Valid { get { return false; } }
    }

    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }
}
