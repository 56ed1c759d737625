/*
 * Holds two serialized reward values. GetValueByType checks value first, then extraValue, and
 * returns null when neither type matches, so callers must handle null.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyRewardElement
{
    [SerializeField]
    private DailyRewardValueInternal value;
    [SerializeField]
    private DailyRewardValueInternal extraValue;


    public DailyRewardValueInternal GetValueByType(DailyRewardValueType type)
    {
        if(value.type == type)
        {
            return value;
        }

        if (extraValue.type == type)
        {
            return extraValue;
        }

        return null;
    }



}

[Serializable]
public class DailyRewardValueInternal
{
    public DailyRewardValueType type;
    public int value;

}
