/*
 * Persistent single entry point for game-service calls. Auth creates a GooglePlayService and
 * stores it as the active service. Later report and load calls are forwarded to it as coroutines
 * on this component, but only while it reports being authenticated. When it is not, leaderboard
 * and score requests call back at once with null or false, while achievement reports are dropped
 * silently. The achievements and leaderboard controllers are injected through setters and read by
 * the services to resolve ids, so they must be set before any report that looks them up.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameServices
{
    public class GameServiceManager : Singleton<GameServiceManager>
    {
        public IAchievementsController AchievementsController { get { return achievementsController; } }
        public ILeaderboardController LeaderboardController { get { return leaderboardController; } }
        /// <summary>
        /// False until Auth has created a service, then mirrors that service's own flag.
        /// </summary>
        public bool IsAutheticated { get { return ActiveService != null && ActiveService.IsAuthenticated; } }

        private IGameService ActiveService;
        private IAchievementsController achievementsController;
        private ILeaderboardController leaderboardController;

        void Start()
        {
            // Keeps this object across scene loads, so the active service and its running
            // coroutines survive scene changes.
            DontDestroyOnLoad(this.gameObject);
            Debug.Log("GameServiceManager started!");
        }

        public void Auth(System.Action<bool> onComplete)
        {
            // Each call creates a fresh GooglePlayService, discarding the previous one along with
            // its list of in-flight achievement reports.
            ActiveService = new GooglePlayService();
            ActiveService.Auth(onComplete);
        }

        public void SetAchievementsController(IAchievementsController achController)
        {
            achievementsController = achController;
        }

        public void SetLeaderboardController(ILeaderboardController leaderboardController)
        {
            this.leaderboardController = leaderboardController;
        }

        public void ReportProgress(string achievementId, float percentProgress)
        {
            if(ActiveService != null && ActiveService.IsAuthenticated)
            {
                // The coroutine runs on this component, so it stops if this object is destroyed.
                StartCoroutine(ActiveService.ReportAchievementProgress(achievementId, percentProgress));
            }
        }

        public void ActivateAchievement(string achievementId)
        {
            if(ActiveService != null && ActiveService.IsAuthenticated)
            {
                StartCoroutine(ActiveService.ActivateAchievement(achievementId));
            }
        }

        public void LoadLeaderboard(string leaderboardGameId, int maxRange, bool onlyFriends, TimeScope timeScope, System.Action<ILeaderboard, IScore> onComplete)
        {
            if(ActiveService != null && ActiveService.IsAuthenticated)
            {
                StartCoroutine(ActiveService.LoadLeaderboard(leaderboardGameId, maxRange, onlyFriends, timeScope, onComplete));
            }
            else
            {
                Debug.Log("Game service didn't authenticate!");
                // Callers must handle a null board and a null score.
                onComplete.Invoke(null, null);
            }
        }

        public void ReportScore(string leaderboardGameId, int scores, System.Action<bool> onComplete)
        {
            if(ActiveService != null && ActiveService.IsAuthenticated)
            {
                StartCoroutine(ActiveService.ReportScore(leaderboardGameId, scores, onComplete));
            }
            else
            {
                Debug.Log("Game service didn't authenticate!");
                onComplete.Invoke(false);
            }
        }

        public static void ShowAchievements()
        {
            Debug.Log("in show achievements");
            // Checks Social.localUser rather than the active service; when signed out, runs Auth
            // first and opens the UI only if that succeeds.
            if (!Social.localUser.authenticated)
            {
                Debug.Log("User didn't authenticate! Try auth..");
                Instance.Auth((result) => 
                {
                    if (!result)
                    {
                        Debug.Log("User didn't authenticate! Cancel.");
                        return;
                    }

                    Debug.Log("ShowAchievementsUI start!");
                    Social.ShowAchievementsUI();
                });
            }
            else
            {
                Debug.Log("ShowAchievementsUI start!");
                Social.ShowAchievementsUI();
            }

        }

        /// <summary>
        /// Same sign-in-then-open flow as ShowAchievements, for the leaderboard UI.
        /// </summary>
        public static void ShowLeaderboard()
        {
            if (!Social.localUser.authenticated)
            {
                Debug.Log("User didn't authenticate! Try auth..");
                Instance.Auth((result) => 
                {
                    if (!result)
                    {
                        Debug.Log("User didn't authenticate! Cancel.");
                        return;
                    }

                    Debug.Log("ShowLeaderboardUI start!");
                    Social.ShowLeaderboardUI();
                });
            }
            else
            {
                Debug.Log("ShowLeaderboardUI start!");
                Social.ShowLeaderboardUI();
            }
        }
    }
}
