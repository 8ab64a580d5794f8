using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace GALMEZA.Library
{
    /// <summary>
    /// Informace o spuštěném programu (vstupní sestavení; když není, např. pod testy, sestavení volajícího).
    /// </summary>
    public static class MyAssembly
    {
        /// <summary>
        /// WWW stránka programu.
        /// </summary>
        private const string constAppInfoURL = "http://www.vendor.example/";

        /// <summary>
        /// Jméno souboru nápovědy, který leží vedle programu.
        /// </summary>
        private const string constHelpFileName = "SYMOS97.chm";

        /// <summary>
        /// Titulek (AssemblyTitle) programu, není-li uveden, jméno sestavení.
        /// </summary>
        public static string GetAssemblyTitle()
        {
            Assembly assembly = GetAssembly(Assembly.GetCallingAssembly());
            AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            return title != null && title.Title.Length > 0 ? title.Title : assembly.GetName().Name;
        }

        public static string GetAssemblyName()
        {
            return GetAssembly(Assembly.GetCallingAssembly()).GetName().Name;
        }

        public static string GetAssemblyVersion()
        {
            return GetAssembly(Assembly.GetCallingAssembly()).GetName().Version.ToString();
        }

        /// <summary>
        /// Úplná cesta k souboru nápovědy programu.
        /// </summary>
        public static string GetHelpNameSpace()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, constHelpFileName);
        }

        /// <summary>
        /// Otevře WWW stránku programu v prohlížeči.
        /// </summary>
        public static void ShowAppInfoOnWEB()
        {
            try
            {
                Process.Start(constAppInfoURL);
            }
            catch (Exception)
            {
                // Bez prohlížeče se stránka prostě neotevře.
            }
        }

        /// <summary>
        /// Složka uživatelských dat programu (ApplicationData/GALMEZA/jméno programu), vytvoří se, když chybí.
        /// </summary>
        public static string GetUserAppDataPath()
        {
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GALMEZA"),
                GetAssembly(Assembly.GetExecutingAssembly()).GetName().Name);
            Directory.CreateDirectory(path);
            return path;
        }

        private static Assembly GetAssembly(Assembly calling)
        {
            return Assembly.GetEntryAssembly() ?? calling;
        }
    }
}
