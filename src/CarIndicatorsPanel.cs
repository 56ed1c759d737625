/*
 * Sets the damage and temperature indicators for the player's current car and keeps the two flags
 * it computed for other code to read.
 */
using UnityEngine;

public class CarIndicatorsPanel : MonoBehaviour
{
    [SerializeField] private ScreenGarageStatusCar[] statuses;
    
    /// <summary>
    /// statuses needs at least two entries: index 0 is the damage indicator and index 1 is the
    /// temperature indicator.
    /// </summary>
    private ScreenGarageStatusCar damageStatus { get { return statuses[0]; } }
    private ScreenGarageStatusCar temperatureStatus { get { return statuses[1]; } }

    private bool isDamaged;
    private bool isTemerature;

    public bool IsDamaged { get { return isDamaged; } }
    public bool IsTemerature { get { return isTemerature; } }
    
    public void UpdateIndicatorsPanel()
    {
        var playerCar = PlayerData.CarInformation.CurrentCar;
        // The car counts as damaged when its most damaged part has any damage above zero.
        isDamaged = PlayerData.CarInformation.FindMaxDamagePart(playerCar.CarType) > 0.0f;
        damageStatus.SetStatus(isDamaged);
        damageStatus.SetActiveButtons(isDamaged);

        isTemerature = PlayerData.CarInformation.CurrentCar.isTemperatureOutOfLimits;
        temperatureStatus.SetStatus(isTemerature);
        // When the car is both damaged and overheated, only the damage indicator's buttons are
        // active.
        temperatureStatus.SetActiveButtons(!isDamaged && isTemerature);
    }
}
