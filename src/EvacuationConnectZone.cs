/*
 * Shows a one-time tutorial popup the first time the player enters this trigger. A PlayerPrefs key
 * records that it was shown, so the trigger starts disabled in later sessions.
 */
using UnityEngine;

public class EvacuationConnectZone : MonoBehaviour
{
    private bool isNeedShow;
    [SerializeField]
    private Collider m_trigger;
    private string messageKey = "EvacuationConnectZone_messageKey";

    private void Start()
    {
        // Only the key's presence is checked; its stored value is ignored.
        isNeedShow = !PlayerPrefs.HasKey(messageKey);
        m_trigger.enabled = isNeedShow;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isNeedShow && other.CompareTag("Player"))
            ShowMessage();
    }

    private void ShowMessage()
    {
        isNeedShow = false;
        m_trigger.enabled = isNeedShow;
        PlayerPrefs.SetInt(messageKey, 1);
        GameManager.Instance.GuiController.showScreen<ScreenPopupMenu>(GM.Localization.LocalizationService.Instance.GetTextByKey("Message.Evacuate.FirstTime"));
    }
}
