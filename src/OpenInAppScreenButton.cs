/*
 * A button that opens the in-app screen on the section set in the inspector; at start it is
 * interactable only in debug builds, and it is enabled once the purchaser is initialized.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class OpenInAppScreenButton : MonoBehaviour
{
    [SerializeField]
    private InAppSectionType type;

    private Button m_Button;
    private bool isEnabled;

    // Start is called before the first frame update
    void Start()
    {
        m_Button = GetComponent<Button>();

        m_Button.onClick.AddListener(OpenInApp);

        m_Button.interactable = Debug.isDebugBuild;
    }

    private void OpenInApp()
    {
        MenuController.Instance.GuiController.FindScreenWithCast<ScreenInApps>().sectionType = type;
        MenuController.Instance.GuiController.FindScreenWithCast<ScreenInApps>().Show();
    }

    // Update is called once per frame
    void Update()
    {
        // isEnabled stops this check after the first success; until then it is polled every frame.
        if(!isEnabled && Purchaser.Instance.IsInitialized())
        {
            isEnabled = true;
            m_Button.interactable = true;
        }
    }
}
