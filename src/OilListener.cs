/*
 * Shows fuel as current over maximum in the Text on the same object, refreshing it on every enable
 * and on every oil change that PlayerData reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class OilListener : MonoBehaviour
{
    private Text valueText;

    private void Awake()
    {
        valueText = GetComponent<Text>();
    }

    private void Start()
    {
        // Subscribed in Start and removed only in OnDestroy, so updates keep arriving while the
        // object is disabled.
        PlayerData.Instance.AddChangeOilActoin(ChangeOil);
    }

    private void OnEnable()
    {
        SetTextValue(PlayerData.Instance.Oil);
    }

    private void OnDestroy()
    {
        if (PlayerData.Instance)
        {
            PlayerData.Instance.RemoveChangeOilActoin(ChangeOil);
        }
    }

    private void ChangeOil(int oldOil, int newOil)
    {
        SetTextValue(newOil);
    }

    private void SetTextValue(int newValue)
    {
        // Example: Oil 3 and MaxOil 10 display as 3/10; MaxOil is read again on each update.
        valueText.text = $"{newValue}/{PlayerData.Instance.MaxOil}";
    }
}
