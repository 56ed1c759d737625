/*
 * Holds the mission dialog's text, portrait and close button for other scripts, and localizes its
 * button label once on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPanel : MonoBehaviour
{
    [SerializeField] Text _buttonText;
    [SerializeField] string _keyButtonLocalization;
    public Text MissionText;
    public Image QuestGiverImage;
    public Button CloseButton;

    void Start() 
    {
         _buttonText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyButtonLocalization);
    }
}
