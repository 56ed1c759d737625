// The level scenes: one per map of MapsConfig, holding the missions of its location, the car
// spawn, GameManager and the in-game screens.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        private static Action LevelBuilder(string sceneName)
        {
            return null;
        }
    }
}
