/*
 * Downloads one DLC bundle file with WebClient and drives a UI made of a progress bar, texts, a
 * download frame and buttons, optionally unpacking the file as an AssetBundle afterwards. Awake
 * resolves the DLC record, URL and target path from DLCManager by bundleName and creates the
 * folder. The WebClient callbacks only set fields such as progress, bytes, downloading, finished
 * and cancelled, and Update turns them into UI changes every frame. With loadBundle set, a
 * finished download starts LoadCurrentBundle, and on success FinishLoading shows the finished
 * state and records the DLC as downloaded in PlayerPrefs.
 */
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;

namespace DLCSystem
{
    public class DLCDownloader : MonoBehaviour
    {
        #region Inspector Properties
        [Header("Options")]
        public bool showBytes = true;

        [Header("Informations")]
        public string bundleName;

        public bool onStart = false;
        /// <summary>
        /// When true, a completed download is loaded as an AssetBundle, and the finished button
        /// waits for FinishLoading.
        /// </summary>
        public bool loadBundle = false;

        [Header("Display")] public Slider progressBar;

        public Text progressText;
        public Text bytesText;

        [Header("Finish")] public GameObject finishedButton;

        public GameObject downloadButton;
        public GameObject downloadFrame;

        [Header("Events")] public UnityEngine.Events.UnityEvent onBundleLoaded;

        public UnityEngine.Events.UnityEvent onError;
        public UnityEngine.Events.UnityEvent onDownloaded;
        public UnityEngine.Events.UnityEvent onStartLoaded;
        #endregion

        #region Private Fields

        private string uri;
        /// <summary>
        /// Whole percent from 0 to 100, written by the progress callback and read by Update.
        /// </summary>
        private float progress;

        /// <summary>
        /// Text in the form "received / total", in thousands of bytes.
        /// </summary>
        private string bytes;


        private bool downloading;
        /// <summary>
        /// One-shot flag set by the completion callback and cleared by Update after it applies the
        /// finished or cancelled UI.
        /// </summary>
        private bool finished;

        private bool loadingBundle;


        private string savePath;
        private string fileName;

        private DLCContent currentDLC;
        private AssetBundleCreateRequest bundleRequest;
        private WebClient client;
        /// <summary>
        /// Set by CancelDownload or OnDisable and checked first on completion, so a cancelled
        /// download is never marked as downloaded.
        /// </summary>
        private bool cancelled = false;

        #endregion

        #region Inspector Methods

        void Awake()
        {
            Debug.Log("DLCDownloader start");

            // Forcing the maximum to 100 lets the percent values be written to the slider
            // directly.
            if (progressBar != null && progressBar.maxValue != 100)
                progressBar.maxValue = 100;
            
            if (progressBar != null)
                progressBar.value = 0;

            currentDLC = Singleton<DLCManager>.Instance.FoundDLC(bundleName);
            uri = Singleton<DLCManager>.Instance.GetDLCUrl(bundleName);
            string path = Singleton<DLCManager>.Instance.GetDLCPath(bundleName);
            // The full path is split into folder and file name; for example, "a/dlc/x.bundle"
            // gives folder "a/dlc" and file "x.bundle".
            fileName = Path.GetFileName(path);
            savePath = Path.GetDirectoryName(path);

            DirectoryInfo directoryInfo = new DirectoryInfo(savePath);
            if (!directoryInfo.Exists)
            {
                Directory.CreateDirectory(savePath);
            }

            if (onStart)
            {
                DownloadFile();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Hides the download button, shows the frame, fires onStartLoaded, clears any earlier
        /// cancel and starts an async download to savePath/fileName.
        /// </summary>
        public void DownloadFile()
        {
            if (downloadButton != null)
                downloadButton.SetActive(false);

            if (downloadFrame != null)
                downloadFrame.SetActive(true);

            if (onStartLoaded != null)
                onStartLoaded.Invoke();

            cancelled = false;
            client = new WebClient();
            client.DownloadFileAsync(new System.Uri(uri), $"{savePath}/{fileName}");
            downloading = true;

            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += DownloadFileCompleted;
        }


        /// <summary>
        /// Three independent phases are handled here: live download progress, a one-time finished
        /// or cancelled update, and unpacking progress.
        /// </summary>
        void Update()
        {
            if (downloading)
            {
                if (progressBar != null)
                    progressBar.value = progress;

                if (progressText != null)
                    progressText.text = progress + "% ";

                if (showBytes && bytesText != null)
                    bytesText.text = "Recieved : " + bytes + " kb";
            }

            if (finished)
            {
                // Cancelled downloads reset the texts, and clearing finished makes this run only
                // once.
                if (cancelled)
                {
                    if (bytesText != null)
                        bytesText.text = "Canceled";

                    if (progressText != null)
                        progressText.text = "0 %";

                    finished = false;
                }
                else
                {
                    // Without loadBundle the finished button appears now, and the download button
                    // and frame are hidden in the same step.
                    if (!loadBundle)
                    {
                        if (finishedButton != null)
                            if (!finishedButton.activeSelf)
                            {
                                finishedButton.SetActive(true);

                                if (downloadButton != null)
                                    downloadButton.SetActive(false);

                                if (downloadFrame != null)
                                    downloadFrame.SetActive(false);
                            }
                    }

                    if (bytesText != null)
                        bytesText.text = "Recieved : Completed";

                    if (progressText != null)
                        progressText.text = "100 %";

                    finished = false;

                    // Loads only when the completion marked the DLC as downloaded; the pattern
                    // also rules out a null currentDLC.
                    if (loadBundle && currentDLC is {IsDownloaded: true})
                    {
                        StartCoroutine(LoadCurrentBundle());
                    }
                }
            }

            if (loadingBundle)
            {
                // Request progress runs from 0 to 1 and is scaled here, so 0.42 shows as 42.
                if (progressBar != null)
                    progressBar.value = bundleRequest.progress * 100;

                if (progressText != null)
                {
                    var progressValue = (int) (bundleRequest.progress * 100);
                    progressText.text = progressValue + "% ";
                }

                if (showBytes && bytesText != null)
                    bytesText.text = "Unpacking...";
            }
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Cancellation is checked before the error, so a cancelled transfer takes the cancel
            // path whatever e reports.
            if (cancelled == true)
            {
                Debug.Log("Canceled");
                downloading = false;
                finished = true;
            }
            else if (e.Error == null)
            {
                Debug.Log("Completed");
                downloading = false;
                finished = true;

                if (onDownloaded != null)
                    onDownloaded.Invoke();
                currentDLC.IsDownloaded = true;
            }
            else
            {
                Debug.Log("Download error! Info: " + e.Error);

                // Removes the partial file so no incomplete bundle is left at the target path, and
                // the download button is shown again so the player can retry.
                File.Delete(Path.Combine(savePath, fileName));
                
                if (downloadButton != null)
                    downloadButton.SetActive(true);

                if (onError != null)
                    onError.Invoke();
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The whole percent received, for example 25 for 2,500,000 of 10,000,000 bytes; 0 while
            // the server gives no length.
            progress = e.ProgressPercentage;
            // The same example gives "2500 / 10000".
            bytes = (e.BytesReceived / 1000 + " / " + e.TotalBytesToReceive / 1000);
        }
        #endregion

        #region Buttons

        //Cancel Downloading
        public void CancelDownload()
        {
            // The flag is set before CancelAsync so the completion handler sees it.
            cancelled = true;
            if (client != null)
                client.CancelAsync();

            if (downloadButton != null)
                downloadButton.SetActive(true);
        }

        #endregion

        #region Disable

        /// <summary>
        /// Disabling the object also cancels a download in progress, and its completion then takes
        /// the cancelled branch.
        /// </summary>
        private void OnDisable()
        {
            cancelled = true;
            
            if (client != null)
            {
                client.CancelAsync();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the bundle from the DLC's path while Update shows unpacking progress through
        /// loadingBundle. A null result is logged and stops loading without calling FinishLoading,
        /// so the finished UI and the PlayerPrefs flag are never set.
        /// </summary>
        private IEnumerator LoadCurrentBundle()
        {
            bundleRequest = AssetBundle.LoadFromFileAsync(currentDLC.Path);
            loadingBundle = true;
            yield return bundleRequest;
            currentDLC.AssetBundle = bundleRequest.assetBundle;
            if (currentDLC.AssetBundle == null)
            {
                Debug.Log($"Failed to load bundle {currentDLC.Name}");
                loadingBundle = false;
                yield break;
            }

            loadingBundle = false;
            FinishLoading();
        }

        /// <summary>
        /// Puts the UI into its final state, invokes onBundleLoaded and saves the downloaded flag.
        /// </summary>
        private void FinishLoading()
        {
            if (progressBar != null)
                progressBar.value = 100;

            if (progressText != null)
                progressText.text = "100% ";

            if (showBytes && bytesText != null)
                bytesText.text = "Completed!";

            if (finishedButton != null)
                finishedButton.SetActive(true);

            if (downloadButton != null)
                downloadButton.SetActive(false);

            if (downloadFrame != null)
                downloadFrame.SetActive(false);

            if (onBundleLoaded != null)
                onBundleLoaded.Invoke();
            Debug.LogFormat("set dlc {0} downloaded", currentDLC.Name);
            // For a DLC named "maps", the key is "maps.isDownloaded" with value 1, and Save writes
            // it to storage right away.
            PlayerPrefs.SetInt($"{currentDLC.Name}.isDownloaded", 1);
            PlayerPrefs.Save();
        }
        #endregion
    }
}
