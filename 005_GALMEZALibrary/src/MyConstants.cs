using System;

namespace GALMEZA.Library
{
    /// <summary>
    /// Obecné konstanty.
    /// </summary>
    public static class MyConstants
    {
        /// <summary>
        /// Počet stupňů v jednom radiánu (180/π); úhel ve stupních / DegreesInRad = úhel v radiánech.
        /// </summary>
        public const double DegreesInRad = 180.0 / Math.PI;
    }
}
