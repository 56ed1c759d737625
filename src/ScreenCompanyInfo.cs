/*
 * Dialog describing one company. SetScreen fills the image, name, description and optional
 * condition panel, decides whether the go-to-request button shows, and stores the close and
 * request callbacks. Each button plays a tap and then runs its stored callback. The screen never
 * hides itself, so closing depends on onCloseButtonClickAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ScreenCompanyInfo : ScreenGUI
{
    [SerializeField] private Image mainImage;
    [SerializeField] private Text nameText;
    [SerializeField] private Text descriptionText;
    [SerializeField] private GameObject conditionPanelGO;
    [SerializeField] private Text conditionText;
    [SerializeField] private Button closeButton;
    [SerializeField] private Button goToRequestButton;

    private Action onCloseButtonClickAction;
    private Action onGoToRequestButtonClickAction;

    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClick);
        goToRequestButton.onClick.AddListener(GoToRequestButtonClick);
    }

    public void SetScreen(Sprite mainSprite, string name, string description, bool isNeedCondition, string condition,
        Action onCloseButtonClickAction, bool isNeedGoToRequestButton, Action onGoToRequestButtonClickAction)
    {
        mainImage.sprite = mainSprite;
        nameText.text = name;
        descriptionText.text = description;
        conditionPanelGO.SetActive(isNeedCondition);
        // The condition text is written even when its panel is hidden.
        conditionText.text = condition;
        this.onCloseButtonClickAction = onCloseButtonClickAction;
        goToRequestButton.gameObject.SetActive(isNeedGoToRequestButton);
        this.onGoToRequestButtonClickAction = onGoToRequestButtonClickAction;
    }

    private void CloseButtonClick()
    {
        Singleton<AudioController>.Instance.PlayTap();
        // With a null callback, the click only plays the tap sound.
        if (onCloseButtonClickAction != null)
        {
            onCloseButtonClickAction();
        }
    }

    private void GoToRequestButtonClick()
    {
        Singleton<AudioController>.Instance.PlayTap();
        if (onGoToRequestButtonClickAction != null)
        {
            onGoToRequestButtonClickAction();
        }
    }
}
