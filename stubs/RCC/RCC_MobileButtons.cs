// Stand-in for RCC_MobileButtons (car physics asset): the touch controls; the gas pedal feeds the
// gasInput of the cars the player controls (1 while held, else 0). The game added the tyre
// pressure scrollbar (tireReleaseScrollbar, 1 = fully inflated).
using UnityEngine;
using UnityEngine.UI;

public class RCC_MobileButtons : MonoBehaviour
{
    public RCC_UIController gasButton;
    public Scrollbar tireReleaseScrollbar;

    private void Update()
    {
        foreach (var car in FindObjectsOfType<RCC_CarControllerV3>())
        {
            if (car.canControl) car.gasInput = gasButton.pressing ? 1f : 0f;
        }
    }
}
