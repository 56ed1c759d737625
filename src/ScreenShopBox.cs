/*
 * Shows the box shop: the header buttons close this screen or swap it for the settings screen, and
 * Start fills one BoxButton per box in PlayerData.BoxsConfig with localized name and description,
 * cost, sprite, type, ad-cost flag and the ScreenOpenBox screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShopBox : ScreenGUI
{
    [Header("Head")]
    [SerializeField] private Button _backButton;
    [SerializeField] private Button _optionButton;
    [SerializeField] private Button _playerProfileButton;

    [Space]
    [SerializeField] private List<BoxButton> boxButtons = new List<BoxButton>();

    private void Start()
    {
        _optionButton.onClick.RemoveAllListeners();
        _optionButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            _controller.showScreen<ScreenSetting>(true);
            Singleton<AudioController>.Instance.PlayTap();
        });
        
        _backButton.onClick.RemoveAllListeners();
        _backButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            Singleton<AudioController>.Instance.PlayTap();
        });

        // The profile button stays visible but cannot be pressed on this screen.
        _playerProfileButton.interactable = false;

        // Indexes boxButtons by box position, so the list needs at least as many buttons as
        // BoxsList has boxes, or boxButtons[i] throws.
        for (int i=0;i< PlayerData.BoxsConfig.BoxsList.Count;i++)
        {
            Box currentBox = PlayerData.BoxsConfig.BoxsList[i];
            boxButtons[i].Init(GM.Localization.LocalizationService.Instance.GetTextByKey(currentBox.NameBox), currentBox.CostBox,
                currentBox.ImageBoxSprite, GM.Localization.LocalizationService.Instance.GetTextByKey(currentBox.DescriptionBox), currentBox.TypeBox, currentBox.isAdsCost, _controller.FindScreen<ScreenOpenBox>().GetComponent<ScreenOpenBox>());
        }
    }
}
