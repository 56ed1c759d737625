/*
 * Runs one mission's tasks in sequence from its own child objects. StartMission loads this
 * mission's information from PlayerData, spawns and cools the car at the spawn point, and calls
 * every IMissionPreparing child. It then marks all conditions as met, starts the first Task and
 * shows the intro popup. Each successful task starts the next; a failure, or reaching the end of
 * the list, calls FinishMission. FinishMission reports to the MapMissions callback and then to
 * _extraOnFinishMission. InterruptMission and ReleaseMission tear the run down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Analytics;

public class Mission : MonoBehaviour
{
    /// <summary>
    /// Set by StartMission; the properties that read it need StartMission to have run first.
    /// </summary>
    MissionInformation _missionInformation;

    [Header("Data")]
    [SerializeField]
    private Transform _carSpawnPoint;

    [SerializeField]
    private int _idMission = -1;
    [SerializeField]
    CarClassEnum _carClass;
    [Header("Settings")]
    [SerializeField]
    private bool isNeedArrow = true;
    private Task[] _tasks;


    Action<bool> _onFinishMission;
    public Action _extraOnFinishMission;

    /// <summary>
    /// This is -1 when no task is running. CurrentTask returns null for any index outside the task
    /// array, including after the last task finishes.
    /// </summary>
    int currentTaskIndex = -1;
    IMissionPreparing[] _missionPreparing;

    public Task CurrentTask
    {
        get
        {
            if (currentTaskIndex >= 0 && currentTaskIndex < _tasks.Length)
            {
                return _tasks[currentTaskIndex];
            }

            return null;
        }
    }

    public bool IsHaveEvacuateTask
    {
        get
        {
            return _tasks.FirstOrDefault(x => x is TaskEvacuate) != null;
        }
    }

    public Task EvacuateTask
    {
        get
        {
            return _tasks.FirstOrDefault(x => x is TaskEvacuate);
        }
    }

    public string MissionName
    {
        get
        {
            return _missionInformation.Name;
        }
    }

    public List<TextMissionInformation> MissionDialogs
    {
        get
        {
            return _missionInformation.DialogsMissionList;
        }
    }
    public List<ConditionsMission> ConditionsMissionsList
    {
        get
        {
            return _missionInformation.ConditionsMission.ToList();
        }
    }
    public LocationEnum LocalitonName
    {
        get
        {
            return _missionInformation.NameLocation;
        }
    }

    public int IdMission { get { return _idMission; } }
    public CarClassEnum CarClass
    {
        get
        {
            return _carClass;
        }
    }
    public MissionInformation MissionInformation
    {
        get
        {
            return _missionInformation;
        }
    }
    private void Awake()
    {
        _tasks = GetComponentsInChildren<Task>();
        _missionPreparing = GetComponentsInChildren<IMissionPreparing>();

    }

    /// <summary>
    /// Reports a condition that has stopped being met. StartMission subscribes
    /// ReconsiderDoneCondition to it and OnDisable unsubscribes it.
    /// </summary>
    public Action<ConditionMissionTypeEnum> NoDoneConditionAction;

    /// <summary>
    /// Marks the first condition of the given type as not done. A hard timer or soft cargo
    /// condition also records the cause of death and fails the current task, which ends the mission
    /// through OnFinishTask. Other condition types only lose the done flag.
    /// </summary>
    void ReconsiderDoneCondition(ConditionMissionTypeEnum conditionMissionType)
    {
        ConditionsMission conditionMission = null;
        foreach (ConditionsMission condition in _missionInformation.ConditionsMission.ToList())
        {
            if (condition.TypeConditionMission == conditionMissionType)
            {
                conditionMission = condition;
                break;
            }
        }

        if (conditionMission != null)
        {
            conditionMission.IsDoneCondition = false;

            if (conditionMission.TypeConditionMission == ConditionMissionTypeEnum.Condition5_HardTimer)
            {
                GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.Timer);
                CurrentTask.FinishTask(false);
            }
            else if(conditionMission.TypeConditionMission == ConditionMissionTypeEnum.Condition9_SoftCargo)
            {
                GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.LoseCargo);
                CurrentTask.FinishTask(false);
            }
        }
    }

    public void StartMission(Action<bool> onFinishMission)
    {
        _missionInformation = PlayerData.Instance.GetCurrentMissionInformation(PlayerData.CarClassMission, _idMission, PlayerData.LocationMission);
        _onFinishMission = onFinishMission;

        GameManager.Instance.CarController.SpawnCar(_carSpawnPoint, null);
        GameManager.Instance.CarController.CurrentCarView.GetComponent<CarTemperatureSystem>().CooldDown();

        foreach (IMissionPreparing ip in _missionPreparing)
        {
            ip.StartMission();
        }

        // Conditions start as done and are only cleared later through NoDoneConditionAction.
        if (_missionInformation.ConditionsMission != null)
        {
            foreach (ConditionsMission cm in _missionInformation.ConditionsMission)
            {
                cm.IsDoneCondition = true;
            }
        }

        if (_tasks.Length > 0)
        {
            currentTaskIndex = 0;
            CurrentTask.StartTask(OnFinishTask, _missionInformation, isNeedArrow);
        }
        // Paired with the removal in OnDisable. MapMissions deactivates every mission before
        // starting one, so a replay does not subscribe twice.
        NoDoneConditionAction += ReconsiderDoneCondition;


        // Показываем немного текста перед стартом миссии //
        ScreenPopupMission screen = GameManager.Instance.GuiController.FindScreenWithCast<ScreenPopupMission>();
        screen.Init(_missionInformation.DialogsMissionList);
        GameManager.Instance.GuiController.showScreen(screen,false);
    }

    private void OnDisable()
    {
        NoDoneConditionAction -= ReconsiderDoneCondition;
    }

    public void FinishMission(bool success)
    {
        Debug.Log("Mission " + gameObject.name + " finished as " + success);

        if (_onFinishMission != null)
        {
            _onFinishMission(success);
        }

        if (_extraOnFinishMission != null)
        {
            _extraOnFinishMission();
        }
    }

    public void ReleaseMission()
    {
        foreach (IMissionPreparing ip in _missionPreparing)
        {
            ip.FinishMission();
        }

        GameManager.Instance.CarController.ClearCar();

        // Resetting the index makes CurrentTask null, so a later InterruptMission finds no task to
        // interrupt again.
        currentTaskIndex = -1;
    }

    public void InterruptMission()
    {
        // The running task is interrupted before ReleaseMission undoes the preparations and
        // removes the car.
        if (CurrentTask != null)
        {
            CurrentTask.InterruptTask();
        }

        Debug.Log("Mission " + gameObject.name + " is interrupted!");

        ReleaseMission();
    }

    void OnFinishTask(bool isSuccess)
    {
        if (!isSuccess)
        {
            FinishMission(false);
        }
        else
        {
            // For example, with 3 tasks, success of task index 2 moves the index to 3. That ends
            // the mission as a success and leaves CurrentTask null.
            currentTaskIndex++;

            if (currentTaskIndex >= _tasks.Length)
            {
                FinishMission(true);
            }
            else
            {
                CurrentTask.StartTask(OnFinishTask, _missionInformation, isNeedArrow);
            }
        }
    }


}
