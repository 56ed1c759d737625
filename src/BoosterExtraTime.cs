/*
 * Using extra time puts TimeUse on the extra-time UI timer and starts a coroutine. The coroutine
 * raises IsUseAction(true) and waits for the current task's timer to end. It then deducts one
 * ExtraTime charge and runs a second timer of length TimeUse, which Update ticks every frame. This
 * requires a BoosterExtraTimeUI to be present in the controller's UI list.
 */
using System.Collections;
using UnityEngine;

public class BoosterExtraTime : Booster
{
    public float TimeUse;

    private BoosterExtraTimeUI boosterUI;
    private TimerBehaviour timer;

    public BoosterExtraTime()
    {
    }

    public override void UseBooster()
    {
        boosterUI = GameManager.Instance.BoosterController.GetBoosterUIWithCast<BoosterExtraTimeUI>();
        boosterUI.TimerGUI.SetTimerLabel(TimeUse);

        StartCoroutine(StartExtraTime());
    }

    private IEnumerator StartExtraTime()
    {
        if (IsUseAction != null)
            IsUseAction(true);

        yield return new WaitUntil(() => Singleton<MapMissions>.Instance.CurrentMission.CurrentTask.TimerBehaviour.IsTimerEnd);

        PlayerData.BoosterConfig.DeleteBooster(TypeBoosterEnum.ExtraTime);

        Debug.Log("Start extra timer");

        timer = new TimerBehaviour(TimeUse, boosterUI.TimerGUI, true);

        timer.isStartTimer = true;
        // When the extra timer expires, both timer mission conditions are marked not done and
        // IsUseAction(false) is raised. The timer is dropped in either case, which stops Update
        // from ticking it.
        timer.TimerEnd += (isEndTime) =>
        {
            if (isEndTime)
            {
                Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition5_HardTimer);
                Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition1_Timer);
               
                if (IsUseAction != null)
                    IsUseAction(false);
            }

            timer = null;
        };
    }

    internal void Update()
    {
        if (timer != null)
        {
            timer.UpdateTimer();
        }
    }
}
