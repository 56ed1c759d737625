/*
 * Shows the same five part images in a menu, coloured from the stored condition of the player's
 * current car in PlayerData rather than from live damage events. Init builds the part-to-image map
 * and paints once. UpdateDisplayParts can be called later to repaint after the stored conditions
 * change, but only after Init has built the map.
 */
using GM.Localization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DisplayConditionCarInMenu : MonoBehaviour
{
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

    private Dictionary<PartCarDamageEnum, Image> displayConditionPartCar;

    public void Init()
    {
        displayConditionPartCar = new Dictionary<PartCarDamageEnum, Image>()
        {
           {PartCarDamageEnum.Engine, _engine },
           {PartCarDamageEnum.WheelFrontLeft, _wheelFrontLeft },
           {PartCarDamageEnum.WheelFrontRight, _wheelFrontRight },
           {PartCarDamageEnum.WheelBackLeft, _wheelBackLeft },
           {PartCarDamageEnum.WheelBackRight, _wheelBackRight },
        };
        UpdateDisplayParts();
    }

    public void UpdateDisplayParts()
    {
        foreach (var part in displayConditionPartCar)
        {
            // First throws if the stored part list has no entry for one of the five parts, so the
            // saved car data must contain all of them.
            UpdateDisplayPartCar(part.Key, PlayerData.CarInformation.CurrentCar.InformationCarDamages.PartInformationCarList.First(x => x.NamePart == part.Key).ConditonalPart);
        }
    }
    private void UpdateDisplayPartCar(PartCarDamageEnum partCar, float conditionPartCar)
    {
        if (displayConditionPartCar[partCar] == null) return;
        var partConditionPartCarImage = displayConditionPartCar[partCar];

        // These are the same bands as the in-game display: above 95 shows no damage, above 75 low,
        // above 35 middle, above 25 hard, and anything else breakage. For example, 50 gives the middle colour.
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
}
