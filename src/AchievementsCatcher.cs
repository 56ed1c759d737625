/*
 * Collects achievements reported by the controller's OnAddNewAchivements event and, while any are
 * pending, counts as caught so it can show the in-game achievements screen. Subscription starts in
 * Start and is removed in OnDestroy, with a check because the controller may already be gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsCatcher : Catcher
{
	private List<AchievementNames> newAchievements = new List<AchievementNames>();

	public override bool IsCatched {
		get { return newAchievements.Count > 0; }
	}

	private void Start()
	{
		Subscribe();
	}

	private void Subscribe()
	{
		Singleton<AchievementsController>.Instance.OnAddNewAchivements += AddAchivementsToList;
	}

	private void OnDestroy()
	{
		Unsubscribe();
	}

	private void Unsubscribe()
	{
		if (Singleton<AchievementsController>.Instance) {
			Singleton<AchievementsController>.Instance.OnAddNewAchivements -= AddAchivementsToList;
		}
	}

	private void AddAchivementsToList(List<AchievementNames> newAchievements)
	{
		this.newAchievements.AddRange(newAchievements);
	}

	private List<AchievementNames> GetAllNewAcheevements()
	{
		return newAchievements;
	}


	public override void ShowScreen(Action afterShown)
	{
		base.ShowScreen(afterShown);
		GameManager.Instance.GuiController.FindScreenWithCast<ScreenAchievementsInGame>().SetNextButtonAction(afterShown);
		GameManager.Instance.GuiController.showScreen<ScreenAchievementsInGame>(false);
		// Clearing after showing resets IsCatched to false until new achievements arrive.
		newAchievements.Clear();
	}
}
