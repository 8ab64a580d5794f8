using System;
using System.Collections.Generic;
using System.Drawing;

namespace GALMEZA.Library
{
    /// <summary>
    /// Geometrické výpočty v rovině. Osa X míří na východ, osa Y na sever; azimut se měří
    /// ve stupních od severu ve směru hodinových ručiček (0 až 360).
    /// </summary>
    public class MyGeo
    {
        /// <summary>
        /// Kvadrant souřadné roviny. Obě sady jmen mají stejné hodnoty.
        /// </summary>
        public enum Quadrant
        {
            None = 0,
            Q1 = 1,
            Q2 = 2,
            Q3 = 3,
            Q4 = 4,
            Quadrant0_NA = None,
            Quadrant1_I = Q1,
            Quadrant2_II = Q2,
            Quadrant3_III = Q3,
            Quadrant4_IV = Q4
        }

        /// <summary>
        /// Vzdálenost dvou bodů.
        /// </summary>
        public static double Distance(PointF p1, PointF p2)
        {
            double dx = (double)p2.X - p1.X;
            double dy = (double)p2.Y - p1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Matematický úhel spojnice p1 → p2 ve stupních (od osy X proti směru hodinových ručiček).
        /// </summary>
        public static double GetAngle(PointF p1, PointF p2)
        {
            return Math.Atan2((double)p2.Y - p1.Y, (double)p2.X - p1.X) * MyConstants.DegreesInRad;
        }

        /// <summary>
        /// Převede matematický úhel ve stupních na azimut (0 až 360).
        /// </summary>
        public static double Angle2Azimuth(double angle)
        {
            double azimuth = (90 - angle) % 360;
            return azimuth < 0 ? azimuth + 360 : azimuth;
        }

        /// <summary>
        /// Azimut bodu p2 viděného z bodu p1.
        /// </summary>
        public static double GetAzimuth(PointF p1, PointF p2)
        {
            return Angle2Azimuth(GetAngle(p1, p2));
        }

        /// <summary>
        /// Body na spojnici od basePoint k targetPoint s krokem step, včetně obou koncových bodů.
        /// </summary>
        public static PointF[] GetPoints(PointF basePoint, PointF targetPoint, double step)
        {
            List<PointF> points = InnerPoints(basePoint, targetPoint, step);
            points.Insert(0, basePoint);
            if (Distance(basePoint, targetPoint) > 0)
                points.Add(targetPoint);
            return points.ToArray();
        }

        /// <summary>
        /// Vnitřní body spojnice (bez koncových bodů) po kroku step pro integraci terénního profilu.
        /// Pole je prázdné, když krok žádný vnitřní bod nedává; null, když koncové body splývají.
        /// </summary>
        public static PointF[] GetPointsForIntegral(PointF startPoint, PointF endPoint, double step)
        {
            return Distance(startPoint, endPoint) > 0 ? InnerPoints(startPoint, endPoint, step).ToArray() : null;
        }

        /// <summary>
        /// Střed úsečky.
        /// </summary>
        public static PointF GetCenterPoint(PointF p1, PointF p2)
        {
            return new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }

        /// <summary>
        /// Pravidelná síť countX × countY bodů v obdélníku daném protilehlými rohy, včetně rohů.
        /// </summary>
        public static PointF[] GeneratePoints(PointF startPoint, PointF endPoint, int countX, int countY)
        {
            double stepX = countX > 1 ? ((double)endPoint.X - startPoint.X) / (countX - 1) : 0;
            double stepY = countY > 1 ? ((double)endPoint.Y - startPoint.Y) / (countY - 1) : 0;
            return Grid(startPoint, stepX, stepY, Math.Max(countX, 0), Math.Max(countY, 0));
        }

        /// <summary>
        /// Síť bodů od počátečního rohu směrem ke koncovému s roztečí stepX a stepY, jen uvnitř obdélníku.
        /// </summary>
        public static PointF[] GeneratePoints(PointF startPoint, PointF endPoint, double stepX, double stepY)
        {
            double sizeX = Math.Abs((double)endPoint.X - startPoint.X);
            double sizeY = Math.Abs((double)endPoint.Y - startPoint.Y);
            int countX = stepX > 0 ? (int)Math.Floor(sizeX / stepX + 1e-9) + 1 : 1;
            int countY = stepY > 0 ? (int)Math.Floor(sizeY / stepY + 1e-9) + 1 : 1;
            return Grid(startPoint, endPoint.X < startPoint.X ? -stepX : stepX,
                endPoint.Y < startPoint.Y ? -stepY : stepY, countX, countY);
        }

        /// <summary>
        /// Kvadrant souřadné roviny, ve kterém leží celý obdélník; None, když zasahuje do více
        /// kvadrantů nebo je prázdný. Šířka a výška mohou být záporné.
        /// </summary>
        public static Quadrant GetQuadrant(RectangleF rect)
        {
            if (rect.Width == 0 && rect.Height == 0)
                return Quadrant.None;
            float x1 = rect.X, x2 = rect.X + rect.Width, y1 = rect.Y, y2 = rect.Y + rect.Height;
            bool east = x1 >= 0 && x2 >= 0, west = x1 <= 0 && x2 <= 0;
            bool north = y1 >= 0 && y2 >= 0, south = y1 <= 0 && y2 <= 0;
            if (east && north) return Quadrant.Q1;
            if (west && north) return Quadrant.Q2;
            if (west && south) return Quadrant.Q3;
            if (east && south) return Quadrant.Q4;
            return Quadrant.None;
        }

        /// <summary>
        /// count hodnot rovnoměrně od valueFrom do valueTo včetně obou krajních.
        /// </summary>
        public static double[] LinearInterpolation(double valueFrom, double valueTo, int count)
        {
            double[] values = new double[Math.Max(count, 0)];
            for (int i = 0; i < values.Length; i++)
                values[i] = count > 1 ? valueFrom + (valueTo - valueFrom) * i / (count - 1) : valueFrom;
            return values;
        }

        /// <summary>
        /// Lineární interpolace hodnoty v bodě x mezi body (x0; y0) a (x1; y1).
        /// </summary>
        public static double LinearInterpolationValue(int x0, double y0, int x1, double y1, double x)
        {
            if (x1 == x0)
                return y0;
            return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
        }

        /// <summary>
        /// Body spojnice ve vzdálenostech step, 2·step, … od p1, kratších než délka spojnice.
        /// </summary>
        private static List<PointF> InnerPoints(PointF p1, PointF p2, double step)
        {
            double distance = Distance(p1, p2);
            List<PointF> points = new List<PointF>();
            if (distance <= 0 || step <= 0)
                return points;
            // Tolerance brání tomu, aby se koncový bod vlivem zaokrouhlení započetl jako vnitřní.
            for (int k = 1; k * step < distance - step * 1e-9; k++)
            {
                double t = k * step / distance;
                points.Add(new PointF((float)(p1.X + (p2.X - p1.X) * t), (float)(p1.Y + (p2.Y - p1.Y) * t)));
            }
            return points;
        }

        private static PointF[] Grid(PointF startPoint, double stepX, double stepY, int countX, int countY)
        {
            PointF[] points = new PointF[countX * countY];
            int i = 0;
            for (int iy = 0; iy < countY; iy++)
                for (int ix = 0; ix < countX; ix++)
                    points[i++] = new PointF((float)(startPoint.X + ix * stepX), (float)(startPoint.Y + iy * stepY));
            return points;
        }
    }
}
