/*
 * When its task starts, this initializes the cargo controller with the mission's car class and the
 * serialized cargo type. Finishing the task does nothing.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

public class ExtInitSelfContent : MonoBehaviour, ITaskExtension
{
    [SerializeField]
    private TypeCargoEnum _cargoType;

    public void FinishTask()
    {
    }

    public void StartTask()
    {
        GameManager.Instance.CargoController.Init(PlayerData.CarClassMission, _cargoType);
    }
}
