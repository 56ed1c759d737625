/*
 * Listens to PlayerData's ExtraPopupAction from Awake until OnDestroy and shows the registered
 * popup whose type matches. It can also look up popups by class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// Shows extra popups on request
/// </summary>
public class ExtraPopupsController : MonoBehaviour {
    [SerializeField]
    private List<ExtraPopup> popups = new List<ExtraPopup>();

    private void Awake()
    {
        PlayerData.Instance.ExtraPopupAction += ShowPopup;
    }

    private void OnDestroy()
    {
        PlayerData.Instance.ExtraPopupAction -= ShowPopup;
    }

    /// <summary>
    /// Shows only the first matching popup; First throws if no popup has the requested type.
    /// </summary>
    public void ShowPopup(ExtraPopupType type)
    {
        popups.First(x => x.type == type).Show();
    }

    /// <summary>
    /// Returns the first popup whose class is T or derives from T, or null.
    /// </summary>
    public T FindScreenWithCast<T>() where T : ExtraPopup
    {
        var screen = popups.Find(popup => popup is T);

        if (screen != null)
        {
            return screen as T;
        }
        else
        {
            return null;
        }
    }
}
