/*
 * Task in which the player must connect to a car spawned at a set point. Connecting advances a
 * step after a one-second delay, and the spawned car is destroyed when the mission finishes.
 */
using UnityEngine;

public class TaskEvacuate : Task
{
    [Header("Evacuate")]
    [SerializeField] Transform pointToSpawnCarForEvacuate;
    [SerializeField] GameObject carForEvacuatePrefab;
    EvacuatableObject evacuatedObject;
    GameObject spawnedCar;
    bool complete;

    protected override void OnStart()
    {
        spawnedCar = Instantiate(carForEvacuatePrefab, pointToSpawnCarForEvacuate.position, pointToSpawnCarForEvacuate.rotation);
        evacuatedObject = spawnedCar.GetComponent<EvacuatableObject>();
        GameManager.Instance.EvacuationController.SetEvacuationObject(evacuatedObject);
        evacuatedObject.SetOnConnectAction(OnConnectEvacuatedObject);
        CreatePathTo(evacuatedObject.transform);
        Singleton<MapMissions>.Instance.CurrentMission._extraOnFinishMission += DestroySpawnedCar;
    }

    private void DestroySpawnedCar()
    {
        // Unsubscribing first makes the cleanup run once per subscription.
        Singleton<MapMissions>.Instance.CurrentMission._extraOnFinishMission -= DestroySpawnedCar;
        Destroy(spawnedCar);
    }

    protected override void OnFinish()
    {
        Singleton<NavigationController>.Instance.EndTracking();
    }

    public override void ContinueTask()
    {
        // After connection, continuing respawns the car two units behind the player's car instead
        // of at the spawn point, and re-subscribes its cleanup.
        if (complete)
        {
            Transform carTransform = GameManager.Instance.CarController.CurrentCarTransform;
            spawnedCar = Instantiate(carForEvacuatePrefab, carTransform.position - carTransform.forward * 2, carTransform.rotation);
            evacuatedObject = spawnedCar.GetComponent<EvacuatableObject>();
            Singleton<MapMissions>.Instance.CurrentMission._extraOnFinishMission += DestroySpawnedCar;
        }
        else
        {
            // Starts the task's extensions and runs OnStart once.
            base.ContinueTask();
        }
    }

    public void OnConnectEvacuatedObject()
    {
        // The flag keeps repeated connections from scheduling more than one step.
        if(!complete)
        {
            complete = true;
            Invoke("NextStep", 1);
        }
    }
}
