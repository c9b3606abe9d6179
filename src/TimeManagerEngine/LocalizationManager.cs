/*
 * Texts by id, read once from StreamingAssets/Localization/strings.txt: one "id<TAB>text" per line,
 * "\n" in a text meaning a line break. An id without a text comes back as itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
    public static class LocalizationManager
    {
        private static Dictionary<string, string> strings;

        public static string GetLocalizedString(string id)
        {
            if (strings == null)
            {
                Load();
            }
            string text;
            if (id != null && strings.TryGetValue(id, out text))
            {
                return text;
            }
            return id;
        }

        private static void Load()
        {
            strings = new Dictionary<string, string>();
            string path = Path.Combine(Application.streamingAssetsPath, "Localization/strings.txt");
            if (!File.Exists(path))
            {
                Debug.LogError("LocalizationManager: no " + path);
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab <= 0)
                {
                    continue;
                }
                strings[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }
    }
}
