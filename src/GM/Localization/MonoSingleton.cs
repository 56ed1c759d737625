/*
 * The localization plugin's singleton base: the same as the game's Singleton, under the plugin's
 * namespace.
 */
using UnityEngine;

namespace GM.Localization
{
    public class MonoSingleton<T> : Singleton<T> where T : MonoBehaviour
    {
    }
}
