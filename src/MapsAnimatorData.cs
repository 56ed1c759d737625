/*
 * Pairs a prefab with a serialized list of location types and reports whether a given type is in
 * that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MapsAnimatorData
{
    [SerializeField]
    public GameObject prefab;

    [SerializeField]
    private List<LocationTypeEnum> types = new List<LocationTypeEnum>();

    public bool Contains(LocationTypeEnum type)
    {
        return types.Contains(type);
    }
}
