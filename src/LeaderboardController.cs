/*
 * Resolves game leaderboard names to platform ids from a fixed table built in the constructor,
 * holding one entry under LeaderboardNames.Main.
 */
using GameServices;
using System.Collections.Generic;
using UnityEngine;

public static class LeaderboardNames
{
    public static string Main = "main";
}

public class LeaderboardController : ILeaderboardController
{
    private Dictionary<string, Leaderboard> leaderboards;

    public LeaderboardController()
    {
        // Keys use the default case-sensitive string comparison.
        leaderboards = new Dictionary<string, Leaderboard>() {
            { LeaderboardNames.Main , new Leaderboard(){ GooglePlayServiceId = GPGSIds.leaderboard_global_leaderboard,
                                                            GameCenterId = "lb1"} }
        };
    }

    public bool TryGetLeaderboard(string leaderboardGameId, out Leaderboard foundLeaderboard)
    {
        // Unknown names return false with a null leaderboard, and GooglePlayService then reports
        // failure.
        return leaderboards.TryGetValue(leaderboardGameId, out foundLeaderboard);
    }
}
