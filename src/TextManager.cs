/*
 * Shows a chain of localized mission messages in one dialog panel, each with its quest giver's
 * portrait. Init copies the list so the caller's list is left intact. ShowDescription then
 * displays the head entry and rewires the close button. While more than one entry remains, closing
 * removes the head and recurses, and for the last entry closing hides the panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    [SerializeField] PopupPanel textObject;

    RCC_CarControllerV3 currentCar;
    List<TextMissionInformation> _missionInformation;

    void Start()
    { 
    }

    void OnEnable()
    {
        if (currentCar != null)
            currentCar.KillEngine();
    }

    void OnDisable()
    {
        if (currentCar != null)
            currentCar.StartEngine();
    }

    /// <summary>
    /// The list must hold at least one entry, because ShowDescription reads index 0 without a
    /// check.
    /// </summary>
    public void Init(List<TextMissionInformation> missionInformation)
    {
        _missionInformation = new List<TextMissionInformation>(missionInformation);
        ShowDescription();
    }

    void ShowDescription()
    {
        if (_missionInformation.Count > 1)
        {
            ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description));
            textObject.CloseButton.onClick.RemoveAllListeners();
            // Trace for [A, B]: A shows. Closing redraws A and removes it, leaving [B], and the
            // recursive call shows B with a close button that only hides the panel.
            textObject.CloseButton.onClick.AddListener(() =>
            {
                ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description));
                _missionInformation.RemoveAt(0);
                ShowDescription();
            });
        }
        else
        {
            ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description), true);
            textObject.CloseButton.onClick.RemoveAllListeners();
            textObject.CloseButton.onClick.AddListener(() =>
            {
                textObject.gameObject.SetActive(false);
            });
        }
    }

    public void ShowText(QuestGiverTypeEnum questGiverType, string text, bool isEndText = false)
    {
        // Empty or missing localized text leaves the panel as it was.
        if (string.IsNullOrEmpty(text)) return;

        textObject.gameObject.SetActive(true);
        textObject.MissionText.text = text;
        // First throws if no quest giver in the list has this type.
        textObject.QuestGiverImage.sprite = PlayerData.QuestGivers.QuestGiverInformationsList.First(quest => quest.QuestGiverType == questGiverType).QuestGiverSprite;
    }
}
