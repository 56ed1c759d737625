/*
 * A button that opens the in-app screen on either the packs or the special-offer section. It
 * starts interactable only when debug functions are on, and it is enabled for good once the
 * purchaser reports initialization.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class OpenInAppPackScreenButton : MonoBehaviour
{
    private Button m_Button;
    private bool isEnabled;

    // Start is called before the first frame update
    void Start()
    {
        m_Button = GetComponent<Button>();

        m_Button.onClick.AddListener(OpenInApp);

        m_Button.interactable = PlayerData.IsNeedDebugFunsctions;
    }

    private void OpenInApp()
    {
        ScreenInApps screenInApps = MenuController.Instance.GuiController.FindScreenWithCast<ScreenInApps>();
        screenInApps.Load();
        // isSpecialLocked is read after Load has run; a locked special offer sends the player to
        // Packs instead.
        screenInApps.sectionType = screenInApps.isSpecialLocked ? InAppSectionType.Packs : InAppSectionType.SpecialOffer;
        MenuController.Instance.GuiController.FindScreenWithCast<ScreenInApps>().Show();
    }

    // Update is called once per frame
    void Update()
    {
        if(!isEnabled && Purchaser.Instance.IsInitialized())
        {
            isEnabled = true;
            m_Button.interactable = true;
        }
    }
}
