/*
 * Shows achievement and new-level popups one at a time. Each request starts a coroutine that waits
 * until the isNowUsed flag is free, takes it, shows its panel for a fixed realtime span, hides the
 * panel, and releases the flag. Realtime waits make the timing independent of Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SmallPopupsController : Singleton<SmallPopupsController> {
    private bool isNowUsed;

    [SerializeField]
    private AchievementButton achievementInforamtion;
    [SerializeField]
    private NewLevelInformation newLevelInformation;

    public void ShowAchievement(List<AchievementNames> achEarned) {
        StartCoroutine(cr_ShowAchiv(achEarned));
    }
    public void ShowNewLevel(int level, string rank, int diamondsReward, int oilBeforeAdd) {
        StartCoroutine(cr_ShowNewLevel(level, rank, diamondsReward, oilBeforeAdd));
    }

    IEnumerator cr_ShowAchiv(List<AchievementNames> achEarned) {
        yield return new WaitWhile(() => isNowUsed);
        isNowUsed = true;
        
        // With several achievements, each is shown for 3 seconds, from the last list entry to the
        // first. For example, [A,B,C] shows C, then B, then A over 9 seconds.
        if (achEarned.Count > 1) {
            int countAchiv = achEarned.Count;
            while (countAchiv > 0) {
                DisplayAchive(achEarned[countAchiv - 1]);
                yield return new WaitForSecondsRealtime(3);
                achievementInforamtion.gameObject.SetActive(false);
                countAchiv--;
            }
        }
        else {
            DisplayAchive(achEarned[0]);
            achievementInforamtion.gameObject.SetActive(true);

            yield return new WaitForSecondsRealtime(3);

            achievementInforamtion.gameObject.SetActive(false);
        }

        isNowUsed = false;
    }
    private void DisplayAchive(AchievementNames achEarned) {
        // First throws if the id is missing from the achievements table, so every earned id must
        // exist there.
        AchievementData data = AchievementsController.Instance.GetAchievementsTable().First(achiv => achiv.Info.Id == achEarned);
        achievementInforamtion.ShowInformation(data.Info.Id, data.Info.iconSprite, GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(data.Info.TitleKey), GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(data.Info.DescriptionKey));
        achievementInforamtion.gameObject.SetActive(true);
    }

    IEnumerator cr_ShowNewLevel(int level, string rank, int diamondsReward, int oilBeforeAdd) {
        yield return new WaitWhile(() => isNowUsed);
        isNowUsed = true;

        DisplayNewLevel(level, rank, diamondsReward, oilBeforeAdd);

        newLevelInformation.gameObject.SetActive(true);

        // The level popup stays up for 4.5 seconds.
        yield return new WaitForSecondsRealtime(4 + 0.5f);

        newLevelInformation.gameObject.SetActive(false);

        isNowUsed = false;
    }
    void DisplayNewLevel(int level, string rank, int diamondsReward, int oilBeforeAdd) {
        newLevelInformation.ShowInformation(level, rank, diamondsReward, oilBeforeAdd);
    }
}
