/*
 * Shows a download button only while the named DLC bundle is not yet downloaded, asking DLCManager
 * for that state. The check runs from Start or OnEnable, depending on the chosen init mode. With
 * the Other mode it runs only when some caller invokes Init, which can also switch the bundle name
 * first.
 */
using UnityEngine;

namespace DLCSystem
{
    public class CheckForDownloadDlc : MonoBehaviour
    {
        #region Private Fields

        [SerializeField] private GameObject downloadButton;
        [SerializeField] private string bundleName = "testgamescene";
        [SerializeField] private InitMode initMode = InitMode.On_Start;

        #endregion

        #region Public Properties

        public string BundleName
        {
            get => bundleName;
            set => bundleName = value;
        }

        #endregion
        #region Private Methods

        private void Start()
        {
            if (initMode == InitMode.On_Start) 
                Init();
        }

        /// <summary>
        /// OnEnable runs before Start on first activation and again on every re-enable, so
        /// ON_Enable refreshes the button each time the object is shown.
        /// </summary>
        private void OnEnable()
        {
            if (initMode == InitMode.ON_Enable)
                Init();
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// A null or empty argument keeps the current name. Init() just rechecks, while Init("x")
        /// switches to "x" for all later checks too.
        /// </summary>
        public void Init(string bundleName = null)
        {
            if (!string.IsNullOrEmpty(bundleName))
            {
                this.bundleName = bundleName;
            }
            
            var isBundleDownloaded = Singleton<DLCManager>.Instance.IsDLCDownloaded(this.bundleName);
            if (downloadButton != null)
            {
                // A downloaded bundle hides the button, and a missing one shows it.
                downloadButton.SetActive(!isBundleDownloaded);
            }
        }

        #endregion
        private enum InitMode
        {
            ON_Enable,
            On_Start,
            /// <summary>
            /// Neither Start nor OnEnable calls Init in this mode.
            /// </summary>
            Other
        }
    }
}
