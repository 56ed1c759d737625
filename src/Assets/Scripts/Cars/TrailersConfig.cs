/*
 * Editor-created asset listing trailer setups, where each entry ties a trailer type and the cargo
 * types it accepts to that trailer's prefab.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Cars
{
    [CreateAssetMenu(fileName = "TrailersConfig", menuName = "Data/TrailersConfig")]
    public class TrailersConfig : ScriptableObject
    {
        public TrailerConfig[] Trailers;
    }

    [Serializable]
    public class TrailerConfig
    {
        public string Name;
        public TypeTrailerEnum trailerType;
        public TypeCargoEnum[] NameCargo;
        public GameObject trailerPrefab;
    }
}
