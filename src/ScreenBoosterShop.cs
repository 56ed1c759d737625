/*
 * Booster shop screen. Each time it is enabled, it clears boosters selected for use and rebuilds
 * one BoosterInApp tile per configured product; the extra time pack is hidden when the mission has
 * no timer. The start button spends one oil and, if that succeeds, opens the map screen half a
 * second later. The back button returns to the mission description.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ScreenBoosterShop : MenuWithShortTopPanel
{
    [SerializeField] private Button backButton;
    
    [Header("Main")] [SerializeField] private ScrollRect mainScrollRect;

    [SerializeField] private BoosterInApp boosterInAppPrefabs;
    [SerializeField] private Button _loadLevelButton;
    
    [Header("Data")] [SerializeField] private InAppConcretType[] _productBooster;
    
    protected void Start ()
    {
        base.Start();
        _loadLevelButton.onClick.RemoveAllListeners();
        _loadLevelButton.onClick.AddListener(
            delegate
            {
                // If SpendOil reports failure, nothing is scheduled and the screen stays open.
                int countOil = 1;

                if (PlayerData.Instance.SpendOil(countOil))
                {
                    Invoker.InvokeDelayed(InvokedLoadLevel, 0.5f);
                }
            }
        );
        backButton.onClick.AddListener(OnBackButtonClick);
    }

    private void InvokedLoadLevel()
    {
            _controller.showScreen<ScreenOpenMapsMission>(false);
    }


    protected void OnBackButtonClick()
    {
        _controller.showScreen<ScreenMissionDescription>(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    private void OnEnable()
    {
        // Runs on every enable, so boosters toggled on during an earlier visit are cleared before
        // the tiles are rebuilt.
        ClearUsageBoosters();
        SpawnInAppButtons();
    }

    private void ClearUsageBoosters()
    {
        PlayerData.BoosterConfig.ClearUsageBoosters();
    }
    
    private void SpawnInAppButtons()
    {
        // Old tiles are removed first, so repeated enables do not stack duplicates.
        mainScrollRect.content.ClearContainer();
        
        MissionInformation missionInformation = PlayerData.Instance.GetCurrentMissionInformation(
            PlayerData.CarClassMission, PlayerData.MissionLevel, PlayerData.LocationMission);

        // Extra time is offered only when the mission has a positive time and at least one
        // Condition1_Timer or Condition5_HardTimer condition. For example, Time 120 with only
        // non-timer conditions hides it.
        bool isShowExtraTimeInAppButton = (missionInformation.Time > 0 &&
                                          missionInformation.ConditionsMission.FirstOrDefault(x =>
                                              x.TypeConditionMission == ConditionMissionTypeEnum.Condition1_Timer
                                              || x.TypeConditionMission == ConditionMissionTypeEnum
                                                  .Condition5_HardTimer) != null);

        foreach (InAppConcretType inAppType in _productBooster)
        {
            if (!isShowExtraTimeInAppButton && inAppType == InAppConcretType.Booster_ExtraTime)
            {
                continue;
            }

            InAppProductData inAppData = PlayerData.inAppConfig.GetDataByType(inAppType);
            Product product = Singleton<Purchaser>.Instance.GetInfoAboutProduct(inAppData.productId);
            
            Debug.Log(inAppData.titleKey + " " + inAppData.DisplayAmount);
            
            BoosterInApp booster = Instantiate(boosterInAppPrefabs, mainScrollRect.content);

            string title = string.Empty;
            string description = string.Empty;
            TypeBoosterEnum typeBooster = inAppData.InAppPackBooster.TypeBooster;

            title = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(inAppData.titleKey);
            description = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey(inAppData.descriptionKey);
            
            // The currency overload is used, so each tile hides the store button and shows only
            // the gold or diamond buttons that have positive costs.
            booster.Init(inAppType, typeBooster, title, description, inAppData.TypeBack, inAppData.IAppImageSprite, inAppData.iconSprite, inAppData.diamondsCost, inAppData.goldCost);
        }

        // Scrolls back to the left end 0.05 seconds after the new tiles are added.
        Invoke("MoveToStart", 0.05f);
    }

    [ContextMenu("Move toStart")]
    public void MoveToStart()
    {
        mainScrollRect.horizontalNormalizedPosition = 0;
    }
}
