/*
 * Pairs one game leaderboard with its Google Play and Game Center ids.
 */
using UnityEngine.SocialPlatforms;

namespace GameServices
{
    public class Leaderboard
    {
        public string GooglePlayServiceId;
        public string GameCenterId;
        public ILeaderboard NativeLeaderboard;
    }
}
