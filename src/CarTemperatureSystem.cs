/*
 * Tracks the current car's engine temperature as a fraction from 0 to 1 and stores it in that
 * car's CarInformation. Update heats the engine while gas is pressed, from steep pitch, low gear
 * and dirt, and requests passive cooling every frame. Every change passes through AddTemperature,
 * which scales and clamps it, and then through RefreshCurrentTemperature, which notifies listeners
 * and handles reaching 1. Overheating flags the car, activates CoolDownTemperatureSystem and fails
 * the current task.
 */
using System;
using UnityEngine;

public class CarTemperatureSystem : MonoBehaviour
{
    public Action<float> OnAddTemperatureAction;

    private RCC_CarControllerV3 _rccCarControllerV3;
    private OffroadCarController _offroadCarController;
    private Transform _transform;
    private IBoosterStatStateControl antifreezeStat;

    float currrentTemperature;

    CarInformation currentCar;

    /// <summary>
    /// Raw deltas requested this frame, before the company coefficient is applied; Update zeroes it
    /// first.
    /// </summary>
    float temperatureChangePerFrame;
    public float TemperatureChangePerFrame { get { return temperatureChangePerFrame; } }

    float temperatureCoefFromCompany = 1;

    float maxXAngle = 15, //Больше чем, добавить температуру
    xAngleStep = 0.01f, //Добавлять на каждый градус возвышенности
    temperatureByAngle = 0.01f, //Добавлять каждую секунду если больше чем, и на кажды градус вычесть 1%
    temperatureByLowDirt = 0.01f, //Добавлять каждый кадр если первая передачая и в грязи, или если не в первой и не в грязи
    temperatureByLow = 0.005f; //Добавлять каждый кадр если включена первая передача


    private void Start()
    {
        if(PlayerData.Instance.companyType == CompanyType.Extra)
        {
            temperatureCoefFromCompany = PlayerData.Instance.selectedCompanyMissionsSettings.temperatureCoef;
        }

        _rccCarControllerV3 = gameObject.GetComponent<RCC_CarControllerV3>();
        _offroadCarController = gameObject.GetComponent<OffroadCarController>();
        _transform = this.transform;
        ResetCarTemperature();
        antifreezeStat = new AntifreezeStat();
    }

    public void ResetCarTemperature()
    {
        currentCar = PlayerData.CarInformation.CurrentCar;
        RefreshCurrentTemperature(currentCar.temperature);
    }

    public void CooldDown()
    {
        currentCar = PlayerData.CarInformation.CurrentCar;

        PlayerData.CarInformation.CooldownCar(currentCar.CarType);

        RefreshCurrentTemperature(currentCar.temperature);
    }

    void RefreshCurrentTemperature(float value)
    {
        currrentTemperature = value;

        if (OnAddTemperatureAction != null)
            OnAddTemperatureAction(currrentTemperature);

        // The flag makes the overheat handling run once per overheat, and
        // CoolDownTemperatureSystem clears it when the car cools to 0. Listeners are notified
        // before this clamp.
        if (currrentTemperature >= 1f && !currentCar.isTemperatureOutOfLimits)
        {
            currrentTemperature = 1f;
            TemperatureOutOfLimits();
        }
        currentCar.temperature = currrentTemperature;
    }

    void AddTemperature(float value)
    {
        // While the antifreeze booster is active, every change is ignored, passive cooling
        // included.
        if (antifreezeStat != null && antifreezeStat.CurStatState)
            return;

        // Example: at 0.5 with a delta of 0.02 and a coefficient of 1.5, the result is 0.53.
        float result = currrentTemperature + value * temperatureCoefFromCompany;
        
        if (result > 1f)
        {
            result = 1f;
        }
        else if (result < 0f)
        {
            result = 0f;
        }

        RefreshCurrentTemperature(result);

        temperatureChangePerFrame += value;
    }

    private void Update()
    {
        temperatureChangePerFrame = 0;

        if(_rccCarControllerV3.gasInput > 0.1f)
        {
            if (_rccCarControllerV3.FrontLeftWheelCollider.IsGrounded)
            {
                float xAngle = transform.eulerAngles.x;

                // eulerAngles.x lies in 0..360; this makes it signed, so 350 becomes -10.
                if (xAngle > 180f)
                {
                    xAngle -= 360;
                }

                // Example: a pitch of -20 adds 0.01 + 0.01 × 35 × 0.01 = 0.0135 per second.
                if (xAngle < -maxXAngle)
                {
                    //Критические углы
                    AddTemperature((temperatureByAngle + temperatureByAngle * (maxXAngle - xAngle) * xAngleStep) * Time.deltaTime);
                }
            }

            // Together with the next block, low gear on firm ground heats by 0.015 per second, low
            // gear in dirt by 0.005, and a higher gear in dirt by 0.01.
            if (_offroadCarController.lowGear && !_offroadCarController.InDirt || !_offroadCarController.lowGear && _offroadCarController.InDirt)
            {
                //На низкой без грязи
                //Не на низкой в грязи
                AddTemperature(temperatureByLowDirt * Time.deltaTime);
            }

            if (_offroadCarController.lowGear)
            {
                //На нижней передаче
                AddTemperature(temperatureByLow * Time.deltaTime);
            }
        }

        // At coefficient 1 and 600 seconds to full cooldown, a full engine cools to 0 in ten
        // minutes if nothing heats it.
        AddTemperature(-(1 / Singleton<CoolDownTemperatureSystem>.Instance.TimeToFullCoolDown) * Time.deltaTime);
    }

    void TemperatureOutOfLimits()
    {
        CarInformation carInformation = PlayerData.CarInformation.CurrentCar;

        carInformation.temperature = 1;
        carInformation.isTemperatureOutOfLimits = true;
        Singleton<CoolDownTemperatureSystem>.Instance.SetActiveSystem(true);

        // The mission condition is failed only outside the menu scene; the task is failed in every
        // case.
        if(!Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition11_HotEngine);
        }

        Singleton<AudioController>.Instance.PlayCarTemperatureOutOfLimits();

        GameManager.Instance.SetCauseDeath(CauseOfDeathEnum.TemperatureOutOfLimit);
        Singleton<MapMissions>.Instance.CurrentMission.CurrentTask.FinishTask(false);
    }

    [ContextMenu("Add50Temperature")]
    void Add50Temperature()
    {
        AddTemperature(0.5f);
    }
}
