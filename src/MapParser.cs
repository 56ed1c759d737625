/*
 * Stores a location value and a missions config set in the Inspector, returns the location through
 * GetLocation, and offers an editor context-menu command that collects the Mission components
 * under this object.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class MapParser : MonoBehaviour
{
    [SerializeField] private LocationEnum locationEnum;
    [SerializeField] private MissionsConfig config;

    [ContextMenu("Do Parse")]
    private void DoParse()
    {
        var missions = GetComponentsInChildren<Mission>();
        foreach (var mission in missions)
        {
        }
    }

    public LocationEnum GetLocation()
    {
        return locationEnum;
    }
}
