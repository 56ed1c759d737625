/*
 * Opens the player profile screen through MenuController's GUIController when the Button on the
 * same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileButton : MonoBehaviour
{
    private Button m_Button;

    void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OpenProfile);
    }

    private void OpenProfile()
    {
        MenuController.Instance.GuiController.showScreen<ScreenProfilePlayer>(false);
    }
}
