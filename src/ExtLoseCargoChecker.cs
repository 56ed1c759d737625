/*
 * Fails the current mission when a trailer has lost more than the allowed share of its cargo. On
 * task start it subscribes to the ContentLoseChecker under the current car view, which then calls
 * OnContentLose. On task finish it unsubscribes.
 */
using Assets.Scripts.Cars;
using UnityEngine;

public class ExtLoseCargoChecker : MonoBehaviour, ITaskExtension, IContentLose
{
    ContentLoseChecker checker = null;

    [SerializeField]
    [Range(0, 100)]
    float _canLose = 50f;

    public void FinishTask()
    {
        if (checker != null)
        {
            checker.RemoveListener(this);
        }
    }

    public void StartTask()
    {
        CarView view = GameManager.Instance.CarController.CurrentCarView;
        if (view != null)
        {
            checker = view.gameObject.GetComponentInChildren<ContentLoseChecker>();
            if (checker != null)
            {
                checker.AddListener(this);
            }
        }
    }

    public void OnContentLose()
    {
        foreach (var trailer in GameManager.Instance.CargoController.CurrentTrailers)
        {
            // minCargo is CountCagro scaled by the share that may not be lost: with CountCagro 20
            // and _canLose 50, minCargo = 20 * 50 / 100 = 10, so fewer than 10 remaining Cargoes
            // fails the mission.
            float minCargo = trailer.ContentStorage.CurrentCargo.CountCagro * (100f - _canLose) / 100f;

            if (minCargo > trailer.ContentStorage.CurrentCargo.Cargoes.Count)
            {
                GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.LoseCargo);
                Singleton<MapMissions>.Instance.CurrentMission.FinishMission(false);
            }
        }
    }
}
