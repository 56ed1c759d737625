/*
 * Colours five dashboard images, one for the engine and one per wheel, by the condition value a
 * CarDamageSystem reports, and can show a localized damage message. Init picks the damage system:
 * the player's current car view, or, for the non-player variant, the first RCC car flagged
 * isForEvacuate, hiding the panel if there is none. It then builds the part-to-image map and
 * subscribes UpdateDisplayPartCar to DamagePartAction, so colours change as damage events arrive.
 * The information button, wired in Start, shows a general damage message only when the player's
 * car has a damaged part.
 */
using Assets.Scripts;
using GM.Localization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Init must run before any damage event reaches UpdateDisplayPartCar, because the part-to-image
/// map is built there.
/// </summary>
public class DisplayConditionCar : MonoBehaviour
{
    [Header("Switch")]
    [SerializeField] private bool isForPlayerCar = true;

    [Header("Text")]
    [SerializeField] string _keyEngineCarDamageLocalization;
    [SerializeField] string _keyWheelCarDamageLocalization;

    [Header("Image")]
    [SerializeField] Image _engine;
    [SerializeField] Image _wheelFrontLeft;
    [SerializeField] Image _wheelFrontRight;
    [SerializeField] Image _wheelBackLeft;
    [SerializeField] Image _wheelBackRight;

    [Header("Color")]
    [SerializeField] Color NoDamageColor;
    [SerializeField] Color LowDamageColor;
    [SerializeField] Color MidleDamageColor;
    [SerializeField] Color HardDamageColor;
    [SerializeField] Color BreakageDamageColor;

    [Header("Information")]
    [SerializeField] private Button _informationButton;
    [SerializeField] private string _keyCarDamageLocalization;

    private CarDamageSystem _carDamageSystem;
    private Dictionary<PartCarDamageEnum, Image> displayConditionPartCar;
    private void Start()
    {
        // Clearing first leaves ShowMessage as the button's only handler, even if listeners were
        // added in the scene.
        _informationButton.onClick.RemoveAllListeners();
        _informationButton.onClick.AddListener(ShowMessage);
    }

    public void Init()
    {
        if (isForPlayerCar)
        {
            _carDamageSystem = GameManager.Instance.CarController.CurrentCarView.GetComponent<CarDamageSystem>();
        }
        else
        {
            var cars = FindObjectsOfType<RCC_CarControllerV3>();
            // FirstOrDefault returns null when no car is flagged for evacuation, which sends
            // control to Deactivate.
            var evacuateCar = cars.FirstOrDefault(x => x.isForEvacuate);
            if (evacuateCar != null)
            {
                gameObject.SetActive(true);
                _carDamageSystem = evacuateCar.GetComponent<CarDamageSystem>();
            }
            else
            {
                Deactivate();
                return;
            }
        }

        // If the car has no CarDamageSystem, no map is built and no event is subscribed.
        if (!_carDamageSystem) return;



        displayConditionPartCar = new Dictionary<PartCarDamageEnum, Image>()
        {
           {PartCarDamageEnum.Engine, _engine },
           {PartCarDamageEnum.WheelFrontLeft, _wheelFrontLeft },
           {PartCarDamageEnum.WheelFrontRight, _wheelFrontRight },
           {PartCarDamageEnum.WheelBackLeft, _wheelBackLeft },
           {PartCarDamageEnum.WheelBackRight, _wheelBackRight },
        };
        _carDamageSystem.DamagePartAction += UpdateDisplayPartCar;

        // Only the evacuation car's display is reset to the undamaged colour; the player's images
        // keep their colours until the next damage event.
        if (!isForPlayerCar)
        {
            foreach (var part in displayConditionPartCar)
            {
                part.Value.color = NoDamageColor;
            }
        }
    }
    public void Deactivate() => gameObject.SetActive(false);
    public void UpdateDisplayPartCar(PartCarDamageEnum partCar, float conditionPartCar, bool DisplayMessage)
    {
        // Unity's null comparison skips parts whose Image is unassigned or destroyed; a part
        // missing from the map would throw instead.
        if (displayConditionPartCar[partCar] == null) return;
        var partConditionPartCarImage = displayConditionPartCar[partCar];
        // Engine damage has its own message key; all four wheels share the wheel key.
        if (DisplayMessage)
        {
            var message = partCar == PartCarDamageEnum.Engine ? LocalizationService.Instance.GetTextByKey(_keyEngineCarDamageLocalization) : LocalizationService.Instance.GetTextByKey(_keyWheelCarDamageLocalization);
            GameManager.Instance.PanelInformation.Show(message);
        }


        // Bands are checked from the top: for example 80 fails the first test and passes the
        // second, giving the low-damage colour; 30 gives the hard-damage colour; 25 or less gives the
        // breakage colour.
        if (conditionPartCar > 95)
        {
            partConditionPartCarImage.color = NoDamageColor;
        }
        else if (conditionPartCar > 75)
        {
            partConditionPartCarImage.color = LowDamageColor;
        }
        else if (conditionPartCar > 35)
        {
            partConditionPartCarImage.color = MidleDamageColor;
        }
        else if (conditionPartCar > 25)
        {
            partConditionPartCarImage.color = HardDamageColor;
        }
        else
        {
            partConditionPartCarImage.color = BreakageDamageColor;
        }
    }


    private void ShowMessage()
    {
        // The message shows only when the player's current car has a positive maximum part damage;
        // on an undamaged car the button does nothing.
        if (PlayerData.CarInformation.FindMaxDamagePart(PlayerData.CarInformation.CurrentCar.CarType) > 0)
            GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyCarDamageLocalization));

    }
}
