/*
 * Drives a selectable company card whose look follows its locked and available state. A click
 * plays a tap sound and calls the action passed to SetData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ExtraCompanyButton : MonoBehaviour
{
	[SerializeField] private Button selectButton;
	[SerializeField] private Text titleText;
	[SerializeField] private Text conditionText;
	[SerializeField] private Image backImage;
	[SerializeField] private Image glowImage;
	[SerializeField] private GameObject lockGO;
	
	private Action onSelectButtonAction;
	
	public void SetData(Action onSelectButtonAction, string title, string condition, Sprite backSprite, bool isAvailable, bool isLock)
	{
		this.onSelectButtonAction = onSelectButtonAction;
		titleText.text = title;
		lockGO.gameObject.SetActive(isLock);
		// The condition text appears only for an entry that is unlocked but unavailable. Locked
		// entries and available entries show none.
		conditionText.text = isLock ? string.Empty : !isAvailable ? condition : string.Empty;
		backImage.sprite = backSprite;
		glowImage.gameObject.SetActive(!isLock && isAvailable);

		// Locked or unavailable cards are only tinted with the disabled color. The button stays
		// clickable and the action still runs.
		if (isLock || !isAvailable)
		{
			selectButton.image.color *= selectButton.colors.disabledColor;
		}
	}


	private void Start()
	{
		selectButton.onClick.AddListener(OnSelectButtonClick);
	}

	private void OnSelectButtonClick()
	{
		Singleton<AudioController>.Instance.PlayTap();
		onSelectButtonAction?.Invoke();
	}
}
