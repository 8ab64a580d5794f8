using System;
using System.Collections.Generic;

namespace GALMEZA.Library
{
    /// <summary>
    /// Zpracovaný příkazový řádek: přepínače (např. "/L" nebo "-L") a ostatní parametry.
    /// </summary>
    public class CCommandLine
    {
        private List<string> m_Switches = new List<string>();
        private List<string> m_Parameters = new List<string>();

        public CCommandLine(string[] args)
        {
            foreach (string arg in args)
            {
                // Přepínač je "/" nebo "-" a jméno bez dalších "/", "\" a "." (cesta "/home/a.s97" přepínačem není).
                if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-') && arg.IndexOfAny(new char[] { '/', '\\', '.' }, 1) < 0)
                    m_Switches.Add(arg.Substring(1));
                else
                    m_Parameters.Add(arg);
            }
        }

        /// <summary>
        /// Počet parametrů, které nejsou přepínači.
        /// </summary>
        public int Count
        {
            get { return m_Parameters.Count; }
        }

        /// <summary>
        /// Parametr (ne přepínač) s daným pořadím.
        /// </summary>
        public string this[int index]
        {
            get { return m_Parameters[index]; }
        }

        /// <summary>
        /// Zda byl zadán přepínač; nezáleží na velikosti písmen ani na tom, zda začíná "/" nebo "-".
        /// </summary>
        public bool IsExistSwitch(string name)
        {
            string switchName = name.TrimStart('/', '-');
            return m_Switches.Exists(s => string.Equals(s, switchName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
