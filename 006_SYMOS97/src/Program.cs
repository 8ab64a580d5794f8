using System;
using System.Windows.Forms;

namespace SYMOS97
{
    /// <summary>
    ///     Spouštěcí třída aplikace SYMOS'97.
    /// </summary>
    static class Program
    {
        /// <summary>
        ///     Hlavní vstupní bod aplikace. Zpracuje příkazový řádek a otevře hlavní okno.
        /// </summary>
        /// <param name="args">Parametry příkazového řádku.</param>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMainX(new GALMEZA.Library.CCommandLine(args)));
        }
    }
}
