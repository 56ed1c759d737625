/*
 * Stores UI sprite lookups as an asset: back sprites per TypeBackInAppEnum and, per race type,
 * mission sprites per weather. Both lookups return the first matching entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UIDisplayInformation", menuName = "Data/UIDisplayConfig")]
public class UIDisplayInformation : ScriptableObject
{
    public List<TypeRaceInformationUI> TypeRaceInformationList;
    public List<BackInApp> BackInAppList;

    public Sprite GetSpriteBackInApp(TypeBackInAppEnum typeBackInApp)
    {
        int index = BackInAppList.FindIndex(b => b.TypeBackInApp == typeBackInApp); 
        // No match gives null, so the caller gets no back sprite.
        return index != -1 ? BackInAppList[index].BackSprite : null;

    }

}

[System.Serializable]
public class TypeRaceInformationUI
{
    public string NameRaceType;

    public List<WeatherTypeRaceInforamtion> WeatherTypeRaceInforamtionsList;

    public Sprite GetSpriteWeather(WeatherConditionsTypeEnum weatherType)
    {
        int index = WeatherTypeRaceInforamtionsList.FindIndex(w => w.WeatherType == weatherType);
        // No match falls back to the first entry's sprite; an empty list then throws
        // ArgumentOutOfRangeException.
        return index != -1 ? WeatherTypeRaceInforamtionsList[index].MissionSprite : WeatherTypeRaceInforamtionsList[0].MissionSprite;
    }


}

[System.Serializable]
public class WeatherTypeRaceInforamtion
{
    public WeatherConditionsTypeEnum WeatherType;
    public Sprite MissionSprite;
}
[System.Serializable]
public class BackInApp
{
    public TypeBackInAppEnum TypeBackInApp;
    public Sprite BackSprite;
}
