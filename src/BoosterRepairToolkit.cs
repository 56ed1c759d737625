/*
 * Repair kit booster. It repairs the current car in saved player data, saves, reloads the spawned
 * car's part condition, and fully repairs the evacuatable object if there is one, then signals
 * that it was used.
 */
using UnityEngine;

public class BoosterRepairToolkit : Booster
{
    public override void UseBooster()
    {
        Debug.Log("BoosterRepairToolkit In World");
        Repair();
        IsUseAction?.Invoke(true);
    }
    
    private void Repair()
    {
        PlayerData.CarInformation.RepearCar(PlayerData.CarInformation.CurrentCar.CarType);
        PlayerData.Instance.Save();
        GameManager.Instance.CarController.CurrentCarTransform.GetComponent<CarDamageSystem>().LoadConditionPartCar();

        EvacuatableObject evacuatableObject = GameManager.Instance.EvacuationController.GetEvacuatableObject();

        if (evacuatableObject)
        {
            evacuatableObject.GetComponent<CarDamageSystem>().RepearAllPart();
        }
    }
}
