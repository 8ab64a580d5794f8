using System;
using System.Drawing;

namespace GALMEZA.Library
{
    /// <summary>
    /// Pomocné funkce pro kreslení.
    /// </summary>
    public static class MyDrawing
    {
        /// <summary>
        /// i-tá barva (0 až count-1) z lineárního přechodu složek ARGB od barvy from do barvy to.
        /// </summary>
        public static Color GetColor(Color from, Color to, int count, int i)
        {
            double t = count > 1 ? (double)i / (count - 1) : 0;
            return Color.FromArgb(Mix(from.A, to.A, t), Mix(from.R, to.R, t), Mix(from.G, to.G, t), Mix(from.B, to.B, t));
        }

        private static int Mix(byte from, byte to, double t)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(from + (to - from) * t)));
        }
    }
}
