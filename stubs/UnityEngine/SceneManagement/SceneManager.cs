// Stand-in for UnityEngine.SceneManagement (Unity engine): a scene is built by the builder that
// the host registered for its name (RegisterBuilder, a stand-in-only call), after the objects of
// the scene that is left are dropped, except those kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; private set; }

        public GameObject[] GetRootGameObjects()
        {
            var n = name;
            return EngineLoop.AllGameObjects().Where(g => g.transform.parent == null && g.sceneName == n).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return name == null ? 0 : name.GetHashCode(); }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal const string DontDestroyOnLoadSceneName = "DontDestroyOnLoad";
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<string> buildOrder = new List<string>();
        private static string activeScene;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static string CurrentSceneName { get { return activeScene; } }

        // Stand-in only: the host registers how each scene name is built; a name may be served by
        // a resolver (for scene names that come from data).
        public static void RegisterBuilder(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
            if (!buildOrder.Contains(sceneName)) buildOrder.Add(sceneName);
        }

        public static Func<string, Action> BuilderResolver;

        public static Scene GetActiveScene() { return new Scene(activeScene); }

        /// <summary>
        /// The index is ignored, and the active scene comes back for any value, unlike Unity, which
        /// gives the loaded scene at that index and throws for an index out of range.
        /// </summary>
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The mode is ignored, and every load replaces the current scene, unlike Unity, where
        /// LoadSceneMode.Additive keeps the loaded scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pendingScene = sceneName;
            pendingOperation = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pendingScene = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static void ProcessPendingLoad()
        {
            if (pendingScene == null) return;
            var sceneName = pendingScene;
            var operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            LoadNow(sceneName);
            if (operation != null) operation.Complete();
        }

        // Stand-in only: builds the named scene at once (the host's first scene).
        public static void LoadNow(string sceneName)
        {
            Action builder;
            if (!builders.TryGetValue(sceneName, out builder) && BuilderResolver != null) builder = BuilderResolver(sceneName);
            if (builder == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            var previous = activeScene;
            EngineLoop.UnloadScene();
            if (previous != null) sceneUnloaded?.Invoke(new Scene(previous));
            activeScene = sceneName.Contains("/") ? System.IO.Path.GetFileNameWithoutExtension(sceneName) : sceneName;
            EngineLoop.BeginDeferredAwake();
            List<Component> created;
            try
            {
                builder();
            }
            finally
            {
                created = EngineLoop.EndDeferredAwake();
            }
            Serialization.WireSceneReferences(created);
            EngineLoop.WakeUp(created);
            sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            activeScene = null;
            pendingScene = null;
            pendingOperation = null;
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
