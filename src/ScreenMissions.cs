/*
 * Lists the missions of the current campaign as level buttons inside a slider. On each enable it
 * takes the missions either from the default campaign for PlayerData's car class or, for an extra
 * company, from the selected company's settings by 1-based id. It spawns one button per mission
 * and hands the buttons to the SliderMenu on the same object. OnDisable destroys every spawned
 * button, so the list is rebuilt each time the screen opens.
 */
using System.Collections.Generic;
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ScreenMissions : MenuWithTopPanel
{
    /************************************ Main **********************************/

    #region Main 

    [Header("Main")]
    [SerializeField] private SelectLevelButton _levelButtonPrefab;
    [SerializeField] private Transform _levelButtonParent;

    /************************************ Methods ***********************************/
    #endregion

    private readonly List<SelectLevelButton> _selectLevelButtons = new List<SelectLevelButton>();
    /// <summary>
    /// This is the live list: it is filled in OnEnable and emptied in OnDisable.
    /// </summary>
    public List<SelectLevelButton> SelectLevelButtons
    {
        get { return _selectLevelButtons; }
    }

    [SerializeField] private ScrollRect scrollRect;
    public ScrollRect ScrollRect => scrollRect;

    void Start()
    {
        base.Start();
    }

    protected override void OnBackButtonClick()
    {
        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                _controller.showScreen<ScreenChooseMissionClass>(false);
                break;
            case CompanyType.Extra:
                _controller.showScreen<ScreenMainMenu>(false);
                break;
        }
        
        AudioController.Instance.PlayTap();
    }

    /// <summary>
    /// The main menu calls this before showing the screen so an extra company list starts at its
    /// left end.
    /// </summary>
    public void SetZeroScroll()
    {
        ScrollRect.horizontalNormalizedPosition = 0;
    }

    private void OnEnable()
    {
        CreateButtonLevel();
    }

    /// <summary>
    /// Метод, который создаёт кнопки уровней
    /// </summary>
    private void CreateButtonLevel()
    {
        List<MissionInformation> missionInfos;

        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                missionInfos = PlayerData.MissionsConfig.MissionClassCarList.First(missions => missions.CarClass == PlayerData.CarClassMission).MissionsList;
                break;
            case CompanyType.Extra:
                var missionSettings = PlayerData.Instance.selectedCompanyMissionsSettings;
                var missionsCount = missionSettings.missionsConfig.GetAllMissionsCount();
                missionInfos = new List<MissionInformation>();
                // Ids start at 1, so with a count of 3 the missions with ids 1, 2 and 3 are added
                // in that order.
                for(int i = 1; i <= missionsCount; i++)
                {
                    var missionInformation = missionSettings.missionsConfig.GetMissionByExtraId(i);
                    missionInfos.Add(missionInformation);
                }
                break;
        }

        foreach (MissionInformation missionInfo in missionInfos)
        {
            SelectLevelButton levelButton = Instantiate(_levelButtonPrefab);
            levelButton.GetComponent<Transform>().SetParent(_levelButtonParent);
            _selectLevelButtons.Add(levelButton);
            // Scale is reset after parenting, because SetParent keeps the world transform and can
            // leave a non-unit local scale.
            levelButton.transform.localScale = Vector3.one;

            MapConfig informationLocation = PlayerData.MapsConfig.MapsList.First(info => info.Location == missionInfo.NameLocation);
            LocationInformation locationInfo = PlayerData.MapsConfig.LocationInformationsList.First(info => info.LocationType == informationLocation.LocationType);

            // A mission with any bonus box is shown as a boss mission.
            bool isBossMission = missionInfo.BonusBox != TypeBoxEnum.None;

            int premium = missionInfo.GoldReward;

            CarClassEnum carClass = PlayerData.CarClassMission;
            if (PlayerData.Instance.companyType == CompanyType.Extra)
            {
                // Extra company missions carry their own car class; the default campaign uses the
                // class chosen in PlayerData.
                carClass = missionInfo.missionCarClass;
            }

            levelButton.GetInformationLevel(this
                , missionInfo.NameLocation
                , locationInfo.LocationSprite
                , LocalizationService.Instance.GetTextByKey(locationInfo.NameLocation)
                , LocalizationService.Instance.GetTextByKey(missionInfo.Name)
                , missionInfo.Id, premium
                , isBossMission
                , locationInfo.IconLocationSprite
                , missionInfo.BonusBox
                , carClass
                );
        }

        List<GameObject> rightPanels = new List<GameObject>();

        foreach (SelectLevelButton button in _selectLevelButtons)
        {
            rightPanels.Add(button.gameObject);
        }

        // The slider receives the buttons in mission order.
        GetComponent<SliderMenu>().Init(rightPanels);
    }

    private void OnDisable()
    {
        for (int i = 0; i < _selectLevelButtons.Count; i++)
            DestroyImmediate(_selectLevelButtons[i].gameObject);
        _selectLevelButtons.Clear();
        _selectLevelButtons.Clear();
    }
}
