using System;

namespace GALMEZA.Library
{
    /// <summary>
    /// Různé pomocné funkce.
    /// </summary>
    public static class MyOther
    {
        /// <summary>
        /// Zkrátí cestu k souboru na nejvýše maxLength znaků (např. pro menu): začátek cesty,
        /// "..." a jméno souboru, které zůstane celé, pokud se vejde.
        /// </summary>
        public static string ReduceLengthOfFileName(string fileName, int maxLength)
        {
            if (fileName == null || fileName.Length <= maxLength)
                return fileName;
            // Jméno souboru i s oddělovačem, který mu v cestě předchází.
            string name = fileName.Substring(Math.Max(fileName.LastIndexOfAny(new char[] { '\\', '/' }), 0));
            int head = maxLength - 3 - name.Length;
            if (head > 0)
                return fileName.Substring(0, head) + "..." + name;
            // Ani samotné jméno se nevejde: ponechá se jeho konec.
            return "..." + fileName.Substring(fileName.Length - Math.Max(maxLength - 3, 0));
        }
    }
}
