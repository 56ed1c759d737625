/*
 * Builds level buttons on Start, one per mission listed for the player's current car class in the
 * missions config, and keeps them in SelectLevelButtons in mission order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Linq;

public class StartLevelController : MonoBehaviour
{
    [SerializeField] private SelectLevelButton _levelButtonPrefab;
    [SerializeField] private Transform _levelButtonParent;

    [SerializeField] private ScrollRect scrollRect;

    public List<SelectLevelButton> SelectLevelButtons = new List<SelectLevelButton>();

    void Start()
    {
        CreateButtonLevel();
    }

    private void CreateButtonLevel()
    {
        List<MissionInformation> missionsList = PlayerData.MissionsConfig.MissionClassCarList.First(missions => missions.CarClass == PlayerData.CarClassMission).MissionsList;
        foreach (var missionInfo in missionsList)
        {
            // Each prefab copy is parented under the list container and its local scale is reset
            // to one, since SetParent keeps world scale by default and could leave it resized.
            SelectLevelButton button = Instantiate(_levelButtonPrefab);
            button.GetComponent<Transform>().SetParent(_levelButtonParent);
            SelectLevelButtons.Add(button);
            button.transform.localScale = Vector3.one;
            // For each mission, the map entry for its location is found, then the location
            // information with the same location type; First throws if either is missing.
            MapConfig informationLocation = PlayerData.MapsConfig.MapsList.First(info => info.Location == missionInfo.NameLocation);
            LocationInformation informationMap = PlayerData.MapsConfig.LocationInformationsList.First(info => info.LocationType == informationLocation.LocationType);
        }
    }
}
