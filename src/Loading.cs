/*
 * Loading screen that starts an asynchronous scene load and shows its progress on a slider.
 * LoadLevel stores the requested scene name in SceneLoaderController but loads the scene named
 * "LoadScrene", running the coroutine on the shared Instance. The time scale is reset to 1 once
 * the load finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GM.Localization;

////    Screen that is on loading level    ////
public class Loading : ScreenGUI
{
    [Header("Text")]
    [SerializeField]
    private Text _loadingText;
    [SerializeField]
    private string _keyLoadingLocalization;

    [Header("Other")]
    public Slider Progress;

    private void Start()
    {
        _loadingText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyLoadingLocalization);
    }

    private static Loading instance = null;
    /// <summary>
    /// Finds an existing Loading in the scene, or adds one to a new empty GameObject if none
    /// exists.
    /// </summary>
    public static Loading Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Loading>();
            }
            if (instance == null)
            {
                instance = new GameObject().AddComponent<Loading>();
            }
            return instance;
        }
    }

    public void LoadLevel(string LevelName)
    {
        Singleton<SceneLoaderController>.Instance.sceneToLoadName = LevelName;
        // The coroutine runs on Instance, which can be a different object from the one LoadLevel
        // was called on.
        Instance.StartCoroutine(Instance.cr_LoadLevel("LoadScrene"));
    }

    private IEnumerator cr_LoadLevel(string LevelName)
    {
        // The load starts only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        AsyncOperation ao = SceneManager.LoadSceneAsync(LevelName);
        while (!ao.isDone)
        {
            SetProgressValue(ao.progress);
            yield return null;
        }
        // Resetting the time scale keeps a game paused from a menu from staying frozen after the
        // load.
        Time.timeScale = 1.0f;

        yield return null;
        ao.allowSceneActivation = true;
    }

    private void SetProgressValue(float value)
    {
        Progress.value = value;
    }  
}
