/*
 * Tracks the condition of a car's parts and turns collisions into part damage. At Start it loads
 * saved conditions for the current car type and subscribes to the controller's collision event.
 * Each hit is mapped by its angle to a side, the side to one part, and that part loses condition
 * scaled by speed and a company coefficient. Every change goes to the part's PartCar component and
 * to DamagePartAction, is written back to player data and reported to the current mission. A part
 * at or below the minimum raises BreakagePartAction, which fails the current task; evacuatable
 * cars skip saved state and take fixed damage.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One damageable part: its identity, the optional component that reacts to its condition, and a
/// condition that starts at 100.
/// </summary>
[Serializable]
public class CarPart
{
    public PartCarDamageEnum NamePart;
    public PartCar PartCarSystem;

    private float _conditionPart = 100;

    public float ConditionPart
    {
        get => _conditionPart;
    }

    /// <summary>
    /// Adds count to the condition with no clamping, so damage passes a negative value: 100 with
    /// count -30 gives 70; the result is then pushed to the part component.
    /// </summary>
    public void ChangeConditonPartCar(float count)
    {
        _conditionPart += count;
        UpdateCondition();
    }

    public void SetConditonPartCar(float conditon)
    {
        _conditionPart = conditon;
        UpdateCondition();
    }

    public void UpdateCondition()
    {
        // Unity null check: a part with no assigned PartCar only keeps the number.
        if (PartCarSystem)
            PartCarSystem.SetCondition(ConditionPart);
    }
}

public class CarDamageSystem : MonoBehaviour
{
    [SerializeField] private List<CarPart> _carParts;

    private float _minConditionPart;
    private RCC_CarControllerV3 _rccCarControllerV3;
    private Dictionary<SideEnum, PartCarDamageEnum> _relationSideAndPartCar;

    /// <summary>
    /// Reports the part, its new condition, and whether the change came from a collision (true) or
    /// from loading, refreshing or repair (false).
    /// </summary>
    public Action<PartCarDamageEnum, float, bool> DamagePartAction;
    public Action<PartCarDamageEnum> BreakagePartAction;

    private bool isForEvacuate;

    /// <summary>
    /// Multiplies every collision damage; stays 1 unless the player's company type is Extra.
    /// </summary>
    private float damageCoefFromCompany = 1.0f;

    private IBoosterStatStateControl carInsuranceStat;

    private void Start()
    {
        if (PlayerData.Instance.companyType == CompanyType.Extra)
        {
            damageCoefFromCompany = PlayerData.Instance.selectedCompanyMissionsSettings.damageCoef;
        }

        // True when an EvacuatableObject component is on this object; it must be set before
        // LoadConditionPartCar, which returns early for such cars.
        isForEvacuate = GetComponent<EvacuatableObject>();
        _rccCarControllerV3 = gameObject.GetComponent<RCC_CarControllerV3>();
        
        _minConditionPart = PlayerData.SettingDamage.MinimumСonditionPart;

        // Only these five sides have a part; ApplyDamage indexes this dictionary directly, so any
        // other side throws KeyNotFoundException.
        _relationSideAndPartCar = new Dictionary<SideEnum, PartCarDamageEnum>()
        {
            {SideEnum.Front, PartCarDamageEnum.Engine},
            {SideEnum.FrontLeft, PartCarDamageEnum.WheelFrontLeft},
            {SideEnum.FrontRight, PartCarDamageEnum.WheelFrontRight},
            {SideEnum.BackLeft, PartCarDamageEnum.WheelBackLeft},
            {SideEnum.BackRight, PartCarDamageEnum.WheelBackRight},
        };

        LoadConditionPartCar();
            // Loads the saved conditions a second time after one second.
            Invoke(nameof(LoadInvokekost), 1f);

        _rccCarControllerV3.CollisionAction += CollisionCar;
        BreakagePartAction += CarBreakage;

        carInsuranceStat = new CarInsuranceStat();
    }

    private void LoadInvokekost() {
        LoadConditionPartCar();
    }

    private void CarBreakage(PartCarDamageEnum partDamage) 
    {
        if (isForEvacuate)
        {
            GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.BrokenEvacuateCar);
        }
        // Any breakage fails the current task; for an evacuatable car the cause of death is set
        // first.
        Singleton<MapMissions>.Instance.CurrentMission.CurrentTask.FinishTask(false);
    }

    public void LoadConditionPartCar()
    {
        if (isForEvacuate)
        {
            return;
        }
        
        CarTypeEnum carType = PlayerData.CarInformation.CurrentCar.CarType;
        foreach (var carPart in _carParts)
        {
            // The condition comes from the saved entry with the same part name for the current car
            // type.
            carPart.SetConditonPartCar(PlayerData.CarInformation.FindDamageInformationCar(carType).PartInformationCarList
                .Find(parts => parts.NamePart == carPart.NamePart).ConditonalPart);
            if (DamagePartAction != null)
                DamagePartAction(carPart.NamePart, carPart.ConditionPart, false);
        }
    }

    /// <summary>
    /// Re-sends every current condition without changing it, for a listener that subscribed after
    /// loading.
    /// </summary>
    public void UpdateForInitializedViewer()
    {
        foreach (var carPart in _carParts)
        {
            if (DamagePartAction != null)
                DamagePartAction(carPart.NamePart, carPart.ConditionPart, false);
        }
    }

    private void CollisionCar(Vector3 pointContact)
    {
        // The contact offset is flattened to the ground plane and compared with the car's forward
        // direction about the up axis, giving a signed angle from -180 to 180 degrees that
        // SettingDamage maps to a side.
        var forward = transform.TransformDirection(Vector3.forward);
        var pointPosition = pointContact - gameObject.transform.position;
        pointPosition = new Vector3(pointPosition.x, 0, pointPosition.z);
        forward = forward * 100;
        var angle = Vector3.SignedAngle(forward, pointPosition, Vector3.up);
        ApplyDamage(PlayerData.SettingDamage.GetSide(angle),CalculationDamage());
    }

    private float CalculationDamage()
    {
        if (!isForEvacuate)
        {
            // Player car damage depends on the current speed; evacuatable cars take a flat 20, for
            // example 30 with a coefficient of 1.5.
            return PlayerData.SettingDamage.Damage(_rccCarControllerV3.speed) * damageCoefFromCompany;
        }
        else
        {
            return 20 * damageCoefFromCompany;
        }
    }

    public void KillEngine()
    {
        // Removes exactly the engine's current condition, leaving it at 0, without raising
        // breakage because isPlayerCarDamage is false.
        ApplyDamage(SideEnum.Front, _carParts.First(carPart => carPart.NamePart == PartCarDamageEnum.Engine).ConditionPart, isPlayerCarDamage: false);
    }

    private void ApplyDamage(SideEnum side, float countDamage, bool isPlayerCarDamage = true)
    {
        // While the insurance booster state is on, no damage is applied at all.
        if (carInsuranceStat != null && carInsuranceStat.CurStatState)
            return;

        PartCarDamageEnum partDamage = _relationSideAndPartCar[side];
        foreach (var carPart in _carParts)
        {
            if (carPart.NamePart == partDamage)
            {
                carPart.ChangeConditonPartCar(-countDamage);
                if (DamagePartAction != null)
                    DamagePartAction(carPart.NamePart, carPart.ConditionPart, true);
                // Breakage fires at or below the configured minimum, again on every later hit, and
                // only for player damage.
                if (carPart.ConditionPart <= _minConditionPart && BreakagePartAction != null && isPlayerCarDamage)
                    BreakagePartAction(carPart.NamePart);
            }
        }

        if (!isForEvacuate)
        {
            // Copies every part's condition, not just the damaged one, back into the saved entries
            // for this car type.
            CarTypeEnum carType = PlayerData.CarInformation.CurrentCar.CarType;
            InformationCarDamage informationCarDamage = PlayerData.CarInformation.FindDamageInformationCar(carType);
            foreach (var carPart in _carParts)
            {
                informationCarDamage.PartInformationCarList.Find(part => part.NamePart == carPart.NamePart)
                    .ConditonalPart = carPart.ConditionPart;
            }
            // Any damage marks the mission's no-damage condition as failed; a fully crashed car
            // also increments the full-crash achievement counter.
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition2_DamageCar);
            if (informationCarDamage.IsFullCrash())
            {
                Singleton<AchievementsController>.Instance.Increment(StatisticValues.FullCrashCar, 1);
            }
        }
        else
        {
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition10_DamageEvacuateCar);
        }
    }

    [ContextMenu("Repear")]
    public void RepearAllPart()
    {
        foreach (var carPart in _carParts)
        {
            carPart.SetConditonPartCar(100);
            if (DamagePartAction != null)
                DamagePartAction(carPart.NamePart, carPart.ConditionPart, false);
        }
    }
}
