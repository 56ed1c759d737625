/*
 * Loads a scene in two stages. Static LoadLevel saves the target scene name in
 * SceneLoaderController and loads the scene named "Loading". A LoadingNew there with
 * isNeedLoadOnStart set reads that name shortly after Start and loads the target. Targets that
 * MapsConfig marks as DLC maps with a bundle are loaded from that bundle through DLCManager, which
 * downloads the bundle first behind ScreenDlcLoading if it is not yet on the device. Other targets
 * load through SceneManager while the slider shows progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GM.Localization;

////    Screen that is on loading level    ////
public class LoadingNew : ScreenGUI
{
    [Header("Text")]
    [SerializeField]
    private Text _loadingText;
    [SerializeField]
    private string _keyLoadingLocalization;

    [Header("Other")]
    public Slider Progress;
    [SerializeField]
    private bool isNeedLoadOnStart = false;

    [SerializeField] private DLCSystem.DLCDownloader dlcDownloader;
    [SerializeField] private ScreenDlcLoading dlcScreen;

    private void Start()
    {
        _loadingText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyLoadingLocalization).ToUpper();

        // LoadOnStart runs 0.1 seconds after Start through Invoker, not directly here.
        Invoker.InvokeDelayed(LoadOnStart, .1f);
    }

    private void LoadOnStart()
    {
        if (isNeedLoadOnStart)
        {
            var targetSceneName = Singleton<SceneLoaderController>.Instance.sceneToLoadName;

            var mapInfo = PlayerData.MapsConfig.GetInfoSceneByName(targetSceneName);
            string bundleToLoad = string.Empty;
            if (mapInfo != null)
            {
                bundleToLoad = mapInfo.BandleName;
            }

            // A null mapInfo leaves bundleToLoad empty, so the check stops before mapInfo.IsDlcMap
            // is read. A map with a bundle name but IsDlcMap false loads as a normal scene.
            if (!bundleToLoad.Equals(string.Empty) && mapInfo.IsDlcMap)
            {
                Debug.LogFormat("try load dlc name = {0}", bundleToLoad);
                
                if (Singleton<DLCSystem.DLCManager>.Instance.IsDLCDownloaded(bundleToLoad))
                {
                    LoadDLCScene(targetSceneName, bundleToLoad);
                }
                else
                {
                    // The downloader gets the bundle name, the DLC screen is shown and given the
                    // scene load as its end action, and only then does the download start.
                    Instance.dlcDownloader.bundleName = bundleToLoad;
                    Instance.dlcScreen.gameObject.SetActive(true);
                    Instance.dlcScreen.SetOnEndAction(() => LoadDLCScene(targetSceneName, bundleToLoad));
                    Instance.dlcDownloader.DownloadFile();
                }
            }
            else
            {
                StartCoroutine(cr_LoadLevel(targetSceneName));
            }
        }
    }

    /// <summary>
    /// This is static and reports progress to the slider of Instance, so it also works when called
    /// later from the download end action.
    /// </summary>
    private static void LoadDLCScene(string LevelName, string dlcName)
    {
        Singleton<DLCSystem.DLCManager>.Instance.LoadSceneFromDLC(dlcName, LevelName, null, Instance.SetProgressValue);
    }

    private static LoadingNew instance = null;
    public static LoadingNew Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LoadingNew>();
            }
            if (instance == null)
            {
                instance = new GameObject().AddComponent<LoadingNew>();
            }
            return instance;
        }
    }

    public static void LoadLevel(string LevelName)
    {
        Singleton<SceneLoaderController>.Instance.sceneToLoadName = LevelName;
        // The coroutine loads "Loading", not LevelName. The target is kept only in
        // SceneLoaderController.
        Instance.StartCoroutine(Instance.cr_LoadLevel("Loading"));
    }

    private IEnumerator cr_LoadLevel(string LevelName)
    {
        yield return new WaitForEndOfFrame();
        AsyncOperation ao = SceneManager.LoadSceneAsync(LevelName);
        while (!ao.isDone)
        {
            // The slider follows the load's progress on every frame until the load is done.
            Progress.value = ao.progress;
            yield return null;
        }
        Time.timeScale = 1.0f;

        yield return null;
        ao.allowSceneActivation = true;
    }

    private void SetProgressValue(float value)
    {
        Progress.value = value;
    }  
}
