/*
 * Serializable booster definition: name, type, auto-use flag, sprite, world prefab, and the
 * Booster template instantiated on use.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterInformation
{
    public string NameBooster;
    public TypeBoosterEnum TypeBooster;
    public bool AutoUse;

    public Sprite BoosterSprite;

    public BoosterObject BoosterObjectPrefabs;
    public Booster BoosterConfig;
}
