/*
 * Implements the game-service interface on the Google Play Games plugin, through Unity's Social
 * API. Auth configures and activates the platform. On the first run on a device, it signs out
 * after the first successful sign-in and authenticates again before writing a PlayerPrefs flag.
 * Achievement calls map the game id to a Google Play id through the manager's achievements
 * controller and are serialised per id with achievementsProcessing. Leaderboard calls resolve
 * their ids the same way through the leaderboard controller.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameServices
{
    public class GooglePlayService : IGameService
    {
        /// <summary>
        /// After Activate, Social.localUser is the Play Games user.
        /// </summary>
        public bool IsAuthenticated { get { return Social.localUser.authenticated; } }

        /// <summary>
        /// Ids with a report in flight; another report for the same id waits until the callback
        /// removes it.
        /// </summary>
        private List<string> achievementsProcessing = new List<string>(); 

        public void Auth(System.Action<bool> onComplete)
        {
            var config = new PlayGamesClientConfiguration.Builder()
                .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            Debug.Log("Try to auth google play services!");
            // Read before authenticating; the key is written only after the retry finishes, so the
            // sign-out retry runs once per device until prefs are cleared.
            bool isFirstAuth = !PlayerPrefs.HasKey("IsFirstAuth");
            PlayGamesPlatform.Instance.Authenticate((result) =>
            {
                if(result)
                {
                    if (isFirstAuth)
                    {
                        Debug.Log("Sign out GPG. Try again...");
                        PlayGamesPlatform.Instance.SignOut();

                        PlayGamesPlatform.Instance.Authenticate((success) => 
                        {
                            if (success)
                            {
                                Debug.Log("Google play services is actvated! Username: " + Social.localUser.userName);
                            }
                            // Written whether or not the retry succeeded, so a failed retry is not
                            // repeated on the next launch.
                            PlayerPrefs.SetInt("IsFirstAuth", 1);
                            onComplete.Invoke(success);
                        });
                    }
                    else
                    {
                        Debug.Log("Google play services is actvated! Username: " + Social.localUser.userName);
                        onComplete.Invoke(true);
                    }
                }
                else
                {
                    Debug.Log("Google play services didn't actvate!");
                    // A failed first attempt writes no flag, so the next launch takes the
                    // first-auth path again.
                    onComplete.Invoke(false);
                }
            });
        }
        public IEnumerator ReportAchievementProgress(string achievementId, float percent)
        {
            IAchievement foundAchievement = null;
            if (GameServiceManager.Instance.AchievementsController.TryGetAchievement(achievementId, out foundAchievement))
            {
                // WaitUntil polls each frame until no report for this id is pending.
                yield return new WaitUntil(() =>
                {
                    return !achievementsProcessing.Contains(achievementId);
                });
                // Added before the report is sent, so other coroutines for the same id wait behind
                // it.
                achievementsProcessing.Add(achievementId);
                Social.ReportProgress(foundAchievement.GooglePlayServiceId, percent, (bool b) =>
                {
                    Debug.Log("Report achievement progress to google service with id=" + foundAchievement.GooglePlayServiceId + " to progress=" + percent + " is " + (b ? "success" : "failed"));
                    // Removal happens only in this callback, so later reports for the id stay
                    // waiting until it fires.
                    achievementsProcessing.Remove(achievementId);
                });
            }
        }

        public IEnumerator ActivateAchievement(string achievementId)
        {
            IAchievement foundAchievement = null;
            if (GameServiceManager.Instance.AchievementsController.TryGetAchievement(achievementId, out foundAchievement))
            {
                yield return new WaitUntil(() =>
                {
                    return !achievementsProcessing.Contains(achievementId);
                });
                achievementsProcessing.Add(achievementId);
                // Uses a progress of 0.0, which the Play Games plugin treats as revealing the
                // achievement.
                Social.ReportProgress(foundAchievement.GooglePlayServiceId, 0.0f, (bool b) =>
                {
                    Debug.Log("Activate achievement in google service with id=" + foundAchievement.GooglePlayServiceId + " is " + (b ? "success" : "failed"));
                    achievementsProcessing.Remove(achievementId);
                });
            }
        }

        public IEnumerator LoadLeaderboard(string leaderboardGameId, int maxRange, bool onlyFriends, TimeScope timeScope, System.Action<ILeaderboard, IScore> onComplete)
        {
            Leaderboard foundLeaderboard = null;

            if (GameServiceManager.Instance.LeaderboardController.TryGetLeaderboard(leaderboardGameId, out foundLeaderboard))
            {
                Debug.Log("Try to get leaderboard scores in google service with id=" + foundLeaderboard.GooglePlayServiceId);
                LeaderboardTimeSpan gpsTimeScope;
                // Maps Unity's TimeScope to the plugin's time span, with any other value falling
                // back to all-time.
                switch(timeScope)
                {
                    case TimeScope.AllTime:
                        gpsTimeScope = LeaderboardTimeSpan.AllTime;
                        break;
                    case TimeScope.Week:
                        gpsTimeScope = LeaderboardTimeSpan.Weekly;
                        break;
                    case TimeScope.Today:
                        gpsTimeScope = LeaderboardTimeSpan.Daily;
                        break;
                    default:
                        gpsTimeScope = LeaderboardTimeSpan.AllTime;
                        break;
                }

                ILeaderboard curBoard = Social.CreateLeaderboard();

                // Row range is capped at 100; e.g. maxRange 250 gives Range(1, 100).
                curBoard.range = new Range(1, Mathf.Min(maxRange, 100));
                curBoard.id = foundLeaderboard.GooglePlayServiceId;
                curBoard.userScope = onlyFriends ? UserScope.FriendsOnly : UserScope.Global;
                curBoard.timeScope = timeScope;

                // The cast relies on Auth having activated PlayGamesPlatform as Social.Active.
                PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;

                // On failure both the board and the local score passed on are null.
                System.Action<bool> onLoadComplete = (isSuccess) =>
                {
                    onComplete.Invoke(isSuccess ? curBoard : null, isSuccess ? curBoard.localUserScore : null);
                };


                // HandleLoadingScores fills curBoard from the loaded data and then runs
                // onLoadComplete; the cast relies on CreateLeaderboard having come from the active
                // Play Games platform.
                platform.LoadScores(foundLeaderboard.GooglePlayServiceId, LeaderboardStart.TopScores,
                    maxRange, onlyFriends ? LeaderboardCollection.Social : LeaderboardCollection.Public, gpsTimeScope, (LeaderboardScoreData result) => platform.HandleLoadingScores((PlayGamesLeaderboard)curBoard, result, onLoadComplete));
            }
            else
            {
                onComplete.Invoke(null, null);
            }

            // The coroutine ends on the next frame; onComplete arrives later from the plugin
            // callback.
            yield return null;
        }

        public IEnumerator ReportScore(string leaderboardGameId, int scores, System.Action<bool> onComplete)
        {
            Leaderboard foundLeaderboard = null;

            if (GameServiceManager.Instance.LeaderboardController.TryGetLeaderboard(leaderboardGameId, out foundLeaderboard))
            {
                Debug.Log("Try to report scores (" + scores + ") in google service with id=" + foundLeaderboard.GooglePlayServiceId);
                // The caller's callback receives the plugin's success flag directly.
                Social.ReportScore(scores, foundLeaderboard.GooglePlayServiceId, onComplete);
            }
            else
            {
                // An unknown leaderboard name fails at once.
                onComplete.Invoke(false);
            }

            yield return null;
        }
    }
}
