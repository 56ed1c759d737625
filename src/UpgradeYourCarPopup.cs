/*
 * Popup suggesting a car upgrade. SetCarSprite stores the upgrade info and shows the first upgrade
 * image of its first car type. The garage button sets the open-garage flag and calls
 * GameManager.Menu, while No only hides the popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeYourCarPopup : ExtraPopup
{
	[SerializeField]
	private Button noButton;
	[SerializeField]
	private Button garageButton;
    [SerializeField]
    private Image upgradeImage;

	private UpgradesInformation upgradeInfo;

	public void Start ()
	{
		noButton.onClick.AddListener (NoButtonClick);
		garageButton.onClick.AddListener (GarageButtonClick);
	}
    
	public void SetCarSprite (UpgradesInformation upgradeInfo)
	{
		this.upgradeInfo = upgradeInfo;

        upgradeImage.sprite = upgradeInfo.UpgradesCarTypeInformationList[0].UpgradeInformationsList[0].ImageUpgrade;
    }

	private void NoButtonClick ()
	{
		Hide ();
	}

	private void GarageButtonClick ()
	{
		PlayerData.IsOpenGarageGui = true;
		GameManager.Instance.Menu ();
	}
}
