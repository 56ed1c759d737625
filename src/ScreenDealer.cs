/*
 * Lists every car in PlayerData's car information as buttons in a slider. Each enable clears the
 * container, builds one CarMenuButton per car, and passes the button objects to the SliderMenu on
 * this object. UpdateInformation re-initialises the existing buttons from current data without
 * rebuilding them.
 */
using System.Collections.Generic;
using System.Linq;
using GM.Localization;
using UnityEngine;

public class ScreenDealer : MenuWithTopPanel
{
    [Header("Main")]
    [SerializeField]
    private CarMenuButton _carButtonPrefab;

    [SerializeField]
    private Transform _carButtonParent;

    [SerializeField]
    private UnityEngine.UI.ScrollRect _scrollRect;

    private readonly List<CarMenuButton> _carButtonList = new List<CarMenuButton>();

    private void Start()
    {
        {
            base.Start();
        }
    }

    private void OnEnable()
    {
        LoadDataCar();
    }

    private void LoadDataCar()
    {
        // Both the scene children and the tracked list are cleared, so a re-enable does not add a
        // second set.
        _carButtonParent.ClearContainer();
        _carButtonList.Clear();

        foreach (var car in PlayerData.CarInformation.CarInformationList)
        {
            var currentCarButton = Instantiate(_carButtonPrefab);
            currentCarButton.GetComponent<Transform>().SetParent(_carButtonParent);
            currentCarButton.transform.localScale = Vector3.one;
            currentCarButton.Init(this, car.CarType, MonoSingleton<LocalizationService>.Instance.GetTextByKey(car.NameCar), car.IsUseCar, car.IsBougth, car.CardCostCar, car.SpriteCar,
                car.isTemperatureOutOfLimits);
            _carButtonList.Add(currentCarButton);
        }

        var listForSlider = new List<GameObject>();
        foreach (var carButton in _carButtonList)
        {
            listForSlider.Add(carButton.gameObject);
        }
        // Needs a SliderMenu on the same GameObject; without one, GetComponent returns null and
        // the Init call throws.
        GetComponent<SliderMenu>().Init(listForSlider);
    }

    public void UpdateInformation()
    {
        foreach (var carButton in _carButtonList)
        {
            // Each button is matched to its car by CarType. First throws if that car is no longer
            // in the list.
            var currentCarInformation = PlayerData.CarInformation.CarInformationList.First(car => car.CarType == carButton.CarType);
            carButton.Init(this, currentCarInformation.CarType, MonoSingleton<LocalizationService>.Instance.GetTextByKey(currentCarInformation.NameCar), currentCarInformation.IsUseCar, currentCarInformation.IsBougth, currentCarInformation.CardCostCar, currentCarInformation.SpriteCar,
                currentCarInformation.isTemperatureOutOfLimits);
        }
    }
}
