/*
 * Base popup: Show and Hide toggle the popupGO object, and type lets the controller pick the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraPopup : MonoBehaviour
{
    public ExtraPopupType type;

    [SerializeField]
    private GameObject popupGO;

    public void Hide()
    {
        popupGO.SetActive(false);
    }

    public virtual void Show()
    {
        popupGO.SetActive(true);
    }
}
