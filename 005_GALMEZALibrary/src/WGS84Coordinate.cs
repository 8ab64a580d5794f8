using System;

namespace GALMEZA.Library
{
    public class WGS84Coordinate
    {
        /// <summary>
        /// Zeměpisná šířka ve stupních (sever kladně).
        /// </summary>
        public double Latitude;

        /// <summary>
        /// Zeměpisná délka ve stupních (východ kladně, od Greenwiche).
        /// </summary>
        public double Longitude;

        public WGS84Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
