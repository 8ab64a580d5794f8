using System;

namespace GALMEZA.Library
{
    public class JTSKCoordinate
    {
        /// <summary>
        /// JTSK X meters
        /// </summary>
        public double X;

        /// <summary>
        /// JTSK Y meters
        /// </summary>
        public double Y;

        /// <summary>
        /// Initializes a new instance of the <see cref="JTSKCoordinate"/> class.
        /// </summary>
        /// <param name="x">The X coordinate meters.</param>
        /// <param name="y">The Y coordinate meters.</param>
        public JTSKCoordinate(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets the WGS84 coordinate.
        /// </summary>
        /// <value>
        /// The WGS84 coordinate.
        /// </value>
        public WGS84Coordinate WGS84Coordinate
        {
            // Recomputed on every read and never cached, so changes to X or Y show up immediately.
            get { return Transformation.TransformWGS84(this); }
        }

        public override string ToString()
        {
            // Doubled braces print literal braces; numbers follow the current culture, so the
            // decimal separator can vary.
            return String.Format("JTSK: {{{0}m; {1}m}}", X, Y);
        }
    }
}
