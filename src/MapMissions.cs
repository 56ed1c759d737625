/*
 * Chooses, starts and ends one child Mission based on saved player progress and car class. Awake
 * collects the missions, hides them and calls Init, which reads the mission level and class and
 * calls StartMission. StartMission activates the matching mission with OnFinishMission as its
 * callback, applies the level's diamonds, weather and time of day, and sends a start analytics
 * event. OnFinishMission shows the win or lose screen, updates saved progress, sends an end event
 * and clears the car. The public restart methods interrupt the running mission first.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using RGSK;
using UnityEngine;
using UnityEngine.Analytics;
using Time = UnityEngine.Time;

public class MapMissions : Singleton<MapMissions>
{
	Mission[] missions;

	[Header ("Info")]
	public int numberMission;

	/// <summary>
	/// This is -1 until Init runs, and CurrentMission returns null while it is negative.
	/// </summary>
	int currentMissionIndex = -1;
	CarClassEnum currentCarClass;

	public int CurrentMissionIndex
	{
		get
		{
			return currentMissionIndex;
		}
	}

	public Mission CurrentMission
	{
		get
		{
			if (currentMissionIndex >= 0)
			{
				// Prefers the mission made for the current class and falls back to the one marked
				// Any. For example, id 3 with class Truck and only an Any entry for id 3 returns
				// that Any mission.
				return missions.FirstOrDefault(x => x.IdMission == currentMissionIndex && x.CarClass == currentCarClass)
					?? missions.FirstOrDefault(x => x.IdMission == currentMissionIndex && x.CarClass == CarClassEnum.Any);
			}

			return null;
		}
	}

	void Awake()
	{
		// The default GetComponentsInChildren skips inactive objects, so the missions must still
		// be active here. DisableMission then hides them all until StartMission picks one.
		missions = GetComponentsInChildren<Mission> ();

		DisableMission ();

        Init();
	}

	void DisableMission()
	{
		for (int i = 0; i < missions.Length; i++)
		{
			missions [i].gameObject.SetActive (false);
		}
	}

    public void Init()
    {
        currentMissionIndex = PlayerData.MissionLevel;
        currentCarClass = PlayerData.CarInformation.CurrentCar.CarClass;

        // Special cars play the Truck missions.
        if (currentCarClass == CarClassEnum.Special)
        {
            currentCarClass = CarClassEnum.Truck;
        }

        // When the level's mission is marked Any, the class becomes Any, so the mission data
        // lookups and analytics below use that same entry.
        if (CurrentMission != null && CurrentMission.CarClass == CarClassEnum.Any)
        {
            currentCarClass = CarClassEnum.Any;
        }

        StartMission(currentMissionIndex, currentCarClass);
    }

	public void StartMission (int IdMission, CarClassEnum carClass)
	{
		Singleton<AudioController>.Instance.PlayMusic();

		Debug.Log ("IdMission: " + IdMission + " Class: " + carClass);

		foreach (var item in missions)
		{
			item.gameObject.SetActive (false);
		}

		// Uses the same preference as CurrentMission: an exact class match first, then the Any
		// mission with this id.
		int index = missions.ToList().FindIndex(mission => mission.IdMission == IdMission && mission.CarClass == carClass);
        if (index == -1)
        {
            index = missions.ToList().FindIndex(mission => mission.IdMission == IdMission && mission.CarClass == CarClassEnum.Any);
        }
        missions [index].gameObject.SetActive (true);
		missions [index].StartMission (OnFinishMission);

		MissionInformation missionInformation = null;
        int missionIndex;

        // Daily and Extra companies retry the data lookup with CarClassEnum.Any when no
        // class-specific entry exists. missionIndex, the entry's position in PlayerData's list,
        // serves only as the analytics key.
        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                missionInformation = GetMission(carClass, PlayerData.LocationMission, currentMissionIndex, out missionIndex);
                break;
            case CompanyType.Daily:
            case CompanyType.Extra:
                missionInformation = GetMission(carClass, PlayerData.LocationMission, currentMissionIndex, out missionIndex);
                if (missionInformation == null)
                {
                    missionInformation = GetMission(CarClassEnum.Any, PlayerData.LocationMission, currentMissionIndex, out missionIndex);
                }
                break;
        }

        // Diamonds are placed along the navigation controller's current path, and the weather and
        // night setting come from the same mission information.
        Singleton<DiamondsInWorldController>.Instance.SetDiamondsInPath(Singleton<NavigationController>.Instance.currentPath, missionInformation.diamondsInMission);

        Singleton<SurfaceManager>.Instance.SetWeather(missionInformation.weatherType);
        Singleton<SurfaceManager>.Instance.SetDayTime(missionInformation.isNight);

		// Arms OnFinishMission for one report per start and keeps the class for the end-of-mission
		// lookups and labels.
		isInMission = true;
        startedMissionCarClass = carClass;
		
        // The label text depends on the company: Default and Daily append the started car class,
        // while Extra appends the selected extra company type.
        string missionType = string.Empty;
        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                missionType = string.Format("Кампания {0}", startedMissionCarClass);
                break;
            case CompanyType.Daily:
                missionType = string.Format("Ежедневная {0}", startedMissionCarClass);
                break;
            case CompanyType.Extra:
                missionType = string.Format("Дополнительная {0}", PlayerData.selectedExtraCompanyType);
                break;
        }

        Analytics.CustomEvent("Старт миссии", new System.Collections.Generic.Dictionary<string, object>()
        {
            { "Id игрока",  AnalyticsSessionInfo.userId },
            { "Тип миссии", missionType },
            { "Ключ миссии", missionIndex },
            { "Локация", missionInformation.NameLocation },
            { "Класс машины", PlayerData.CarClassMission}
        });
	}
    private MissionInformation GetMission(CarClassEnum carClass, LocationEnum locationType, int id)
    {
        return PlayerData.Instance.GetCurrentMissionInformation(carClass, id, locationType);
    }

    private MissionInformation GetMission(CarClassEnum carClass, LocationEnum locationType, int id, out int idInList)
    {
        return PlayerData.Instance.GetCurrentMissionInformation(carClass, id, locationType, out idInList);
    }

	public void StartNextMission ()
	{
		Debug.Log ("Start next mission");

		// The running mission is found through CurrentMission before currentMissionIndex changes.
		// This way the old mission is interrupted and its car released before the next one starts.
		int index = missions.ToList().IndexOf(CurrentMission);
		if (index >= 0 && index < missions.Length)
		{
			missions [index].InterruptMission ();
		}

        Debug.Log("Start next mission. Cur index " + currentMissionIndex + "; next index: " + PlayerData.MissionLevel);

        // The next index is read from PlayerData.MissionLevel; the car class chosen in Init is
        // kept.
        currentMissionIndex = PlayerData.MissionLevel;
		StartMission (currentMissionIndex ,currentCarClass);
	}

	/// <summary>
	/// Only interrupts the running mission, releasing its preparations and car; nothing new is
	/// started.
	/// </summary>
	public void StartLastMission()
	{
        int index = missions.ToList().IndexOf(CurrentMission);
        if (index >= 0 && index < missions.Length)
        {
            missions[index].InterruptMission();
        }
	}

    bool isInMission;
    CarClassEnum startedMissionCarClass;

	void OnFinishMission(bool isSuccess)
	{
        // Drops any report after the first for a single start, such as ForceCompleteMission after
        // the mission has already ended.
        if (!isInMission)
            return;

        isInMission = false;

        if (isSuccess)
		{
            // The win screen learns whether this was the last mission, and FinishMission saves
            // progress with its result driving the next button. 250 experience is added.
            PlayerData.Instance.ClearLiseInLineMissions();
            GameManager.Instance.GuiController.showScreen<ScreenWin>(false);
            GameManager.Instance.GuiController.activeScreen.GetComponent<ScreenWin>().SetIsLastMission(PlayerData.Instance.IsLastMission(currentMissionIndex, currentCarClass));
			GameManager.Instance.GuiController.activeScreen.GetComponent<ScreenWin>().UpdateNextButton(PlayerData.Instance.FinishMission(currentMissionIndex, currentCarClass, autoSave: true));
            Singleton<PlayerLevelController>.Instance.AddExp(250);
		}
		else
		{
            PlayerData.Instance.AddLoseInLineMissions();
            GameManager.Instance.GuiController.showScreen<ScreenLose>(false);
		}

        // Repeats StartMission's data lookup only to recover missionIndex for the end event.
        int missionIndex;

        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                GetMission(startedMissionCarClass, PlayerData.LocationMission, currentMissionIndex, out missionIndex);
                break;
            case CompanyType.Daily:
            case CompanyType.Extra:
                if (GetMission(startedMissionCarClass, PlayerData.LocationMission, currentMissionIndex, out missionIndex) == null)
                {
                    GetMission(CarClassEnum.Any, PlayerData.LocationMission, currentMissionIndex, out missionIndex);
                }
                break;
        }
        
        string missionType = string.Empty;
        switch (PlayerData.Instance.companyType)
        {
            case CompanyType.Default:
            default:
                missionType = string.Format("Кампания {0}", startedMissionCarClass);
                break;
            case CompanyType.Daily:
                missionType = string.Format("Ежедневная {0}", startedMissionCarClass);
                break;
            case CompanyType.Extra:
                missionType = string.Format("Дополнительная {0}", PlayerData.selectedExtraCompanyType);
                break;
        }

        Analytics.CustomEvent("Конец миссии", new System.Collections.Generic.Dictionary<string, object>()
        {
            { "Id игрока",  AnalyticsSessionInfo.userId },
            { "Тип миссии", missionType },
            { "Ключ миссии", missionIndex },
            { "Локация", PlayerData.LocationMission},
            { "Класс машины", PlayerData.CarClassMission},
            {"Результат", isSuccess ? "Победа" : "Проигрыш"}
        });

        // Weather and the car are torn down whatever the result.
        Singleton<SurfaceManager>.Instance.StopWeatherPhysics();
        Singleton<SurfaceManager>.Instance.StopWeatherAudio();
        GameManager.Instance.CarController.ClearCar();
    }

	/// <summary>
	/// Interrupts the running mission and then reports a success through the normal finish path.
	/// </summary>
	public void ForceCompleteMission()
	{
		Debug.Log ("Force complete mission " + currentMissionIndex);
        int index = missions.ToList().IndexOf(CurrentMission);
        if (index >= 0 && index < missions.Length)
        {
            missions[index].InterruptMission();
        }
        OnFinishMission(true);
	}

    /// <summary>
    /// Restarts the same index and class; unlike StartNextMission, this does not read
    /// PlayerData.MissionLevel.
    /// </summary>
    public void ReplayMission()
    {
        Debug.Log("Start restart mission. Cur index " + currentMissionIndex + "; next index: " + currentMissionIndex);

        int index = missions.ToList().IndexOf(CurrentMission);
        if (index >= 0 && index < missions.Length)
        {
            missions[index].InterruptMission();
        }
        StartMission(currentMissionIndex, currentCarClass);
    }
}
