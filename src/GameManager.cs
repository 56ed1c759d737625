/*
 * Scene-wide hub reached through the static Instance. It holds the GUI, car, cargo, evacuation,
 * booster and timer references that other scripts use. It restores normal time scale on each scene
 * load and logs an analytics event with the current car on start. ShowAdsAfterMission shows an ad
 * on every second call unless a double-reward video reset the count. ResetCar respawns the car at
 * a reset point and reattaches trailers and evacuation, and losing app focus in non-debug builds
 * pauses an active game screen.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.MenuGui.MainGuiMenu;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Reset target read here only by ResetCar: isNeedLookToPoint chooses between facing
    /// PointToLookAtReset and using resetRotation.
    /// </summary>
    [HideInInspector]
    public GameObject PointReset;
    [HideInInspector]
    public GameObject PointToLookAtReset;
    [HideInInspector]
    public bool isNeedLookToPoint;
    [HideInInspector]
    public float resetRotation;

    /// <summary>
    /// Captured in Start; LoadGameLevel compares it with PlayerData.LocationMission to decide
    /// whether to start the next mission directly.
    /// </summary>
    LocationEnum CurrentLocation;
    
    [SerializeField]
    private GUIController _guiController;

    public GUIController GuiController
    {
        get { return _guiController; }
        set { _guiController = value; }
    }

    [SerializeField] private CarController _carController;
    public CarController CarController
    {
        get { return _carController; }
        set { _carController = value; }
    }

    [SerializeField] private CargoController _cargoController;
    public CargoController CargoController
    {
        get { return _cargoController; }
        set { _cargoController = value; }
    }

    [SerializeField] private EvacuationController _evacuationController;
    public EvacuationController EvacuationController
    {
        get { return _evacuationController; }
        set { _evacuationController = value; }
    }

    [SerializeField] private BoosterController _boosterController;

    [SerializeField] private TimerGUI _timerGui;
    public TimerGUI TimerGui { get { return _timerGui; } }

    [SerializeField]
    private GameObject gameRawImageGO;

    /// <summary>
    /// Stays BrokenCar until SetCauseDeath records another cause.
    /// </summary>
    private CauseOfDeathEnum _lastCauseOfDeath = CauseOfDeathEnum.BrokenCar;

    private void Start()
    {
        // Unsubscribed in OnDestroy so the static scene event no longer reaches a destroyed
        // manager.
        SceneManager.sceneLoaded += OnSceneLoaded;
        CurrentLocation = PlayerData.LocationMission;
        var analyticsKey = "Вход в мир";
        var analyticsDict = new Dictionary<string, object> 
        {
            { "Тип машины", PlayerData.CarInformation.CurrentCar.CarType },
            { "Название", GM.Localization.LocalizationService.Instance.GetTextByKey(PlayerData.CarInformation.CurrentCar.NameCar) }
        };

        Analytics.CustomEvent(analyticsKey, analyticsDict);    
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Resets speed to normal after every load, so a scale changed before the load does not
        // carry into the new scene.
        Time.timeScale = 1;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Filled lazily on first access. Unity's == treats a destroyed manager as null, so a fresh
    /// lookup runs after it is destroyed; FindObjectOfType returns null when no manager exists.
    /// </summary>
    private static GameManager _instance = null;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    public CauseOfDeathEnum LastCauseOfDeath {  get { return _lastCauseOfDeath; } }

    public void SetCauseDeath(CauseOfDeathEnum causeOfDeath)
    {
        _lastCauseOfDeath = causeOfDeath;
    }

    private void LoadGameLevel()
    {
        // When the location is the same as at Start, the next mission starts straight away;
        // otherwise the map screen opens.
        if (CurrentLocation == PlayerData.LocationMission)
        {
            MapMissions.Instance.StartNextMission();
        }
        else
        {
            GuiController.showScreen<ScreenOpenMapsMission>();
        }
    }

    public void Menu()
    {
        // Player data is saved before the Loading screen loads the menu scene.
        PlayerData.Instance.Save();
        string sceneItem = "menu";
        Debug.Log("Name of Scene: " + sceneItem);
        _guiController.showScreen<Loading>();
        _guiController.FindScreen<Loading>().GetComponent<Loading>().LoadLevel(sceneItem);
    }

    public BoosterController BoosterController
    {
        get { return _boosterController; }
        set { _boosterController = value; }
    }

    public PanelInformationGame PanelInformation { get; set; }

    public PanelInformationGame PausePanelInformation { get;  set; }

    public void NextLevel()
    {
        LoadGameLevel();
    }

    private IEnumerator cr_LoadLevel(string scene)
    {
        // Polls the async load once a frame until it is done, then waits one more frame and two
        // end-of-frame points.
        var ao = SceneManager.LoadSceneAsync(scene);
        while (!ao.isDone)
        {
            yield return null;
        }
        yield return null;
        ao.allowSceneActivation = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
    }
    
    /// <summary>
    /// The counter and the double-reward flag persist through PlayerPrefs keys, and
    /// ShowAdsAfterMission reloads both on each call.
    /// </summary>
    private int adsMissionCounter;
    
    private string adsMissionCounterKey = "GameManager.adsMissionCounterKey";
    
    /// <summary>
    /// An ad plays when the counter is a multiple of this value.
    /// </summary>
    private int missionCountForAds = 2;
    
    
    /// <summary>
    /// Видео после миссии
    /// </summary>
    private bool isDoubleRewardShown;
    
    private string isDoubleRewardShownKey = "GameManager.isDoubleRewardShownKey";

    /// <summary>
    /// A missing key reads as 0. Example: a stored counter of 3 with no double reward becomes 4,
    /// and 4 % 2 == 0 shows an ad. A stored double-reward flag instead sets the counter to 0,
    /// clears the flag and shows nothing.
    /// </summary>
    public void ShowAdsAfterMission()
    {
        adsMissionCounter = PlayerPrefs.GetInt(adsMissionCounterKey);
        isDoubleRewardShown = PlayerPrefs.GetInt(isDoubleRewardShownKey) == 1;
        if (isDoubleRewardShown)
        {
            SetAdsMissionCounter(0);
            SetShownDoubleReward(false);
        }
        else
        {
            // The += updates the field first, and SetAdsMissionCounter stores that same value.
            SetAdsMissionCounter(adsMissionCounter += 1);
            if (adsMissionCounter % missionCountForAds == 0)
            {
                ShowADS();
            }
        }
    }

    private void SetAdsMissionCounter(int value)
    {
        adsMissionCounter = value;
        PlayerPrefs.SetInt(adsMissionCounterKey, adsMissionCounter);
    }
    
    public void SetShownDoubleReward(bool value)
    {
        isDoubleRewardShown = value;
        // Stored as 1 or 0 because PlayerPrefs holds ints, not bools.
        PlayerPrefs.SetInt(isDoubleRewardShownKey, isDoubleRewardShown ? 1 : 0);
    }

    public void ShowADS()
    {
        GMHZ_Show.Instance.PositiveShowNow();
    }

    public void ResetCameraWiew()
    {
        Camera.main.GetComponent<RCCCarCamera>().Init();
    }
    
    public void ResetCar()
    {
        // With no reset point there is nowhere to respawn, so nothing happens.
        if (PointReset==null)
        {
            return;
        }
        ForcedSetForwardCarDirectionOnGear();
        if (Singleton<RCCCamManager>.Instance.OrbitScript.enabled)
        {
            Singleton<RCCCamManager>.Instance.ChangeCamera();
            Singleton<RCCCamManager>.Instance.ChangeCamera();
        }
        else if (!Camera.main.GetComponentInParent<RCCCarCamera>().enabled)
        {
            Singleton<RCCCamManager>.Instance.ChangeCamera();
        }
        // The old car is cleared before the new one spawns. The trailer and evacuation reconnects
        // come after, since they read CurrentCarView and must find the new car.
        CarController.ClearCar();
        if (isNeedLookToPoint)
        {
            // A missing look-at point passes null instead of a transform.
            CarController.SpawnCar(PointReset.transform, PointToLookAtReset ? PointToLookAtReset.transform: null);
        }
        else
        {
            CarController.SpawnCar(PointReset.transform, resetRotation);
        }

        _cargoController.ReconnectTrailerToCar();
        _evacuationController.ReconnectEvacuationToCar();
        // The current task's lose-cargo checkers are restarted last, after the trailers are
        // reattached.
        foreach (var loseCargoChecker in MapMissions.Instance.CurrentMission.CurrentTask.GetComponentsInChildren<ExtLoseCargoChecker>())
            loseCargoChecker.StartTask();
    }
    
    public void ForcedSetForwardCarDirectionOnGear()
    {
        // Only when direction is -1: every gear-type dashboard button in the scene gets ChangeGear
        // called once.
        if (CarController.CurrentRccCarControllerV3.direction == -1)
        {
            var dashboardButtons = FindObjectsOfType<RCC_UIDashboardButton>();
            foreach (var dashboardButton in dashboardButtons)
                if (dashboardButton._buttonType == RCC_UIDashboardButton.ButtonType.Gear)
                    dashboardButton.ChangeGear();
        }
    }

    private void OnApplicationFocus(bool isFocus)
    {
        // Ignored in debug builds and when focus is gained.
        if (!isFocus && !Debug.isDebugBuild)
        {
            //открыт гейм скрин?
            if (GuiController.activeScreen.GetComponent<ScreenGame>() != null)
            {
                GuiController.showScreen<ScreenPause>();    
            }
        }
    }

    public void DisableGameRawImage()
    {
        gameRawImageGO.SetActive(false);
    }
}
