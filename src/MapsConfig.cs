/*
 * Designer asset describing each location's scene and its bundle. Lookups return the first map
 * matching a location or scene name, or null. A context menu action copies one bundle name and DLC
 * flag onto every map at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "DataMapsConfig", menuName = "Data/MapsConfig")]
public class MapsConfig : ScriptableObject
{
    [Header("Debug")]
    [SerializeField]
    private string dlcName = "part3";

    [SerializeField] private bool isNeedDlc = true;
    
    public List<LocationInformation> LocationInformationsList;
    public List<MapConfig> MapsList;

    public MapConfig GetInfoScene(LocationEnum location)
    {
        return MapsList.FirstOrDefault(map => map.Location == location);
    }

    public MapConfig GetInfoSceneByName(string nameToFind)
    {
        // Scene names are compared ordinally and case-sensitively.
        return MapsList.FirstOrDefault(map => map.NameScene.Equals(nameToFind));
    }
    
    [ContextMenu("DLC")]
    public void SetDlcToAllMaps()
    {
        // Overwrites the bundle name and DLC flag of every map, whatever they held before.
        foreach (var t in MapsList)
        {
            t.BandleName = dlcName;
            t.IsDlcMap = isNeedDlc;
        }
    }
}

[Serializable]
public class MapConfig
{
    public LocationEnum Location;
    public LocationTypeEnum LocationType;
    public string NameScene;
    public string BandleName;
    public bool IsDlcMap;
}
