/*
 * Asset holding the list of DLC records, one DLCData per entry.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DLCSystem
{
    public class DLCConfig : ScriptableObject
    {
        public List<DLCData> dlcList;
    }
}
