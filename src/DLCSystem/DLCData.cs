/*
 * Serializable record of one DLC's name and whether it is downloaded.
 */
using DLCSystem;
using UnityEngine;


namespace DLCSystem
{
    [System.Serializable]
    public class DLCData
    {
        
        public string name;
        public bool isDownloaded;
    }
}
