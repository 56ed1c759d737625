/*
 * Ends the current mission as failed when a Player-tagged collider enters, recording the
 * inspector-chosen cause of death (BrokenCar by default) first.
 */
using UnityEngine;

public class LoseWaterTrigger : MonoBehaviour
{
    [SerializeField]
    private CauseOfDeathEnum causeOfDeath = CauseOfDeathEnum.BrokenCar;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.SetCauseDeath(causeOfDeath);
            Singleton<MapMissions>.Instance.CurrentMission.FinishMission(false);
        }
    }
}
