using System;
using System.Collections.Generic;
using System.IO;

namespace GALMEZA.Library
{
    /// <summary>
    /// Seznam naposledy použitých souborů: nejnovější je první, bez opakování, nejvýše MaxCount
    /// položek. Ukládá se pro každého uživatele do textového souboru v ApplicationData.
    /// </summary>
    public class RecentStack
    {
        private const string constFileName = "RecentFiles.txt";

        private List<string> m_ItemColl = new List<string>();
        private int m_MaxCount;

        public RecentStack(int maxCount)
        {
            m_MaxCount = maxCount;
        }

        public int Count
        {
            get { return m_ItemColl.Count; }
        }

        public int MaxCount
        {
            get { return m_MaxCount; }
        }

        public string this[int index]
        {
            get { return m_ItemColl[index]; }
        }

        /// <summary>
        /// Přidá položku na začátek; stejná položka se z dřívějšího místa odstraní.
        /// </summary>
        public void Add(string item)
        {
            m_ItemColl.RemoveAll(s => string.Equals(s, item, StringComparison.OrdinalIgnoreCase));
            m_ItemColl.Insert(0, item);
            if (m_ItemColl.Count > m_MaxCount)
                m_ItemColl.RemoveRange(m_MaxCount, m_ItemColl.Count - m_MaxCount);
        }

        /// <summary>
        /// Načte uložený seznam; chybí-li soubor, seznam zůstane prázdný.
        /// </summary>
        public void Load()
        {
            m_ItemColl.Clear();
            string file = GetFileName();
            if (!File.Exists(file))
                return;
            string[] lines = File.ReadAllLines(file);
            // Od nejstaršího, aby Add zachoval pořadí a omezení MaxCount.
            for (int i = lines.Length - 1; i >= 0; i--)
            {
                if (lines[i].Length > 0)
                    Add(lines[i]);
            }
        }

        public void Save()
        {
            File.WriteAllLines(GetFileName(), m_ItemColl.ToArray());
        }

        private static string GetFileName()
        {
            return Path.Combine(MyAssembly.GetUserAppDataPath(), constFileName);
        }
    }
}
