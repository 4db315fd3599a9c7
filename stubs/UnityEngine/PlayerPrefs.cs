// Stand-in for UnityEngine.PlayerPrefs: string keys kept in PlayerPrefs.txt in the program's output
// folder, one "key<TAB>value" a line, so that a later start reads what an earlier one saved.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static string GetString(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in prefs)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split(new[] { '\t' }, 2);
                    prefs[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
                }
            }
            return prefs;
        }
    }
}
