/*
 * Loads the named scene from the named pack when StartLoadScene is called, with no callbacks and
 * ignoring the returned success flag.
 */
namespace DLCSystem
{
    using UnityEngine;

    public class SampleLoadScene : MonoBehaviour
    {
        [SerializeField]
        private string bundleName;
        [SerializeField]
        private string sceneName;

        public void StartLoadScene()
        {
            DLCManager.Instance.LoadSceneFromDLC(bundleName, sceneName);
        }
    }
}
