/*
 * Opens the settings screen as a popup when its Button is clicked, unless a replacement action has
 * been set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameOptionsButton : MonoBehaviour
{
    private Button m_Button;
    private Action newOpenOptionsAction;
    
    public bool interactable
    {
        // Returns false and ignores writes until Awake has found the Button.
        get { return m_Button ? m_Button.interactable : false; }
        set { if (m_Button) m_Button.interactable = value; }
    }

    void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OpenOptions);
    }

    void OpenOptions()
    {
        // A replacement action, once set, runs instead of opening settings. Passing null brings
        // back the default behavior.
        if (newOpenOptionsAction != null)
        {
            newOpenOptionsAction();
            return;
        }
        
        MenuController.Instance.GuiController.showScreen<ScreenSetting>(true);
    }

    public void SetNewOpenOptionsAction(Action newOpenOptionsAction)
    {
        this.newOpenOptionsAction = newOpenOptionsAction;
    }
}
