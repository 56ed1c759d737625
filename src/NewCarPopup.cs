/*
 * Popup announcing a newly available car. Each time it is enabled it shows the sprite of
 * PlayerData.NewAvailableCar. The garage button opens the garage for that car: directly in the
 * menu scene, or from gameplay by storing the car type, setting the open-garage flag and calling
 * GameManager.Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NewCarPopup : ExtraPopup
{
    [SerializeField]
    private Button noButton;
    [SerializeField]
    private Button garageButton;
    [SerializeField]
    private Image carImage;
    private CarInformation _carInfo;
    [SerializeField]
    private bool isMenu;

    public void Start()
    {
        noButton.onClick.AddListener(NoButtonClick);
        garageButton.onClick.AddListener(GarageButtonClick);
    }

    private void OnEnable()
    {
        _carInfo = PlayerData.NewAvailableCar;
        carImage.sprite = _carInfo.SpriteCar;
    }

    private void NoButtonClick()
    {
        Hide();

    }

    private void GarageButtonClick()
    {
        // In the menu, the selected car is switched and the displayed car is rebuilt: the old car
        // is deleted before the garage screen opens, and the new car is created after it.
        if (Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            PlayerData.CarInformation.SetUseCar(_carInfo.CarType);
            PlayerData.IsOpenGarageGui = true;
            MenuController.Instance.DeleteCar();
            MenuController.Instance.GuiController.showScreen<ScreenGarage>(false);
            MenuController.Instance.CreateCar();
        }
        else
        {
            PlayerData.carTypeForOpenGarageGui = _carInfo.CarType;
            PlayerData.IsOpenGarageGui = true;
            GameManager.Instance.Menu();
            Hide();
        }

        Hide();
    }
}
