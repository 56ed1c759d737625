/*
 * Drives the in-game booster buttons from PlayerData.BoosterConfig and creates Booster instances
 * when they are used. Start takes the booster UIs from the game screen and shows or closes each
 * one from its count, its auto-use setting and its Use flag. UseBooster and AddBooster change
 * counts and then refresh only that type's button. Each type's Booster is instantiated once from
 * its definition and cached for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BoosterController : MonoBehaviour
{
    [SerializeField]
    private List<BoosterUI> BoostersUiList;

    [SerializeField]
    private List<BoosterUse> BoosterUseList;

    /// <summary>
    /// Both lists are replaced here, so any contents assigned in the Inspector are discarded. This
    /// needs GuiController to already hold a ScreenGame.
    /// </summary>
    void Start()
    {
        BoosterUseList = new List<BoosterUse>();
        BoostersUiList = new List<BoosterUI>();

        BoostersUiList = GameManager.Instance.GuiController.FindScreenWithCast<ScreenGame>().AllBoostersUIs.ToList();
        UpdateBoostersCount();
    }

    /// <summary>
    /// A button is shown only when the player owns a positive count and either the booster is
    /// manual, or it is auto-use and flagged Use; an auto-use booster is also activated at once.
    /// Every other case closes the button, including a missing definition, which is logged.
    /// </summary>
    private void UpdateBoostersCount()
    {
        foreach (BoosterUI boosterUi in BoostersUiList)
        {
            var boosterPlayer = PlayerData.BoosterConfig.BoosterPlayerList.FirstOrDefault(booster => booster.TypeBooster == boosterUi.TypeBooster);
            bool isShow = false;

            if (boosterPlayer != null && boosterPlayer.CountBoosters > 0)
            {
                var boosterInfo = PlayerData.BoosterConfig.BoosterInformationsList.FirstOrDefault(booster => booster.TypeBooster == boosterUi.TypeBooster);

                if (boosterInfo != null)
                {
					if (boosterInfo.AutoUse && boosterPlayer.Use)
					{
						boosterUi.Show ();
                        boosterUi.UseBooster();
						isShow = true;
					}
					else
					{
						if (!boosterInfo.AutoUse)
						{
							boosterUi.Show ();
							isShow = true;
						}
					}
                }
                else
                {
                    Debug.LogErrorFormat("BoosterController.UpdateBoostersCount can't find booster info with type = {0}", boosterUi.TypeBooster);
                }
            }

            if (!isShow)
            {
                boosterUi.Close();
            }
        }
    }

    /// <summary>
    /// The condition reads as (!AutoUse &amp;&amp; count &gt; 0) || Use, so a booster flagged Use
    /// stays visible even at zero count. If the type has no UI, no player entry or no definition,
    /// nothing changes.
    /// </summary>
    private void UpdateBoostersCount(TypeBoosterEnum typeBooster)
    {
        var indexBoosterUi = BoostersUiList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBoosterUi != -1)
        {
            var boosterPlayer = PlayerData.BoosterConfig.BoosterPlayerList.FirstOrDefault(booster => booster.TypeBooster == typeBooster);
            var boosterInfo = PlayerData.BoosterConfig.BoosterInformationsList.FirstOrDefault(booster => booster.TypeBooster == typeBooster);

            if (boosterPlayer != null && boosterInfo != null)
            {
                if (!boosterInfo.AutoUse && boosterPlayer.CountBoosters > 0 || boosterPlayer.Use)
                {
                    BoostersUiList[indexBoosterUi].Show();
                }
                else
                {
                    BoostersUiList[indexBoosterUi].Close();
                }
            }
        }
    }

    /// <summary>
    /// Deducts one charge for every type except ExtraTime, which BoosterExtraTime deducts itself
    /// once the task timer ends. Returns the cached instance if one exists. Otherwise it
    /// instantiates the definition's Booster template and caches it, so repeated calls return the
    /// same object.
    /// </summary>
    public Booster UseBooster(TypeBoosterEnum typeBooster)
    {
        if (typeBooster != TypeBoosterEnum.ExtraTime)
        {
            PlayerData.BoosterConfig.DeleteBooster(typeBooster);
        }

        UpdateBoostersCount(typeBooster);

        var needUse = BoosterUseList.FirstOrDefault(booster => booster.TypeBooster == typeBooster);
        if (needUse != null)
        {
            Debug.Log("USE USED");
            return needUse.Booster;
        }
        else
        {
            Debug.Log("USE NEW");
            var booster = Instantiate(PlayerData.BoosterConfig.BoosterInformationsList.Find(info => info.TypeBooster == typeBooster).BoosterConfig);
            BoosterUseList.Add(new BoosterUse(typeBooster, booster));
            return booster;
        }
    }

    /// <summary>
    /// Adds one charge, saves player data, and then refreshes that type's button.
    /// </summary>
    public void AddBooster(TypeBoosterEnum typeBooster)
    {
        PlayerData.BoosterConfig.AddBooster(typeBooster);

        PlayerData.Instance.Save();
        UpdateBoostersCount(typeBooster);
    }

    /// <summary>
    /// Returns false until UseBooster has created an instance for the type; after that it reflects
    /// that instance's IsUseBooster.
    /// </summary>
    public bool BoosterIsUsed(TypeBoosterEnum typeBooster)
    {
        var indexBoosterUsed = BoosterUseList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBoosterUsed != -1)
        {
            return BoosterUseList[indexBoosterUsed].Booster.IsUseBooster;
        }

        return false;
    }

    /// <summary>
    /// Returns the first booster UI whose class is T or derives from T, or null.
    /// </summary>
    public T GetBoosterUIWithCast<T>() where T : BoosterUI
    {
        var screen = BoostersUiList.Find(boosterUi => boosterUi is T);

        if (screen != null)
        {
            return screen as T;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Cache entry that pairs a booster type with its instantiated Booster.
    /// </summary>
    [Serializable]
    private class BoosterUse
    {
        public TypeBoosterEnum TypeBooster;
        public Booster Booster;

        public BoosterUse(TypeBoosterEnum typeBooster, Booster booster)
        {
            TypeBooster = typeBooster;
            Booster = booster;
        }
    }
}
