/*
 * Designer asset with upgrade values, nested as upgrade type, then car class with a maximum, then
 * each level's values, description, cost and image. Also defines each car's saved upgrade state:
 * InformationCarUpgrade holds the list of levels, one part per level, with owned and current
 * flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SettingUpgradesSystem", menuName = "Data/SettingUpgradesSystem")]
public class SettingUpgradesSystem : ScriptableObject
{
    [Header("Setting Value Upgrade")] public List<UpgradesInformation> SettingUpgrades;
}

[Serializable]

public class UpgradesInformation
{
    public string NameUpgrade;
    public TypeUpgradeEnum TypeUpgrade;
    public List<UpgradeCarTypeInformation> UpgradesCarTypeInformationList;
}

[Serializable]
public class UpgradeCarTypeInformation
{
    public string NameCarClass;
    public CarClassEnum ClassCar;
    public float MaxValue;
    public List<UpgradeInformation> UpgradeInformationsList;
}

[Serializable]
public class UpgradeInformation 
{
    public NameUpgradeEnum NameUpgrade;
    public string NameDisplay;
    public string Description;
    public float ValueUpgrade;
    public float SecondValueUpgrade;
    public float DisplayValueUpgrade;
    public int Cost;
    public Sprite ImageUpgrade;
}

[Serializable]
public class InformationCarUpgrade
{
    public TypeUpgradeEnum TypeUpgrade;
    /// <summary>
    /// Ordered levels; index 0 is the base level, and CarInformation.CheckIfAllUpgrades treats the
    /// last index as the top level.
    /// </summary>
    public List<InformationCarUpgradePart> UpgradeParts;

    /// <summary>
    /// Ñáðàñûâàåò óëó÷øåíèÿ ìàøèíû
    /// </summary>
    public void Clear()
    {
        for (var i = 0; i < UpgradeParts.Count; i++)
        {
            UpgradeParts[i].IsBought = false;
            UpgradeParts[i].IsCurrent = false;
        }

        // Needs at least one part: after the reset only the base level stays owned and selected.
        UpgradeParts[0].IsBought = true;
        UpgradeParts[0].IsCurrent = true;
    }
}

[Serializable]
public class InformationCarUpgradePart
{
    public NameUpgradeEnum NameUpgrade;
    public bool IsBought;
    public bool IsCurrent;
}
