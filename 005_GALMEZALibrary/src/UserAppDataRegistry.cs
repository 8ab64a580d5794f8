/*
 * Keeps per-user string settings as "key=value" lines in a text file in the user's
 * application-data folder. No data is cached, so each GetValue or SetValue call reads the whole
 * file again through Read. SetValue then writes back every pair it read, plus the changed one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GALMEZA.Library.MyRegistry
{
    /// <summary>
    /// Náhrada registru uživatelských dat: dvojice klíč=hodnota v textovém souboru
    /// v ApplicationData aktuálního uživatele.
    /// </summary>
    public static class UserAppDataRegistry
    {
        private const string constFileName = "UserAppDataRegistry.txt";

        /// <summary>
        /// Hodnota klíče; není-li uložena, vrací dflt.
        /// </summary>
        public static object GetValue(string key, string dflt)
        {
            string value;
            // A missing file and a missing key both return dflt.
            return Read().TryGetValue(key, out value) ? value : dflt;
        }

        public static void SetValue(string key, string value)
        {
            Dictionary<string, string> values = Read();
            // The indexer adds a new key or overwrites an existing one, so the rewritten file
            // keeps one line per key.
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(GetFileName(), lines.ToArray());
        }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string file = GetFileName();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int pos = line.IndexOf('=');
                    // The split is at the first '=', so "a=b=c" gives key "a" and value "b=c".
                    // Lines with no '=' or an empty key are skipped, and a later duplicate key
                    // wins.
                    if (pos > 0)
                        values[line.Substring(0, pos)] = line.Substring(pos + 1);
                }
            }
            return values;
        }

        private static string GetFileName()
        {
            return Path.Combine(MyAssembly.GetUserAppDataPath(), constFileName);
        }
    }
}
