/*
 * On Awake, creates the DLCManager singleton only if it is not already awake and passes it the
 * inspector settings. Debug mode is on for every platform except Android and iOS, so the editor
 * and desktop builds read bundles from the local AssetBundles_Editor folder.
 */
namespace DLCSystem
{
    using UnityEngine;

    public class DLCManagerCreator : MonoBehaviour
    {
        [SerializeField]
        private string dlcUrl;
        [SerializeField]
        private string projectName;
        private bool isDebug = true;

        [SerializeField]
        private InitMode initMode = InitMode.On_Start;

        private void Awake()
        {
            if (!Singleton<DLCManager>.IsAwake)
            {
                isDebug = !((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer));
                Singleton<DLCManager>.Activate();
                Singleton<DLCManager>.Instance.CopyParams(dlcUrl, projectName, initMode, isDebug);
            }
        }
    }
}
