/*
 * Gives the text for a localization key from the table in Resources/Localization. A key that the
 * table lacks is returned as it is.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GM.Localization
{
    public class LocalizationService : MonoSingleton<LocalizationService>
    {
        private const string TablePath = "Localization";

        private Dictionary<string, string> _texts;

        public string GetTextByKey(string key)
        {
            if (_texts == null)
            {
                LoadTable();
            }

            string text;
            if (key != null && _texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        private void LoadTable()
        {
            _texts = new Dictionary<string, string>();
            var table = Resources.Load<LocalizationTable>(TablePath);
            if (table == null)
            {
                Debug.LogError("Localization table not found: " + TablePath);
                return;
            }

            foreach (LocalizationEntry entry in table.entries)
            {
                _texts[entry.key] = entry.value;
            }
        }
    }
}
