// Stand-in for RCC_UIController (car physics asset): a touch control of the mobile buttons (the gas
// pedal), pressed while the player's finger is down on it.
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool pressing;

    public void OnPointerDown(PointerEventData eventData) { pressing = true; }

    public void OnPointerUp(PointerEventData eventData) { pressing = false; }
}
