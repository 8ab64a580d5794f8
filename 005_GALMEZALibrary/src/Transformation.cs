using System;

namespace GALMEZA.Library
{
    /// <summary>
    /// Převody souřadnic mezi S-JTSK a WGS84.
    /// </summary>
    public static class Transformation
    {
        #region Parametry

        // Besselův elipsoid (1841)
        private const double BesselA = 6377397.155;
        private const double BesselInvF = 299.1528128;

        // WGS84
        private const double WgsA = 6378137.0;
        private const double WgsInvF = 298.257223563;

        // Křovákovo zobrazení: šířka středu zobrazení, délka počátku (od Greenwiche),
        // doplněk šířky pólu kužele, šířka nezkreslené rovnoběžky a měřítko na ní.
        private const double PhiC = 49.5 * Math.PI / 180;
        private const double Lambda0 = (24 + 50.0 / 60) * Math.PI / 180;
        private const double AlphaC = (30 + 17.0 / 60 + 17.30311 / 3600) * Math.PI / 180;
        private const double PhiP = 78.5 * Math.PI / 180;
        private const double K0 = 0.9999;

        // Helmertova transformace S-JTSK → WGS84 (konvence position vector): posuny v m,
        // rotace v úhlových vteřinách, změna měřítka v ppm.
        private const double Tx = 570.69, Ty = 85.69, Tz = 462.84;
        private const double Rx = 4.99821, Ry = 1.58676, Rz = 5.2611;
        private const double Scale = 3.543;

        #endregion

        /// <summary>
        /// Převede rovinné souřadnice S-JTSK (X jižně, Y západně; záporné hodnoty se berou
        /// v absolutní hodnotě) na zeměpisné souřadnice WGS84. Výška nad elipsoidem se bere nulová.
        /// </summary>
        public static WGS84Coordinate TransformWGS84(JTSKCoordinate jtsk)
        {
            double phi, lambda;
            InverseKrovak(Math.Abs(jtsk.X), Math.Abs(jtsk.Y), out phi, out lambda);

            double x, y, z;
            ToGeocentric(phi, lambda, BesselA, BesselInvF, out x, out y, out z);

            // Helmertova transformace (7 parametrů)
            double s = 1 + Scale * 1e-6;
            double rx = Rx / 3600 * Math.PI / 180, ry = Ry / 3600 * Math.PI / 180, rz = Rz / 3600 * Math.PI / 180;
            double xw = Tx + s * (x - rz * y + ry * z);
            double yw = Ty + s * (rz * x + y - rx * z);
            double zw = Tz + s * (-ry * x + rx * y + z);

            FromGeocentric(xw, yw, zw, WgsA, WgsInvF, out phi, out lambda);
            return new WGS84Coordinate(phi * 180 / Math.PI, lambda * 180 / Math.PI);
        }

        /// <summary>
        /// Inverzní Křovákovo zobrazení: rovinné X (jih), Y (západ) → šířka a délka na Besselově
        /// elipsoidu v radiánech (délka od Greenwiche).
        /// </summary>
        private static void InverseKrovak(double x, double y, out double phi, out double lambda)
        {
            double e2 = 1 - Math.Pow(1 - 1 / BesselInvF, 2);
            double e = Math.Sqrt(e2);
            double sinPhiC = Math.Sin(PhiC);

            double a = BesselA * Math.Sqrt(1 - e2) / (1 - e2 * sinPhiC * sinPhiC);
            double b = Math.Sqrt(1 + e2 * Math.Pow(Math.Cos(PhiC), 4) / (1 - e2));
            double gamma0 = Math.Asin(sinPhiC / b);
            double t0 = Math.Tan(Math.PI / 4 + gamma0 / 2)
                * Math.Pow((1 + e * sinPhiC) / (1 - e * sinPhiC), e * b / 2)
                / Math.Pow(Math.Tan(Math.PI / 4 + PhiC / 2), b);
            double n = Math.Sin(PhiP);
            double r0 = K0 * a / Math.Tan(PhiP);

            double r = Math.Sqrt(x * x + y * y);
            double theta = Math.Atan2(y, x);
            double d = theta / n;
            double t = 2 * (Math.Atan(Math.Pow(r0 / r, 1 / n) * Math.Tan(Math.PI / 4 + PhiP / 2)) - Math.PI / 4);
            double u = Math.Asin(Math.Cos(AlphaC) * Math.Sin(t) - Math.Sin(AlphaC) * Math.Cos(t) * Math.Cos(d));
            double v = Math.Asin(Math.Cos(t) * Math.Sin(d) / Math.Cos(u));

            phi = u;
            for (int i = 0; i < 20; i++)
            {
                double sinPhi = Math.Sin(phi);
                double next = 2 * (Math.Atan(Math.Pow(t0, -1 / b) * Math.Pow(Math.Tan(u / 2 + Math.PI / 4), 1 / b)
                    * Math.Pow((1 + e * sinPhi) / (1 - e * sinPhi), e / 2)) - Math.PI / 4);
                bool done = Math.Abs(next - phi) < 1e-14;
                phi = next;
                if (done)
                    break;
            }
            lambda = Lambda0 - v / b;
        }

        private static void ToGeocentric(double phi, double lambda, double a, double invF, out double x, out double y, out double z)
        {
            double e2 = 1 - Math.Pow(1 - 1 / invF, 2);
            double sinPhi = Math.Sin(phi);
            double nu = a / Math.Sqrt(1 - e2 * sinPhi * sinPhi);
            x = nu * Math.Cos(phi) * Math.Cos(lambda);
            y = nu * Math.Cos(phi) * Math.Sin(lambda);
            z = nu * (1 - e2) * sinPhi;
        }

        private static void FromGeocentric(double x, double y, double z, double a, double invF, out double phi, out double lambda)
        {
            double e2 = 1 - Math.Pow(1 - 1 / invF, 2);
            double p = Math.Sqrt(x * x + y * y);
            lambda = Math.Atan2(y, x);
            phi = Math.Atan2(z, p * (1 - e2));
            for (int i = 0; i < 10; i++)
            {
                double sinPhi = Math.Sin(phi);
                double nu = a / Math.Sqrt(1 - e2 * sinPhi * sinPhi);
                double h = p / Math.Cos(phi) - nu;
                phi = Math.Atan2(z, p * (1 - e2 * nu / (nu + h)));
            }
        }
    }
}
