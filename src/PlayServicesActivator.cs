/*
 * On Start, signs in through the manager and, only on success, injects the achievements controller
 * and a new leaderboard controller that the services need.
 */
using GameServices;
using UnityEngine;

public class PlayServicesActivator : MonoBehaviour
{
    void Start()
    {
        GameServiceManager.Instance.Auth((result) =>
        {
            if (result)
            {
                GameServiceManager.Instance.SetAchievementsController(AchievementsController.Instance);
                GameServiceManager.Instance.SetLeaderboardController(new LeaderboardController());
            }
        });
    }
}
