using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace GALMEZA.Library
{
    /// <summary>
    /// Pomocné funkce pro DataTable.
    /// </summary>
    public static class MyDataTable
    {
        /// <summary>
        /// Uloží tabulku jako text: s hlavičkou, oddělovač ";", kódování Unicode, aktuální kultura.
        /// </summary>
        public static void SaveAsCSV(DataTable dataTable, string fileName)
        {
            SaveAsCSV(dataTable, fileName, true, ";", Encoding.Unicode, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Uloží tabulku jako text s oddělovačem delimiter; hodnoty se formátují podle kultury
        /// cultureInfo. Hodnota obsahující oddělovač, uvozovky nebo konec řádku se uzavře do uvozovek.
        /// </summary>
        public static void SaveAsCSV(DataTable dataTable, string fileName, bool isExportHeader, string delimiter,
            Encoding encoding, CultureInfo cultureInfo)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, encoding))
            {
                string[] fields = new string[dataTable.Columns.Count];
                if (isExportHeader)
                {
                    for (int i = 0; i < fields.Length; i++)
                        fields[i] = Quote(dataTable.Columns[i].Caption, delimiter);
                    writer.WriteLine(string.Join(delimiter, fields));
                }
                foreach (DataRow row in dataTable.Rows)
                {
                    for (int i = 0; i < fields.Length; i++)
                        fields[i] = Quote(Convert.ToString(row[i], cultureInfo), delimiter);
                    writer.WriteLine(string.Join(delimiter, fields));
                }
            }
        }

        private static string Quote(string value, string delimiter)
        {
            if (value.Contains(delimiter) || value.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }
    }
}
