// Stand-in for RCC_UIDashboardButton (car physics asset): a dashboard button; the gear button
// switches the controllable cars between forward (1) and reverse (-1).
using UnityEngine;

public class RCC_UIDashboardButton : MonoBehaviour
{
    public enum ButtonType
    {
        Start,
        Gear
    }

    public ButtonType _buttonType;

    public void ChangeGear()
    {
        foreach (var car in FindObjectsOfType<RCC_CarControllerV3>())
        {
            if (car.canControl) car.direction = car.direction == 1 ? -1 : 1;
        }
    }
}
