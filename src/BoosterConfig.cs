/*
 * Asset that pairs each booster type's player state (count and Use flag) with the static booster
 * definitions. Every lookup finds the first entry of the type by linear search, and a missing type
 * reads as zero. ClearUsageBoosters resets all Use flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//This class contain information about booster in current game
[CreateAssetMenu(fileName = "BoosterConfig", menuName = "Data/BoosterConfig")]
public class BoosterConfig : ScriptableObject
{
    public List<BoosterPlayer> BoosterPlayerList;
    public List<BoosterInformation> BoosterInformationsList;

    /// <summary>
    /// None is ignored. Otherwise count is added to the type's entry, or a new entry is appended
    /// starting at count.
    /// </summary>
    public void AddBooster(TypeBoosterEnum typeBooster, int count = 1)
    {
        if (typeBooster == TypeBoosterEnum.None)
            return;

        var indexBooster = BoosterPlayerList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBooster != -1)
        {
            BoosterPlayerList[indexBooster].CountBoosters += count;
        }
        else
        {
            BoosterPlayerList.Add(new BoosterPlayer(typeBooster, count));
        }
    }

    /// <summary>
    /// The count is not clamped at zero. A missing type gets a new entry at 0 rather than a
    /// negative count, and None is not filtered out here.
    /// </summary>
    public void DeleteBooster(TypeBoosterEnum typeBooster, int count = 1)
    {
        var indexBooster = BoosterPlayerList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBooster != -1)
        {
            BoosterPlayerList[indexBooster].CountBoosters -= count;
        }
        else
        {
            BoosterPlayerList.Add(new BoosterPlayer(typeBooster, 0));
        }
    }

    public int GetInformationBooster(TypeBoosterEnum typeBooster)
    {
        var indexBooster = BoosterPlayerList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBooster != -1)
        {
            return BoosterPlayerList[indexBooster].CountBoosters;
        }

        return 0;
    }

    /// <summary>
    /// Sets Use only when the type has a positive count, and returns the stored value. Otherwise
    /// Use is left untouched and false is returned.
    /// </summary>
    public bool UseBooster(TypeBoosterEnum typeBooster, bool use)
    {
        var indexBooster = BoosterPlayerList.FindIndex(booster => booster.TypeBooster == typeBooster);

        if (indexBooster != -1 && BoosterPlayerList[indexBooster].CountBoosters > 0)
        {
            BoosterPlayerList[indexBooster].Use=use;
            return use;
        }
        return false;
    }

    public void ClearUsageBoosters()
    {
        foreach (BoosterPlayer booster in BoosterPlayerList)
        {
            booster.Use = false;
        }
    }
}

[Serializable]
public class BoosterPlayer
{
    public TypeBoosterEnum TypeBooster;
    public int CountBoosters;
    public bool Use;

    public BoosterPlayer(TypeBoosterEnum typeBooster, int countBoosters)
    {
        TypeBooster = typeBooster;
        CountBoosters = countBoosters;
        Use = false;
    }
}
