/*
 * Mutable pairing of a map point with a double value, used both for known values and for lattice
 * points whose Value is filled in later.
 */
using System.Drawing;

namespace GALMEZA.Symos97.Base
{
    public class ValuePoint
    {
        double m_Value;
        PointF m_Point;

        public ValuePoint() { }
        
        public ValuePoint(PointF point, double value)
        {
            m_Point = point;
            m_Value = value;
        }

        /// <summary>
        /// Formats as x,y,value using the current culture's number format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2}", m_Point.X, m_Point.Y, m_Value); 
        }

        #region Properties
        public double Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }


        public PointF Point
        {
            get { return m_Point; }
            set { m_Point = value; }
        } 
        #endregion
    }
}
