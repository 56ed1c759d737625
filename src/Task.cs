/*
 * Base behaviour for a mission task. StartTask stores the completion callback, resets the step
 * counter, starts the child ITaskExtension components and the subclass hook OnStart, and sets up a
 * countdown when the mission has a timer condition. NextStep counts steps down and finishes with
 * success at zero. FinishTask and InterruptTask run the same teardown, but only FinishTask reports
 * the outcome. Subclasses override OnStart and OnFinish and use CreatePathTo for the navigation
 * arrow.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Task : MonoBehaviour
{
    [Header("Basic")]
    [SerializeField] int stepsCount;
    [SerializeField] protected Transform targetPoint;
    [SerializeField] Text currentStepsText;
    [SerializeField] bool isNeedStepsText;
    [Header("Timer")]
    [SerializeField] bool _isTimer;
    private TimerBehaviour _timerBehaviour;
    public Transform TargetPoint { get { return targetPoint; } }
    public TimerBehaviour TimerBehaviour { get { return _timerBehaviour; } }
    Action<bool> onFinishTask;

    ITaskExtension[] taskExtensions;
    int currentStepsCount;

    bool isNeedArrow;

    private void Awake()
    {
        // GetComponentsInChildren also includes components on this object itself.
        taskExtensions = GetComponentsInChildren<ITaskExtension>();
    }
    public void StartTask(Action<bool> onFinishTask, MissionInformation missionInformation, bool isNeedArrow)
    {
        this.onFinishTask = onFinishTask;
        this.isNeedArrow = isNeedArrow;

        currentStepsCount = stepsCount;
        ActionCounter(currentStepsCount, stepsCount);

        BaseStartTask();

        if(_isTimer)
        {
            // A hard timer and a plain timer build the same countdown from the mission's time;
            // without either, the timer display is hidden.
            if (Singleton<MapMissions>.Instance.CurrentMission.ConditionsMissionsList.FindIndex(cond => cond.TypeConditionMission == ConditionMissionTypeEnum.Condition5_HardTimer) != -1)
            {
                _timerBehaviour = new TimerBehaviour(missionInformation.Time, GameManager.Instance.TimerGui, true);
            }
            else if (Singleton<MapMissions>.Instance.CurrentMission.ConditionsMissionsList.FindIndex(cond => cond.TypeConditionMission == ConditionMissionTypeEnum.Condition1_Timer) != -1)
            {
                _timerBehaviour = new TimerBehaviour(missionInformation.Time, GameManager.Instance.TimerGui, true);
            }
            else
            {
                GameManager.Instance.TimerGui.gameObject.SetActive(false);
            }

            if(_timerBehaviour != null)
            {
                _timerBehaviour.TimerEnd += (bool isEndTime) => 
                {
                    // When time runs out without the ExtraTime booster, both timer conditions are
                    // failed and the timer is dropped so Update stops ticking it.
                    if (isEndTime && !GameManager.Instance.BoosterController.BoosterIsUsed(TypeBoosterEnum.ExtraTime))
                    {
                        Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition5_HardTimer);
                        Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition1_Timer);
                        _timerBehaviour = null;
                    }    
                };
            }
        }
        else
        {
            GameManager.Instance.TimerGui.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Restarts the extensions and OnStart without resetting steps, callback or timer.
    /// </summary>
    public virtual void ContinueTask()
    {
        BaseStartTask();
    }

    void Update()
    {
        if (_timerBehaviour != null)
            _timerBehaviour.UpdateTimer();
    }

    public void FinishTask(bool isSuccess)
    {
        BaseFinishTask();

        if (onFinishTask != null)
            onFinishTask(isSuccess);

        // The outcome callback runs before the countdown is ended.
        if (_timerBehaviour != null)
            _timerBehaviour.TimeEnd(false);
    }
    public void InterruptTask()
    {
        BaseFinishTask();
    }
    public void NextStep()
    {
        Debug.Log("Next step");
        Debug.Log("Stepst count: " + stepsCount);

        currentStepsCount--;

        Debug.Log("Current Stepst count: " + currentStepsCount);

        ActionCounter(currentStepsCount, stepsCount);

        if (currentStepsCount <= 0)
            FinishTask(true);
    }
    /// <summary>
    /// Example: with 3 steps, after two NextStep calls one step remains and this returns true.
    /// </summary>
    public bool IsLastStep()
    {
        return (currentStepsCount <= 1);
    }

    private void BaseStartTask()
    {
        foreach(ITaskExtension extension in taskExtensions)
            extension.StartTask();

        OnStart();
    }
    /// <summary>
    /// Teardown runs in reverse of startup: OnFinish before the extensions.
    /// </summary>
    private void BaseFinishTask()
    {
        OnFinish();

        foreach (ITaskExtension extension in taskExtensions)
            extension.FinishTask();
    }
    private void ActionCounter(int currentSteps, int StepsCount)
    {
        Debug.LogError("Закоментировал херню, раскоментировать и исправить");       
    }
    protected virtual void OnStart() { }
    protected virtual void OnFinish() { }

    Transform targetForTrack;
    /// <summary>
    /// The target is kept so RestartTracking can re-issue tracking later.
    /// </summary>
    protected void CreatePathTo(Transform target)
    {
        targetForTrack = target;
        RestartTracking();
    }

    public virtual void RestartTracking()
    {
        CarView carView = GameManager.Instance.CarController.CurrentCarView;

        // Tracking is started only when StartTask was asked for an arrow.
        if (isNeedArrow)
        {
            Singleton<NavigationController>.Instance.StartTrackingFree(carView.transform, targetForTrack);
        }
    }
}
