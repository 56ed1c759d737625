/*
 * Keeps a registry of content packs listed in the "dlcConfig" resource and loads a scene from one
 * of them. Init maps each pack name to a file under persistent data and reads its downloaded flag
 * from PlayerPrefs. LoadSceneFromDLC first loads the pack's bundle file asynchronously if needed,
 * then calls LoadScene again to load the scene from it. Update turns the active async operation
 * into one progress value for the caller: the bundle file counts as the first half and the scene
 * as the second. Only one progress callback and one completion callback are kept, so a new load
 * replaces those of an earlier one.
 */
namespace DLCSystem
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class DLCManager : Singleton<DLCManager>
    {
        /// <summary>
        /// Chooses when Init runs: Start calls it for On_Start and OnEnable calls it for Awake.
        /// </summary>
        private InitMode initMode = InitMode.On_Start;

        private string dlcUrl;
        private string projectName;
        private string dlcDir;

        /// <summary>
        /// When true, GetDLCUrl returns a local file URL instead of a remote one.
        /// </summary>
        private bool isDebug = true;

        /// <summary>
        /// Keyed by the pack names from the config. Init clears it first, but a name listed twice
        /// in the config makes Add throw.
        /// </summary>
        private Dictionary<string, DLCContent> dlcContent = new Dictionary<string, DLCContent>();

        private AsyncOperation asyncLoader;
        private AssetBundleCreateRequest asyncFileLoadBundle;

        /// <summary>
        /// Progress callback for the current load, called every frame by Update while an operation
        /// runs.
        /// </summary>
        private Action<float> progressAction;
        private Action onLoadedAction;

        /// <summary>
        /// True when the scene load follows a bundle file load in the same request, so Update maps
        /// scene progress onto 0.5–1 instead of 0–1.
        /// </summary>
        private bool bundleFileBeenLoaded;
        private int startCounter;
        public AsyncOperation AsyncLoader { get { return asyncLoader; } }
        public void CopyParams(string dlcUrl, string projectName, InitMode initMode, bool isDebug)
        {
            this.dlcUrl = dlcUrl;
            this.projectName = projectName;
            this.initMode = initMode;
            this.isDebug = isDebug;
        }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
        private void Start()
        {
            if (initMode == InitMode.On_Start)
                Init();
        }
        /// <summary>
        /// In Awake mode this runs each time the object is enabled; Init clears and rebuilds the
        /// dictionary each time, so repeat calls do not add duplicates.
        /// </summary>
        private void OnEnable()
        {
            if (initMode == InitMode.Awake)
                Init();
        }
        public void Init()
        {
            dlcDir = Path.Combine(Application.persistentDataPath, "dlc");
            DLCConfig dlcConfig = Resources.Load<DLCConfig>("dlcConfig");
            if (dlcConfig != null)
            {
                dlcContent.Clear();
                foreach (DLCData dlc in dlcConfig.dlcList)
                {
                    string fullPath = Path.Combine(dlcDir, dlc.name);
                    DLCContent dlcContent = new DLCContent(dlc.name, fullPath);
                    // The stored key is "<name>.isDownloaded". Without it, IsDownloaded keeps the
                    // value DLCContent was built with, and a stored 1 is the only value that means
                    // true.
                    if (PlayerPrefs.HasKey(string.Format("{0}.isDownloaded", dlc.name)))
                    {
                        dlcContent.IsDownloaded = PlayerPrefs.GetInt(string.Format("{0}.isDownloaded", dlc.name)) == 1 ? true : false;
                    }
                    Debug.LogFormat("init dlc name = {0} is downloaded = {1}", dlc.name, dlcContent.IsDownloaded);
                    // The local variable shadows the field, so "this." is needed to reach the
                    // dictionary.
                    this.dlcContent.Add(dlc.name, dlcContent);
                }
            }
        }

        /// <summary>
        /// The bundle branch wins while both operations are set. For example, bundle progress 0.6
        /// reports 0.3. Scene progress 0.4 reports 0.7 after a bundle load in the same request, and
        /// 0.4 when the bundle was already loaded.
        /// </summary>
        private void Update()
        {
            if (asyncFileLoadBundle != null && progressAction != null)
            {
                float progress = asyncFileLoadBundle.progress * 0.5f;
                progressAction(progress);
            }
            else if (asyncLoader != null && progressAction != null)
            {
                float progress = 0;
                if (bundleFileBeenLoaded)
                {
                    progress = .5f + asyncLoader.progress * .5f;
                }
                else
                {
                    progress = asyncLoader.progress;
                }
                progressAction(progress);
            }
        }

        /// <summary>
        /// Returns null for an unknown name. A null name makes TryGetValue throw.
        /// </summary>
        public DLCContent FoundDLC(string bundleName)
        {
            DLCContent foundDlc = null;
            if (dlcContent.TryGetValue(bundleName, out foundDlc))
                return foundDlc;
            else
                return null;
        }
        public bool IsDLCDownloaded(string bundleName)
        {
            DLCContent foundDlc = FoundDLC(bundleName);
            if (foundDlc == null)
                return false;
            else
                return foundDlc.IsDownloaded;
        }

        public bool IsDLCLoaded(string bundleName)
        {
            DLCContent foundDlc = FoundDLC(bundleName);
            if (foundDlc == null)
                return false;
            else
                return foundDlc.IsLoaded;
        }

        /// <summary>
        /// The platform is always "Android". For example, bundle "cars" becomes
        /// "&lt;dlcUrl&gt;/&lt;projectName&gt;/cars_Android". In debug mode the path is resolved
        /// against the working directory under AssetBundles_Editor.
        /// </summary>
        public string GetDLCUrl(string bundleName)
        {
            string platform = "Android";
            if(isDebug)
            {
                string path = Path.GetFullPath(Path.Combine("AssetBundles_Editor", bundleName));
                return "file://" + path;
            }
            return dlcUrl + "/" + projectName + "/" + bundleName + "_" + platform;
        }
        public string GetDLCPath(string bundleName)
        {
            DLCContent foundDlc = FoundDLC(bundleName);
            if (foundDlc == null)
                return string.Empty;
            else
                return foundDlc.Path;
        }
        public bool LoadSceneFromDLC(string dlcName, string sceneName, Action onLoaded = null, Action<float> progressAction = null)
        {
            return LoadScene(dlcName, sceneName, onLoaded, progressAction, false);
        }

        /// <summary>
        /// Returns false for an unknown or undownloaded pack, or for a loaded bundle with no
        /// scenes. When the bundle must still be loaded it returns true at once, and if that load
        /// fails the callback does nothing and onLoaded is never called.
        /// </summary>
        private bool LoadScene(string dlcName, string sceneName, Action onLoaded, Action<float> progressAction, bool bundlIsLoaded)
        {
            DLCContent foundDlc = FoundDLC(dlcName);
            if (foundDlc == null)
                return false;
            if (foundDlc.IsDownloaded == false)
                return false;
            this.progressAction = progressAction;
            this.onLoadedAction = onLoaded;

            // Carried through the recursive call so Update knows whether the bundle stage came
            // first.
            bundleFileBeenLoaded = bundlIsLoaded;
            if (foundDlc.IsLoaded == true)
            {
                string[] paths = foundDlc.AssetBundle.GetAllScenePaths();
                // Substring match on the full path: "Level1" also matches "Level10.unity" if that
                // path comes first, and an empty sceneName matches the first path.
                int findIdx = Array.FindIndex(paths, str => str.IndexOf(sceneName) != -1);
                if (findIdx != -1)
                {
                    StartCoroutine(asyncLoadDLCScene(paths[findIdx], foundDlc));
                    return true;
                }
                else if (paths.Length > 0)
                {
                    // With no match, it falls back to the bundle's first scene instead of failing.
                    StartCoroutine(asyncLoadDLCScene(paths[0], foundDlc));
                    return true;
                }
            }
            else
            {
                StartCoroutine(asyncLoadDLCBundle( foundDlc, (bool b) => {
                    if (b)
                    {
                        // Called again with the bundle now loaded, so the IsLoaded branch picks
                        // and loads the scene.
                        LoadScene(dlcName, sceneName, onLoaded, progressAction, true);
                    }
                }));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clearing asyncLoader stops Update from reporting progress. Unload(false) releases the
        /// bundle file but keeps the objects already loaded from it. The extra frame passes before
        /// onLoaded is called.
        /// </summary>
        private IEnumerator asyncLoadDLCScene(string scenePath, DLCContent foundDlc)
        {
            asyncLoader = SceneManager.LoadSceneAsync(scenePath);
            yield return asyncLoader;
            asyncLoader = null;
            foundDlc.AssetBundle.Unload(false);
            yield return null;
            if (onLoadedAction != null)
                onLoadedAction();
        }

        /// <summary>
        /// Writes the result, which can be null, into foundDlc. Clearing asyncFileLoadBundle lets
        /// Update switch to the scene branch.
        /// </summary>
        private IEnumerator asyncLoadDLCBundle(DLCContent foundDlc, Action<bool> onFinish)
        {
            asyncFileLoadBundle = AssetBundle.LoadFromFileAsync(foundDlc.Path);
            yield return asyncFileLoadBundle;
            foundDlc.AssetBundle = asyncFileLoadBundle.assetBundle;
            asyncFileLoadBundle = null;
            if (foundDlc.AssetBundle != null)
            {
                onFinish(true);
            }
            else
            {
                onFinish(false);
            }
        }
    }
}
