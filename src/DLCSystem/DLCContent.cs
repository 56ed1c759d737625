/*
 * Runtime record of one DLC: its name, the file path of its bundle, whether that file is
 * downloaded, and the AssetBundle once it is loaded. IsLoaded is derived purely from AssetBundle
 * being non-null.
 */
using System.IO;
using UnityEngine;

namespace DLCSystem
{
    public class DLCContent
    {
        private string name;
        private string path;
        private bool isDownloaded;
        /// <summary>
        /// Assigned by the bundle loader; it stays null until loading succeeds.
        /// </summary>
        public AssetBundle AssetBundle;

        public DLCContent(string name, string path)
        {
            this.name = name;
            this.path = path;
        }

        public string Path
        {
            get => path;
        }

        public string Name
        {
            get => name;
        }
        
        public bool IsDownloaded
        {
            get => isDownloaded;
            // DLCDownloader sets this to true when a download completes without cancellation or
            // error.
            set => isDownloaded = value;
        }

        public bool IsLoaded
        {
            get => AssetBundle != null;
        }
    }
}
