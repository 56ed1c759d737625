/*
 * Mission dialogue popup that shows queued description lines one per close click, each with its
 * quest giver's portrait. While the popup is enabled, the current car's engine is stopped and the
 * winch button is hidden, and both are restored on disable. After the last line, closing returns
 * to ScreenGame and starts the current task's timer if it has one. Init must be called before
 * Show, since Show reads the list it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ScreenPopupMission : ScreenGUI
{
    [SerializeField] private Text MissionText;
    [SerializeField] private Image QuestGiverImage;
    [SerializeField] private Button CloseButton;

    private RCC_CarControllerV3 currentCar;
    List<TextMissionInformation> _missionInformation;


    /// <summary>
    /// The engine is only stopped when a car has been set.
    /// </summary>
    private void OnEnable() {        
        if (currentCar != null)
            currentCar.KillEngine();
        _controller.FindScreen<WinchButton>().Hide();
    }
    private void OnDisable() {        
        if (currentCar != null)
            currentCar.StartEngine();            
        _controller.showScreen<WinchButton>();        
    }

    /// <summary>
    /// Copies the list so the removals done in Show do not change the caller's list.
    /// </summary>
    public void Init(List<TextMissionInformation> missionInformation) {
        _missionInformation = new List<TextMissionInformation>(missionInformation);
    }
    public override void Show() {
        base.Show();
        // With several lines, the click handler removes the shown line and calls Show again. For
        // lines A, B, C: A is shown, a click removes A and shows B, and a click removes B, leaving
        // C for the single-line branch.
        if (_missionInformation.Count > 1) {
            ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description));
            
                CloseButton.onClick.RemoveAllListeners();
                CloseButton.onClick.AddListener(() => {
                    ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description));
                    _missionInformation.RemoveAt(0);
                    AudioController.Instance.PlayTap();
                    Show();   
                });            
        } else if (_missionInformation.Count == 1) {
            ShowText(_missionInformation[0].QuestGiverType, GM.Localization.LocalizationService.Instance.GetTextByKey(_missionInformation[0].Description), true);            
                CloseButton.onClick.RemoveAllListeners();
                CloseButton.onClick.AddListener(() => {
                    GameManager.Instance.GuiController.showScreen<ScreenGame>(false);
                    AudioController.Instance.PlayTap();
                    var activeTimer = MapMissions.Instance.CurrentMission.CurrentTask.TimerBehaviour;
                    if (activeTimer != null) {
                        activeTimer.isStartTimer = true;
                    }
                });            
        }
        else {
            GameManager.Instance.GuiController.showScreen<ScreenGame>(false);
            var activeTimer = MapMissions.Instance.CurrentMission.CurrentTask.TimerBehaviour;
            if (activeTimer != null) {
                activeTimer.isStartTimer = true;
            }        
        }
    }

    public void ShowText(QuestGiverTypeEnum questGiverType, string text, bool isEndText = false) {
        // Empty text leaves the previous line and portrait shown. First throws if no quest giver
        // matches the type.
        if (string.IsNullOrEmpty(text))
            return;
        MissionText.text = text;
        QuestGiverImage.sprite = PlayerData.QuestGivers.QuestGiverInformationsList.First(quest => quest.QuestGiverType == questGiverType).QuestGiverSprite;
    }
}
