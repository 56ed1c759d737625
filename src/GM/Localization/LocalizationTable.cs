/*
 * Data asset with the game's texts: one entry per localization key (Resources/Localization).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GM.Localization
{
    public class LocalizationTable : ScriptableObject
    {
        public List<LocalizationEntry> entries;
    }

    [Serializable]
    public class LocalizationEntry
    {
        public string key;
        public string value;
    }
}
