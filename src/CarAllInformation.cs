/*
 * Holds the designer-edited list of every car and the player's state for each one: owned, in use,
 * damage per part, upgrades, tuning and temperature. The asset's methods find cars by type, card
 * name or index and change that state in place. Shop, repair and mission-check flows call them.
 * SetUseCar, BuyCar and ReturnToLastBoughtedCarInUse share the flag "is in use", and the asset
 * keeps at most one car marked with it. The delivery and company checks read CurrentCar and open a
 * localized popup built from CarMessages whenever they return false.
 */
using System;
using System.Collections.Generic;
using GM.Localization;
using Assets.Scripts.MenuGui.MainGuiMenu;
using System.Linq;
using UnityEngine;


[CreateAssetMenu(fileName = "CarInformation", menuName = "Data/CarInformation")]
public class CarAllInformation : ScriptableObject
{
    /// <summary>
    /// The order of this list matters: Clear makes entry 0 the owned, selected default car, and
    /// GetCarByIndex and GetIndexCurrentCar work with positions in it.
    /// </summary>
    [Header("Information Car")] public List<CarInformation> CarInformationList;

    [Header("For Messages")]

    public CarMessages carMessages;
    
    /// <summary>
    /// ×òîáû ïîíèìàòü êàêîé ìàøèíîé ïîëüçîâàòûñÿ ïîñëå äåìîíñòðàöèè â ìàãàçèíå.
    /// </summary>
    private CarInformation lastBoughtedCarInUse;
    /// <summary>
    /// Set the first time an unowned car is previewed, so later previews keep the owned car
    /// remembered in lastBoughtedCarInUse instead of overwriting it with a preview car.
    /// </summary>
    private bool isHavelashBoughtCar = false;

    /// <summary>
    /// Get car
    /// </summary>
    public CarInformation GetCarOfType(CarTypeEnum carType)
    {
        // Returns null when no car has this type; CooldownCar checks for that, but
        // FindInformationUpgradeCar and FindInformationTuningCar need the type to exist.
        return CarInformationList.FirstOrDefault(car => car.CarType == carType);
    }

    /// <summary>
    /// Current Car info
    /// </summary>
    public CarInformation CurrentCar
    {
        // Computed again on every read, so it reflects the flags at that moment; null when no car
        // is marked in use.
        get { return CarInformationList.FirstOrDefault(car => car.IsUseCar); }
    }

    /// <summary>
    /// Get Index Car
    /// </summary>
    public int GetIndexCurrentCar(CarTypeEnum carType)
    {
        // FindIndex gives -1 when the type is not in the list.
        return CarInformationList.FindIndex(car => car.CarType == carType);
    }

    /// <summary>
    /// Get Car
    /// </summary>
    /// <param name="id">ID</param>
    public CarInformation GetCarByIndex(int id)
    {
        // Raises ArgumentOutOfRangeException when id is outside 0..Count-1, so callers must pass a
        // valid position.
        return CarInformationList[id];
    }

    /// <summary>
    /// Ïîëó÷àåò ìàøèíó ïî åå èìåíè êàðòî÷êè
    /// </summary>
    /// <param name="NameCard">Èìÿ êàðòî÷êè</param>
    /// <returns>ñîîòâåñòâóþùàÿ ìàøèíà</returns>
    public CarInformation GetCarByCardName(string NameCard)
    {
        // string.Equals compares ordinally and case-sensitively; returns null when no card name
        // matches.
        return CarInformationList.FirstOrDefault(car => car.NameCard.Equals(NameCard));
    }

    /// <summary>
    /// Get Damage car
    /// </summary>
    /// <param name="carType"> carType</param>
    public InformationCarDamage FindDamageInformationCar(CarTypeEnum carType)
    {
        // The car type must be in the list, because Find returns null for a missing car before the
        // property is read; the damage object itself may still be null, which RepearCar checks.
        return CarInformationList.Find(car => car.CarType == carType).InformationCarDamages;
    }

    /// <summary>
    /// Get Upgrade car
    /// </summary>
    /// <param name="carType"> carType</param>
    /// <param name="typeUpgrade"> typeUpgrade</param>
    public InformationCarUpgrade FindInformationUpgradeCar(CarTypeEnum carType, TypeUpgradeEnum typeUpgrade)
    {
        // Returns null when the car has no upgrade entry of this type.
        return GetCarOfType(carType).InformationCarUpgrades
            .Find(upgrade => upgrade.TypeUpgrade == typeUpgrade);
    }

    /// <summary>
    /// Get Tuning car
    /// </summary>
    public InformationCarTuning FindInformationTuningCar(CarTypeEnum carType, TypeTuningEnum typeTuning)
    {
        return GetCarOfType(carType).InformationCarTunings
            .Find(tuning => tuning.TypeTuning == typeTuning);
    }

    /// <summary>
    /// Repair car
    /// </summary>
    /// <param name="carType">Car type</param>
    public void RepearCar(CarTypeEnum carType)
    {
        // Restores every part to full condition 100; unlike CooldownCar, this method does not save
        // player data itself.
        var carDamage = FindDamageInformationCar(carType);
        if (carDamage == null)
        {
            return;
        }

        foreach (var part in carDamage.PartInformationCarList)
        {
            part.ConditonalPart = 100f;
        }
    }

    /// <summary>
    /// Cooldown car
    /// </summary>
    /// <param name="carType">Car type</param>
    public void CooldownCar(CarTypeEnum carType)
    {
        var carInformation = GetCarOfType(carType);
        if (carInformation == null)
        {
            return;
        }

        // Clears the overheat flag and the temperature together and saves at once.
        carInformation.isTemperatureOutOfLimits = false;
        carInformation.temperature = 0;
        PlayerData.Instance.Save();
    }

    /// <summary>
    /// Get condition of car
    /// </summary>
    /// <param name="carType">Car type</param>
    public float ConditionDamageCar(CarTypeEnum carType)
    {
        // Adds up how much each part is missing from 100. Parts at 100, 80, 50, 100, 100 give
        // 0+20+50+0+0 = 70, so the result can exceed 100 across several parts.
        var condition = 0f;
        var informationCarDamage = FindDamageInformationCar(carType);
        foreach (var part in informationCarDamage.PartInformationCarList)
        {
            condition += 100f - part.ConditonalPart;
        }

        return condition;
    }

    /// <summary>
    /// Get Max damage of car
    /// </summary>
    /// <param name="carType"> Car Type</param>
    public float FindMaxDamagePart(CarTypeEnum carType)
    {
        // Starts at 100 so an empty part list returns 0. With parts at 80 and 50 the lowest is 50
        // and the result is 100-50 = 50.
        var condition = 100f;
        var informationCarDamage = FindDamageInformationCar(carType);
        foreach (var part in informationCarDamage.PartInformationCarList)
        {
            if (part.ConditonalPart < condition)
            {
                condition = part.ConditonalPart;
            }
        }

        return 100f - condition;
    }

    /// <summary>
    /// Refresh All Cars to first state
    /// </summary>
    public void Clear()
    {
        foreach (var car in CarInformationList)
        {
            // The damage part list is emptied rather than refilled with parts at 100.
            car.InformationCarDamages.PartInformationCarList.Clear();
            car.IsUseCar = false;
            car.IsBougth = false;
            foreach (var t in car.InformationCarUpgrades)
            {
                t.Clear();
            }

            foreach (var t in car.InformationCarTunings)
            {
                t.Clear();
            }

            car.temperature = 0;
            car.isTemperatureOutOfLimits = false;
        }

        // Needs a non-empty list; after the loop no car is owned or in use, so the first entry
        // becomes the one owned, selected car, and its card name goes to SetNotAccessibleCard.
        CarInformationList[0].IsBougth = true;
        CarInformationList[0].IsUseCar = true;
        PlayerData.CardsConfig.SetNotAccessibleCard(CarInformationList[0].NameCard);
    }

    /// <summary>
    /// Set Use Car
    /// </summary>
    public void SetUseCar(CarTypeEnum CarType)
    {
        // The type must exist in the list; FirstOrDefault would return null and the IsBougth read
        // below would fail.
        var carForSetUse = CarInformationList.FirstOrDefault(x => x.CarType == CarType);

        // Choosing a car the player does not own counts as a preview. The first preview remembers
        // the car in use before it, and choosing an owned car forgets that memory.
        if (!carForSetUse.IsBougth)
        {
            if (isHavelashBoughtCar == false)
            {
                lastBoughtedCarInUse = CurrentCar;
                isHavelashBoughtCar = true;
            }
        }
        else
        {
            isHavelashBoughtCar = false;
            lastBoughtedCarInUse = null;
        }

        // Clears the old car before marking the new one, which keeps at most one car in use.
        if (CurrentCar != null)
        {
            CurrentCar.IsUseCar = false;
        }

        carForSetUse.IsUseCar = true;
    }

    /// <summary>
    /// Buy Car
    /// </summary>
    public void BuyCar(CarTypeEnum CarType)
    {
        // Only the first purchase changes anything: it marks the car owned and bumps the
        // achievement counters. A car already owned is left alone.
        var car = CarInformationList.FirstOrDefault(x => x.CarType == CarType);
        if (!car.IsBougth)
        {
            car.IsBougth = true;
            // Every purchase increments BuyCar; MonsterTruck and Truck classes each add their own
            // counter, and Car26 adds BuyATLAS as well.
            Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyCar, 1);
            if (car.CarClass == CarClassEnum.MonsterTruck)
            {
                Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyMTCar, 1);
            }
            else if (car.CarClass == CarClassEnum.Truck)
            {
                Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyTruckCar, 1);
            }

            if (car.CarType == CarTypeEnum.Car26)
            {
                Singleton<AchievementsController>.Instance.Increment(StatisticValues.BuyATLAS, 1);
            }
        }
    }

    /// <summary>
    /// Ends a shop preview by going back to the car in use before it. Example: Truck A is in use,
    /// the player previews unowned B, then C. A stays remembered, and this call selects A again.
    /// </summary>
    public void ReturnToLastBoughtedCarInUse()
    {
        if (lastBoughtedCarInUse != null)
        {
            // Clearing the preview car first leaves CurrentCar null inside SetUseCar. Since the
            // remembered car is owned, SetUseCar also clears the memory; the two lines after it
            // repeat that.
            CurrentCar.IsUseCar = false;
            SetUseCar(lastBoughtedCarInUse.CarType);

            lastBoughtedCarInUse = null;
            isHavelashBoughtCar = false;
        }
    }

    /// <summary>
    /// Ïðîâåðÿåò ìîæíî ëè ïîëüçîâàòüñÿ íà ìàøèíå ôèëüòðà
    /// </summary>
    public bool CheckIsCarCanDelivary(CarClassEnum companyCarClass)
    {
        // Needs a current car. MonsterTruck and Special cars are refused, and a popup offers the
        // garage.
        var result = true;
        if (CurrentCar.CarClass == CarClassEnum.MonsterTruck || CurrentCar.CarClass == CarClassEnum.Special)
        {
            result = false;
            ShowCarNotForCargoMessage(companyCarClass);
        }

        return result;
    }

    private void ShowCarNotForCargoMessage(CarClassEnum carClass)
    {
        var text = carMessages.GetLocalizedChooseCargoCarText(carClass);
        ShowCarMessageWithGarageButton(text, true);
    }

    public bool CheckIsCarCompareCompany(CarClassEnum companyCarClass)
    {
        var result = false;
        // Passes when the current car is owned and its class matches, or when the company accepts
        // Any class.
        if (CurrentCar.IsBougth
            && (CurrentCar.CarClass == companyCarClass || companyCarClass == CarClassEnum.Any))
        {
            result = true;
        }
        else if (companyCarClass == CarClassEnum.Truck && CurrentCar.CarClass == CarClassEnum.Special)
        {
            // A Special car is also accepted where a Truck is required, and this branch does not
            // check ownership.
            result = true;
        }
        else
        {
            result = false;
        }

        // Any refusal tells the player why before returning false.
        if (!result)
        {
            ShowSetCarMessage(companyCarClass);
        }

        return result;
    }

    private void ShowSetCarMessage(CarClassEnum carClass)
    {
        // If the player owns a car of the needed class, the message asks them to choose it and
        // offers the garage; otherwise it asks them to buy one and shows no garage button.
        var haveCarCalss = CheckHaveCarCalss(carClass);
        var message = string.Empty;
        if (haveCarCalss)
        {
            message = carMessages.GetLocalizedChooseCarText(carClass);
        }
        else
        {
            message = carMessages.GetLocalizedBuyCarText(carClass);
        }

        ShowCarMessageWithGarageButton(message, haveCarCalss);
    }

    private void ShowCarMessageWithGarageButton(string message, bool withGarage)
    {
        GUIController handler;
        // The popup goes to the menu scene's GUI or the gameplay GUI, whichever scene is loaded.
        if (Singleton<SceneLoaderController>.Instance.IsMenu)
        {

            handler = MenuController.Instance.GuiController;

        }
        else
        {
            handler = GameManager.Instance.GuiController;
        }

        handler.showScreen<ScreenPopupMenu>(message);

        if (withGarage)
        {
            // Sets up the popup with a second button labeled by the "Title.Garage" key that calls
            // GoToGarage.
            handler.FindScreenWithCast<ScreenPopupMenu>().SetPopupWithDialog(true, string.Empty, false, "Title.Garage", Singleton<SceneLoaderController>.Instance.GoToGarage);
        }
    }

    private bool CheckHaveCarCalss(CarClassEnum carClass)
    {
        var result = false;

        // Stops at the first owned car of the class; returns false for an empty list.
        foreach (var car in CarInformationList)
        {
            if (car.IsBougth && car.CarClass == carClass)
            {
                result = true;
                break;
            }
        }
        
        return result;
    }
}

/// <summary>
/// Per-car record edited in the asset and changed at runtime; IsUseCar and IsBougth are the flags
/// that CarAllInformation's selection and purchase logic relies on.
/// </summary>
[Serializable]
public class CarInformation
{
    public string NameCar;
    public int NumberCar;
    public CarTypeEnum CarType;
    public CarClassEnum CarClass;
    public string NameCard;

    public int CardCostCar;
    public int CostRepearCar;
    public int CostAllRepearCar;
    public bool IsCanBuyForCards = true;
    public bool IsCanUpgrades = true;
    public bool IsUseCar;
    public bool IsBougth;

    public GameObject PrefabCar;
    public Sprite SpriteCar;

    public float BasicMaxSpeed;
    public InformationCarDamage InformationCarDamages;
    public List<InformationCarUpgrade> InformationCarUpgrades;
    public List<InformationCarTuning> InformationCarTunings;
    /// <summary>
    /// Reset together by CooldownCar and Clear.
    /// </summary>
    public bool isTemperatureOutOfLimits;
    public float temperature;


    /// <summary>
    /// Set Information Car
    /// </summary>
    /// <param name="isUseCar"> Is Use</param>
    /// <param name="isBougth">Is Bougthed</param>
    public void SetInformation(bool isUseCar, bool isBougth)
    {
        IsUseCar = isUseCar;
        IsBougth = isBougth;
    }

    /// <summary>
    /// Ïðîâåðÿåò êóïëåíû ëè óëó÷øåíèÿ äëÿ òåêóùåé ìàøèíû
    /// </summary>
    /// <returns>true êóïëåíû âñå óëó÷øåíèÿ äëÿ ìàøèíû</returns>
    public bool CheckIfAllUpgrades()
    {
        var result = true;
        foreach (var upgrade in InformationCarUpgrades)
        {
            // The last entry of each upgrade list is its top level, so buying it counts as
            // complete. Each list must hold at least one part, and a car with no upgrades returns
            // true.
            if (!upgrade.UpgradeParts[upgrade.UpgradeParts.Count - 1].IsBought)
            {
                result = false;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Ïîëó÷àåò çàíÿòóþ òåêóùóþ âåòêó òþíèíãà
    /// </summary>
    /// <param name="type"> òèï òþíèíãà, êîòîðûé íóæíî ïîëó÷èòü, òèï áàìïåð/ðàñêðàñêà</param>
    public NameTuningEnum GetCurrentTuningPart(TypeTuningEnum type)
    {
        // Returns NameTuningEnum.None when the car has no tuning of this type or no part of it is
        // marked current.
        var tuning = InformationCarTunings.FirstOrDefault(tunings => tunings.TypeTuning == type);
        if (tuning != null)
        {
            var currPart = tuning.TuningParts.FirstOrDefault(x => x.IsCurrent);
            if (currPart != null)
            {
                return currPart.NameTuning;
            }
        }

        return NameTuningEnum.None;
    }

    /// <summary>
    /// Clears the preview flags, which CarTuningSystem.Start prefers over the current parts while
    /// any is set.
    /// </summary>
    public void ClearPreTuning()
    {
        foreach (var tuning in InformationCarTunings)
        {
            foreach (var part in tuning.TuningParts)
            {
                part.isPreCurrent = false;
            }
        }
    }
}

/// <summary>
/// Save record for one car's flags; temperature fields start cleared when not given.
/// </summary>
[Serializable]
public class SaveDefaultInformaitonCar
{
    public CarTypeEnum CarType;
    public bool IsUseCar;
    public bool IsBougth;
    public bool isTemperatureOutOfLimits = false;
    public float temperature = 0;

    public SaveDefaultInformaitonCar(CarTypeEnum carType, bool isUseCar, bool isBougth)
    {
        CarType = carType;
        IsUseCar = isUseCar;
        IsBougth = isBougth;
    }
}

/// <summary>
/// Pairs a car type with its upgrade states for saving.
/// </summary>
[Serializable]
public class SaveUpgradeInformationCar
{
    public CarTypeEnum CarType;
    public InformationCarUpgrade[] CarUpgrades;

    public SaveUpgradeInformationCar(CarTypeEnum carType, InformationCarUpgrade[] carUpgrades)
    {
        CarType = carType;
        CarUpgrades = carUpgrades;
    }
}

/// <summary>
/// Pairs a car type with its tuning states for saving.
/// </summary>
[Serializable]
public class SaveTuningInformationCar
{
    public CarTypeEnum CarType;
    public InformationCarTuning[] CarTunings;

    public SaveTuningInformationCar(CarTypeEnum carType, InformationCarTuning[] carTunings)
    {
        CarType = carType;
        CarTunings = carTunings;
    }
}

[Serializable]
public class InformationCarTuning
{
    public TypeTuningEnum TypeTuning;
    public List<InformationCarTuningPart> TuningParts;

	/// <summary>
	/// Refresh Car Tuning
	/// </summary>
	public void Clear()
	{
		foreach (var part in TuningParts)
		{
            part.IsBounght = false;
			part.IsCurrent = false;
		}

        // After the reset, the first part becomes the owned and selected default.
        if (TuningParts != null && TuningParts.Count > 0)
        {
            TuningParts[0].IsBounght = true;
            TuningParts[0].IsCurrent = true;
        }
        
	}
}

[Serializable]
public class InformationCarTuningPart
{
    public NameTuningEnum NameTuning;
    public bool IsBounght;
    public bool IsCurrent;
    /// <summary>
    /// Marks a part being previewed, separate from the one actually in use.
    /// </summary>
    public bool isPreCurrent;
}

[Serializable]
public class InformationCarDamage
{
    public CarTypeEnum CarType;
    public List<InformationCarParts> PartInformationCarList;

    public InformationCarDamage(CarTypeEnum carType)
    {
        Debug.Log("CrateDAmge");
        PartInformationCarList = new List<InformationCarParts>();
        CarType = carType;

        // A new damage record starts with engine and four wheels, each at full condition 100.
        PartInformationCarList.Add(new InformationCarParts(PartCarDamageEnum.Engine, 100));
        PartInformationCarList.Add(new InformationCarParts(PartCarDamageEnum.WheelFrontLeft, 100));
        PartInformationCarList.Add(new InformationCarParts(PartCarDamageEnum.WheelFrontRight, 100));
        PartInformationCarList.Add(new InformationCarParts(PartCarDamageEnum.WheelBackLeft, 100));
        PartInformationCarList.Add(new InformationCarParts(PartCarDamageEnum.WheelBackRight, 100));
    }

    /// <summary>
    /// Ïîëíîñòüþ çàäåìàæåíà ìàøèíà èëè íåò
    /// </summary>
    public bool IsFullCrash()
    {
        // True only when every part is at 0 or below; an empty list also returns true.
        var result = true;
        foreach (var infoPart in PartInformationCarList)
        {
            if (infoPart.ConditonalPart > 0)
            {
                result = false;
                break;
            }
        }

        return result;
    }
}

[Serializable]

public class InformationCarParts
{
    public PartCarDamageEnum NamePart;
    public float ConditonalPart;

    public InformationCarParts(PartCarDamageEnum namePart, float conditonalPart)
    {
        NamePart = namePart;
        ConditonalPart = conditonalPart;
    }
}


[Serializable]
public class CarMessages
{

    /// <summary>
    /// Localization keys; the prefix is joined with the car class name.
    /// </summary>
    [SerializeField]
    private string carClassPrefix = "MissionClass.";
    [SerializeField]
    private string needChooseCar = "Message.ChooseCar";
    [SerializeField]
    private string needBuyCar = "Message.BuyCar";
    [SerializeField]
    private string needChooseCargoCar = "Message.ChooseCargoCar";

    public string GetLocalizedCarClassText(CarClassEnum carClass)
    {
        // The enum is written by name, so CarClassEnum.Truck looks up the key
        // "MissionClass.Truck".
        return LocalizationService.Instance.GetTextByKey($"{carClassPrefix}{carClass}");
    }

    public string GetLocalizedChooseCarText(CarClassEnum carClass)
    {
        // The localized template gets the localized class name as its {0} argument; the two
        // methods below follow the same pattern.
        return string.Format(LocalizationService.Instance.GetTextByKey($"{needChooseCar}"),
            GetLocalizedCarClassText(carClass));
    }
    public string GetLocalizedBuyCarText(CarClassEnum carClass)
    {
        return string.Format(LocalizationService.Instance.GetTextByKey($"{needBuyCar}"),
            GetLocalizedCarClassText(carClass));
    }
    public string GetLocalizedChooseCargoCarText(CarClassEnum carClass)
    {
        return string.Format(LocalizationService.Instance.GetTextByKey($"{needChooseCargoCar}"),
            GetLocalizedCarClassText(carClass));
    }
}
