/*
 * Extends ValuePoint with a distance, so known points can be sorted by how far they lie from a
 * lattice point.
 */
using System.Drawing;


namespace GALMEZA.Symos97.Base
{
     public class ValuePointWithDistance:ValuePoint
     {
         double m_Distance;

         /// <summary>
         /// Leaves the point, the value and the distance at zero.
         /// </summary>
         public ValuePointWithDistance() { }

         public ValuePointWithDistance(PointF point, double value, double distance)
         {
             Point = point;
             Value = value;
             m_Distance = distance;
         }

         public override string ToString()
         {
             return string.Format("{0},{1},{2},{3}", Point.X, Point.Y, Value, m_Distance);
         }

         public double Distance
         {
             get { return m_Distance; }
             set { m_Distance = value; }
         }
     }
}
