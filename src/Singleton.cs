/*
 * Base of the game's managers: Instance is the scene's object of type T (also while that object
 * runs its own Awake), or a new object named after T with that component when the scene has none.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// True once Instance has found or created the object and while it lives.
    /// </summary>
    public static bool IsAwake
    {
        get { return _instance != null; }
    }

    /// <summary>
    /// Finds or creates the instance.
    /// </summary>
    public static void Activate()
    {
        _instance = Instance;
    }
}
