/*
 * Applies the car's chosen upgrades to its models and driving controllers. Start reads which
 * engine, suspension, wheel and rack variant is current for the player's car and passes them to
 * Init. Init records them and, for each type, looks up the upgrade value for the car class in
 * SettingUpgrades before calling SetUpgrade. SetUpgrade shows the matching models, stores the
 * value, raises max speed above the car's base for the engine, and moves wheel colliders through
 * PartCarSuspension for suspension. Evacuatable cars always show the first model of each type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Groups all selectable variants of one upgrade type.
/// </summary>
[Serializable]
public class CarUpgradeParts
{
    public TypeUpgradeEnum TypeUpgrade;
    public List<CarUpgradePart> UpgradeObjects;
}

/// <summary>
/// One variant: its name, its value and the scene objects shown when it is selected.
/// </summary>
[Serializable]
public class CarUpgradePart
{
    public string Name;
    public NameUpgradeEnum NameUpgrade;
    public float ValueUpgrade;
    public List<GameObject> UpgradeObject;
}

public class CarUpgardeSystem : MonoBehaviour
{
    public List<CarUpgradeParts> UpgradePartes;

    private RCC_CarControllerV3 _rccCarControllerV3;
    private OffroadCarController _offroadCarController;

    /// <summary>
    /// Maps each upgrade type to the variant now selected; SetSuspension reads it, so it must be
    /// filled before any suspension is applied.
    /// </summary>
    private Dictionary<TypeUpgradeEnum, NameUpgradeEnum> _currentUpgrade;

    private bool isForEvacuate;

    private void Start()
    {
        isForEvacuate = GetComponent<EvacuatableObject>();
        _rccCarControllerV3 = GetComponent<RCC_CarControllerV3>();
        _offroadCarController = GetComponent<OffroadCarController>();
        var car = PlayerData.CarInformation.CurrentCar;
        // First throws if the car has no entry for a type or no variant flagged IsCurrent.
        var engine = car.InformationCarUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Engine)
            .UpgradeParts.First(part => part.IsCurrent);
        var suspension = car.InformationCarUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Suspension)
            .UpgradeParts.First(part => part.IsCurrent);
        var buses = car.InformationCarUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Buses).UpgradeParts
            .First(part => part.IsCurrent);
        var racks = car.InformationCarUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Racks).UpgradeParts
            .First(part => part.IsCurrent);
        Init(engine.NameUpgrade, suspension.NameUpgrade, buses.NameUpgrade, racks.NameUpgrade);
    }

    /// <summary>
    /// The names must exist in the settings for the current car class, otherwise the First lookups
    /// below throw.
    /// </summary>
    public void Init(NameUpgradeEnum nameEngine, NameUpgradeEnum nameSuspension, NameUpgradeEnum nameBuses,
        NameUpgradeEnum nameRacks)
    {
        _currentUpgrade = new Dictionary<TypeUpgradeEnum, NameUpgradeEnum>();
        _currentUpgrade.Clear();
        _currentUpgrade.Add(TypeUpgradeEnum.Engine, nameEngine);
        _currentUpgrade.Add(TypeUpgradeEnum.Suspension, nameSuspension);
        _currentUpgrade.Add(TypeUpgradeEnum.Buses, nameBuses);
        _currentUpgrade.Add(TypeUpgradeEnum.Racks, nameRacks);


        // Each value is found by type, then car class, then variant name; suspension is applied
        // last.
        SetUpgrade(TypeUpgradeEnum.Engine, nameEngine,
            PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Engine)
                .UpgradesCarTypeInformationList
                .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
                .UpgradeInformationsList.First(part => part.NameUpgrade == nameEngine).ValueUpgrade);

        SetUpgrade(TypeUpgradeEnum.Buses, nameBuses,
            PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Buses)
                .UpgradesCarTypeInformationList
                .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
                .UpgradeInformationsList.First(part => part.NameUpgrade == nameBuses).ValueUpgrade);
        SetUpgrade(TypeUpgradeEnum.Racks, nameRacks,
            PlayerData.SettingUpgrades.SettingUpgrades.First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Racks)
                .UpgradesCarTypeInformationList
                .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
                .UpgradeInformationsList.First(part => part.NameUpgrade == nameRacks).ValueUpgrade);
        SetUpgrade(TypeUpgradeEnum.Suspension, nameSuspension,
            PlayerData.SettingUpgrades.SettingUpgrades
                .First(upgrade => upgrade.TypeUpgrade == TypeUpgradeEnum.Suspension)
                .UpgradesCarTypeInformationList
                .First(classCar => classCar.ClassCar == PlayerData.CarInformation.CurrentCar.CarClass)
                .UpgradeInformationsList.First(part => part.NameUpgrade == nameSuspension).ValueUpgrade);
        SetSuspension();
    }

    public void SetUpgrade(TypeUpgradeEnum typeUpgrade, NameUpgradeEnum nameObject, float valueUpgrade)
    {
        // FindIndex gives -1 when no group has this type, and the indexing below would then throw.
        int index = UpgradePartes.FindIndex(parts => parts.TypeUpgrade == typeUpgrade);
        bool isInitialized = false;
        foreach (var upgradeObjects in UpgradePartes[index].UpgradeObjects)
        {
            // A car for evacuation shows only the first part of each kind, switched on below.
            var isShown = !isForEvacuate && upgradeObjects.NameUpgrade == nameObject;
            if (isShown)
            {
                isInitialized = true;
            }

            foreach (var objectModel in upgradeObjects.UpgradeObject)
            {
                objectModel.SetActive(isShown);
            }

            // Only the selected variant's stored value is replaced; the others keep theirs.
            upgradeObjects.ValueUpgrade = upgradeObjects.NameUpgrade == nameObject ? valueUpgrade : upgradeObjects.ValueUpgrade;
        }

        // If no variant matched the name, or the car is evacuatable, the first variant's objects
        // are switched on so the car is never left without a model of this type.
        if (!isInitialized || isForEvacuate)
        {
            if (UpgradePartes[index].UpgradeObjects.Count > 0 && UpgradePartes[index].UpgradeObjects[0].UpgradeObject.Count > 0)
            {
                foreach (var objectModel in UpgradePartes[index].UpgradeObjects[0].UpgradeObject)
                {
                    objectModel.SetActive(true);
                }
            }
        }

        switch (typeUpgrade)
        {
            case TypeUpgradeEnum.Engine:
                //RCC
                _rccCarControllerV3.maxspeed = PlayerData.CarInformation.CurrentCar.BasicMaxSpeed + valueUpgrade;
                //Offroad
                _offroadCarController.OriginalMaxSpeed = PlayerData.CarInformation.CurrentCar.BasicMaxSpeed + valueUpgrade;
                break;
            case TypeUpgradeEnum.Suspension:
                SetSuspension();
                break;
            case TypeUpgradeEnum.Buses:
                SetBuses();
                break;
            // Racks change only which models are visible.
            case TypeUpgradeEnum.Racks:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(typeUpgrade), typeUpgrade, null);
        }
    }

    [ContextMenu("SetSuspension")]
    private void SetSuspension()
    {
        // Picks the selected suspension variant, or the first one when none matches or the car is
        // evacuatable, and lets the PartCarSuspension on its first object move the wheel colliders
        // to that model's anchors.
        var currentUpgrade = UpgradePartes.First(parts => parts.TypeUpgrade == TypeUpgradeEnum.Suspension);
        var currentSuspension = currentUpgrade.UpgradeObjects
            .FirstOrDefault(part => part.NameUpgrade == _currentUpgrade[TypeUpgradeEnum.Suspension]);
        if (currentSuspension == null || isForEvacuate)
        {
            currentSuspension = currentUpgrade.UpgradeObjects[0];
        }

        currentSuspension.UpgradeObject[0].gameObject.GetComponent<PartCarSuspension>().Init();
    }

    [ContextMenu("SetBuses")]
    private void SetBuses()
    {
    }

    /// <summary>
    /// Editor menu helper that renames every wheel variant's objects and their children by their
    /// indexes.
    /// </summary>
    [ContextMenu("SetBusesNames")]
    private void SetBusesNames()
    {
        var currentUpgrade = UpgradePartes.FirstOrDefault(x => x.TypeUpgrade == TypeUpgradeEnum.Buses);
        if (currentUpgrade != null)
        {
            for (int i = 0; i < currentUpgrade.UpgradeObjects.Count; i++)
            {
                var wheelContainer = currentUpgrade.UpgradeObjects[i];
                for (int j = 0; j < wheelContainer.UpgradeObject.Count; j++)
                {
                    // Object j of variant i becomes WheelModelRoot_i.j.
                    wheelContainer.UpgradeObject[j].gameObject.name = $"WheelModelRoot_{i}.{j}";
                    for (int k = 0; k < wheelContainer.UpgradeObject[j].transform.childCount; k++)
                    {
                        var wheelPlace = String.Empty;
                        // The child's position picks the prefix, and children after index 7 get an
                        // empty one: child 2 of object 0 in variant 1 becomes RL_WheelModel_1.0,
                        // while child 8 becomes _WheelModel_1.0.
                        switch (k)
                        {
                            case 0: wheelPlace = "FL"; break;
                            case 1: wheelPlace = "FR"; break;
                            case 2: wheelPlace = "RL"; break;
                            case 3: wheelPlace = "RR"; break;
                            case 4: wheelPlace = "RLE"; break;
                            case 5: wheelPlace = "RRE"; break;
                            case 6: wheelPlace = "RLE2"; break;
                            case 7: wheelPlace = "RRE2"; break;
                        }

                        wheelContainer.UpgradeObject[j].transform.GetChild(k).name =
                            $"{wheelPlace}_WheelModel_{i}.{j}";
                    }
                }
            }
        }
    }
}
