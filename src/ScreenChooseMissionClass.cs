/*
 * Lets the player choose which vehicle class missions are shown for. Start builds the top panel
 * through base.Start, localizes the three class labels and binds each button to
 * ChooseCarClassMission with its class. A choice is ignored unless
 * PlayerData.CarInformation.CheckIsCarCompareCompany accepts it. An accepted choice that differs
 * from the stored class resets the missions list scroll, then the class is stored in
 * PlayerData.CarClassMission and ScreenMissions opens.
 */
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class ScreenChooseMissionClass : MenuWithTopPanel
{
    [Header("Main")] [Header("Button")] [SerializeField]
    private Button _monsterTruckButton;

    [SerializeField] private Button _suvButton;
    [SerializeField] private Button _truckButton;

    [Header("Text")] [SerializeField] private Text _monsterTruckText;
    [SerializeField] private string _keyMonsterTruckLocalization;
    [SerializeField] private Text _suvText;
    [SerializeField] private string _keySuvLocalization;
    [SerializeField] private Text _truckText;
    [SerializeField] private string _keyTruckLocalization;

    [Header("Text")] [SerializeField] private string _keyBuyCarLocalization;


    /// <summary>
    /// Hides MenuWithTopPanel.Start, so base.Start() must stay here to create the top panel before
    /// the labels and buttons are set.
    /// </summary>
    private void Start()
    {
        base.Start();
        _monsterTruckText.text = LocalizationService.Instance.GetTextByKey(_keyMonsterTruckLocalization);
        _suvText.text = LocalizationService.Instance.GetTextByKey(_keySuvLocalization);
        _truckText.text = LocalizationService.Instance.GetTextByKey(_keyTruckLocalization);

        // Each lambda passes a fixed class, so one handler serves all three buttons.
        _monsterTruckButton.onClick.RemoveAllListeners();
        _monsterTruckButton.onClick.AddListener(() => { ChooseCarClassMission(CarClassEnum.MonsterTruck); });
        _suvButton.onClick.RemoveAllListeners();
        _suvButton.onClick.AddListener(() => { ChooseCarClassMission(CarClassEnum.Suv); });
        _truckButton.onClick.RemoveAllListeners();
        _truckButton.onClick.AddListener(() => { ChooseCarClassMission(CarClassEnum.Truck); });
    }

    private void OpenMissionScreen()
    {
        _controller.showScreen<ScreenMissions>(false);
    }

    private void ChooseCarClassMission(CarClassEnum classMission)
    {
        // The tap sound plays even when the class is then rejected.
        Singleton<AudioController>.Instance.PlayTap();
        if (!PlayerData.CarInformation.CheckIsCarCompareCompany(classMission))
        {
            return;
        }

        // Compared before the switch overwrites the class, so the scroll resets only on a real
        // change.
        if (PlayerData.CarClassMission != classMission)
        {
            _controller.FindScreen<ScreenMissions>().GetComponent<ScreenMissions>().SetZeroScroll();
        }

        switch (classMission)
        {
            case CarClassEnum.Suv:
                PlayerData.CarClassMission = CarClassEnum.Suv;
                break;
            case CarClassEnum.MonsterTruck:
                PlayerData.CarClassMission = CarClassEnum.MonsterTruck;
                break;
            case CarClassEnum.Truck:
                PlayerData.CarClassMission = CarClassEnum.Truck;
                break;
            case CarClassEnum.Special:
                PlayerData.CarClassMission = CarClassEnum.Truck;
                break;
            default:
                // Any class without a case throws instead of leaving the previous choice.
                throw new System.ArgumentOutOfRangeException(nameof(classMission), classMission, null);
        }

        OpenMissionScreen();
    }
}
