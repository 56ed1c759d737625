/*
 * Component whose OnEnable hook runs on each enable but performs no work.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class NextLevelButton : MonoBehaviour
{

    void OnEnable()
    {
      
    }
}
