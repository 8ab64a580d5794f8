/*
 * Builds contour segments for one level from scattered known values. A lattice of points in
 * staggered rows is laid over the bounds. Each lattice point gets a value by
 * inverse-square-distance weighting of its nearest known points, and the lattice is then cut into
 * triangles. CreateIzoline finds where the level crosses each triangle's edges and returns each
 * crossing as a RectangleF: X and Y are the start, and Width and Height are the offset to the end.
 * GenerateTrianglPointsArray must run before CreateTrianglPointArray, because it sets the point
 * counts and the array the latter reads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;


namespace GALMEZA.Symos97.Base
{
    public class IzolineGenerator
    {
        /// <summary>
        /// Column and row counts of the lattice, set by GenerateTrianglPointsArray and read by
        /// CreateTrianglPointArray.
        /// </summary>
        private int _pointCountX;
        private int _pointCountY;
        private ValuePoint[] _trianglePointArray;
        private RectangleF _bounds;
        private int _trianglKoef;
        private int _countOfNeightbor;
        /// <summary>
        /// Triangles stored as rows of three lattice points, kept between calls.
        /// </summary>
        ValuePoint[,] _trianglesArray;

        /// <summary>
        /// The lattice, its values and its triangles are rebuilt only when bounds, trianglKoef or
        /// countOfNeightbor differ from the previous call. A call with the same three arguments
        /// reuses the stored values even if valuePointColl has changed, and only the level is
        /// applied anew.
        /// </summary>
        public List<RectangleF> GetIzolines(RectangleF bounds, int trianglKoef, int countOfNeightbor,
                                  ValuePointColl valuePointColl, double value)
        {
            if (_bounds != bounds || _trianglKoef != trianglKoef || _countOfNeightbor != countOfNeightbor)
            {
                _bounds = bounds;
                _trianglKoef = trianglKoef;
                _countOfNeightbor = countOfNeightbor;

                ValuePoint[] knownPoints = valuePointColl.GetAsValuePointArray();
                // Keeps a lattice point from asking for more neighbours than there are known
                // points.
                int neighborCount = knownPoints.Length > 0
                                        ? Math.Min(countOfNeightbor, knownPoints.Length)
                                        : countOfNeightbor;

                _trianglePointArray = GenerateTrianglPointsArray(bounds, trianglKoef);

                for (int i = 0; i < _trianglePointArray.Length; i++)
                {
                    ValuePointWithDistance[] NeighborPointsArray =
                        GenerateNeighborPointsArray(knownPoints,
                                                    _trianglePointArray[i],
                                                    neighborCount);

                    CalculateTrianglPointValue(NeighborPointsArray, ref _trianglePointArray[i]);
                }
                _trianglesArray = CreateTrianglPointArray(bounds, trianglKoef);
            }

            return CreateIzoline(_trianglesArray, value);
        }

        /// <summary>
        /// Aims at (trianglKoef+1)² points, with rows √3/2 of a column step apart so the triangles
        /// are equilateral. The column count is the positive root of a quadratic in it. For
        /// trianglKoef 9 on a 1×1 square the root is about 9.13, which gives 9 columns and
        /// (int)(100/9.13+0.5) = 11 rows.
        /// </summary>
        public ValuePoint[] GenerateTrianglPointsArray(RectangleF bounds, int trianglKoef)
        {
            int pointCount = (trianglKoef + 1) * (trianglKoef + 1);

            double width = Math.Abs(bounds.Width);
            double height = Math.Abs(bounds.Height);

            double PointCountXPlus = (height - Math.Pow(3, 0.5) * width +
                                      Math.Pow(Math.Pow(Math.Pow(3, 0.5) * width - height, 2) +
                                               8 * height * Math.Pow(3, 0.5) * width * pointCount, 0.5)) /
                                     (4 * height);

            double PointCountXMinus = (height - Math.Pow(3, 0.5) * width -
                                       Math.Pow(Math.Pow(Math.Pow(3, 0.5) * width - height, 2) +
                                                8 * height * Math.Pow(3, 0.5) * width * pointCount, 0.5)) /
                                      (4 * height);

            if (PointCountXPlus > 0)
            {
                _pointCountX = (int) (PointCountXPlus + 0.5);
                _pointCountY = (int) (pointCount / PointCountXPlus + 0.5);
            }
            else if (PointCountXMinus > 0)
            {
                _pointCountX = (int) (PointCountXMinus + 0.5);
                _pointCountY = (int) (pointCount / (PointCountXMinus) + 0.5);
            }
            else
            {
                _pointCountX = 0;
                _pointCountY = 0;
            }

            // Odd rows are shifted half a step, so the width holds columns−0.5 steps. For 9
            // columns on width 1 the step is 2/17 ≈ 0.118 and the row step is ≈ 0.102, so 11 rows
            // span about 1.02.
            float xCoord = Convert.ToSingle((2 * width) / (2 * _pointCountX - 1));
            float yCoord = Convert.ToSingle(xCoord * Math.Pow(3, 0.5) / 2);

            // A negative width or height makes the lattice run from bounds.X or bounds.Y in the
            // negative direction.
            if (bounds.Width < 0)
                xCoord *= -1;
            
            if (bounds.Height <0)
                yCoord *= -1;

            _pointCountX = Math.Abs(_pointCountX);
            _pointCountY = Math.Abs(_pointCountY);

            // Points are stored row by row, so row i, column j is at i·_pointCountX + j. Every
            // value starts at 0 until CalculateTrianglPointValue sets it.
            _trianglePointArray = new ValuePoint[_pointCountX*_pointCountY];

            int position = 0;
            for (int i = 0; i < _pointCountY; i++)
            {
                if (i%2 == 0)
                {
                    for (int j = 0; j < _pointCountX; j++)
                    {
                        _trianglePointArray[position++] = new ValuePoint(
                            new PointF(bounds.X + j*xCoord, bounds.Y + i*yCoord), 0);
                    }
                }
                else
                {
                    for (int j = 0; j < _pointCountX; j++)
                    {
                        _trianglePointArray[position++] = new ValuePoint(
                            new PointF(bounds.X + xCoord/2 + j*xCoord, bounds.Y + i*yCoord), 0);
                    }
                }
            }
            return _trianglePointArray;
        }

        /// <summary>
        /// Returns the lattice from the latest GenerateTrianglPointsArray call, with whatever
        /// values have been set on it since.
        /// </summary>
        public ValuePoint[] GetTrianglePointArray()
        {
            return _trianglePointArray;
        }
        
        /// <summary>
        /// function to generate an array of known points that the closest to trianglePoint
        /// </summary>
        /// <param name="allResultsPointArray"> array of known points </param>
        /// <param name="trianglPoint"> calculation point </param>
        /// <param name="countOfNeighbor"> count of neighbors point </param>
        public ValuePointWithDistance[] GenerateNeighborPointsArray(
            ValuePoint[] allResultsPointArray, ValuePoint trianglPoint,
            int countOfNeighbor)
        {
            ValuePointWithDistance[] tmpPointArray = new ValuePointWithDistance[countOfNeighbor];

            ArrayList listPointWithDistance = new ArrayList();

            for (int i = 0; i < allResultsPointArray.Length; i++)
            {
                // Each known point is paired with its MyGeo.Distance to the lattice point, and the
                // list is then sorted nearest first.
                listPointWithDistance.Add(
                    new ValuePointWithDistance(allResultsPointArray[i].Point, allResultsPointArray[i].Value,
                                               Convert.ToSingle(GALMEZA.Library.MyGeo.Distance(
                                                   allResultsPointArray[i].Point,
                                                   trianglPoint.Point))
                        ));
            }
            listPointWithDistance.Sort(NeightborComparer);

            for (int j = 0; j < countOfNeighbor; j++)
            {
                // With fewer known points than requested, the remaining slots hold default entries
                // whose value and distance are 0.
                if (j<listPointWithDistance.Count)
                    tmpPointArray[j] = listPointWithDistance[j] as ValuePointWithDistance;
                else
                    tmpPointArray[j] = new ValuePointWithDistance();   
            }

            // Known points just beyond the cut that lie exactly as far away as the last kept one
            // are merged into it, and its value becomes the mean of all of them. For example, a
            // last kept value of 4 at distance 2 plus two more points at distance 2 with values 6
            // and 8 gives 6.
            double tmp = tmpPointArray[tmpPointArray.Length - 1].Value;
            int averageStep = 1;
            
            for (int n = tmpPointArray.Length;n<listPointWithDistance.Count; n++)
            {
                if (tmpPointArray[tmpPointArray.Length - 1].Distance ==
                    ((ValuePointWithDistance)listPointWithDistance[n]).Distance)
                {
                    tmp += ((ValuePointWithDistance)listPointWithDistance[n]).Value;
                    averageStep++;
                }
                else
                    break;
            }
            if(averageStep>1)
                tmpPointArray[tmpPointArray.Length - 1].Value = tmp/averageStep;   
            return tmpPointArray;
        }
        
        /// <summary>
        /// Sets the point's value to Σ v/d² ÷ Σ 1/d² over the neighbours: distances 1 and 2 with
        /// values 10 and 20 give (10 + 5) ÷ 1.25 = 12. A neighbour within 0.000001 stops the sum,
        /// and the first element's value is copied instead; for arrays from
        /// GenerateNeighborPointsArray that element is the nearest.
        /// </summary>
        public void CalculateTrianglPointValue(ValuePointWithDistance[] NeighborPointsArray, ref ValuePoint trianglPoint)
        {
            double tmpValuesSum = 0;
            double tmpKoefSum = 0;
            bool isDistZero = false;
            for (long i = 0; i < NeighborPointsArray.Length; i++)
            {
                if (NeighborPointsArray[i].Distance > 0.000001)
                {
                    tmpValuesSum += Math.Pow(NeighborPointsArray[i].Distance, -2)*NeighborPointsArray[i].Value;
                    tmpKoefSum += Math.Pow(NeighborPointsArray[i].Distance, -2);
                }
                else
                {
                    isDistZero = true;
                    break;
                }    
            }

            if (!isDistZero)
                trianglPoint.Value = Convert.ToSingle(tmpValuesSum/tmpKoefSum);
            else
                trianglPoint.Value = NeighborPointsArray[0].Value;
        }

        /// <summary>
        /// Splits each gap between lattice rows i and i+1 and columns j and j+1 into two triangles,
        /// giving 2·(rows−1)·(columns−1) triangles, which is 160 for a 9×11 lattice.
        /// </summary>
        public ValuePoint[,] CreateTrianglPointArray(RectangleF bounds, int trianglKoef)
        {
            ValuePoint[,] tmpTrianglePointArray = new ValuePoint[(_pointCountY - 1) * (_pointCountX - 1) * 2, 3];

            int n = 0;
            for (int i = 0; i < _pointCountY - 1; i++)
            {
                // On an even row, row i+1 is shifted half a step right, so the two triangles share
                // the edge from (i, j+1) to (i+1, j).
                if (i % 2 == 0)
                {
                    for (int j = 0; j < _pointCountX - 1; j++)
                    {
                        tmpTrianglePointArray[n, 0] = _trianglePointArray[i * _pointCountX + j];
                        tmpTrianglePointArray[n, 1] = _trianglePointArray[(i + 1) * _pointCountX + j];
                        tmpTrianglePointArray[n, 2] = _trianglePointArray[i * _pointCountX + j + 1];
                        n++;
                        tmpTrianglePointArray[n, 0] = _trianglePointArray[i * _pointCountX + j + 1];
                        tmpTrianglePointArray[n, 1] = _trianglePointArray[(i + 1) * _pointCountX + j];
                        tmpTrianglePointArray[n, 2] = _trianglePointArray[(i + 1) * _pointCountX + j + 1];
                        n++;
                    }
                }
                else
                {
                    // On an odd row, row i itself is the shifted one, so the shared edge runs from
                    // (i, j) to (i+1, j+1).
                    for (int j = 0; j < _pointCountX - 1; j++)
                    {
                        tmpTrianglePointArray[n, 0] = _trianglePointArray[i * _pointCountX + j];
                        tmpTrianglePointArray[n, 1] = _trianglePointArray[(i + 1) * _pointCountX + j];
                        tmpTrianglePointArray[n, 2] = _trianglePointArray[(i + 1) * _pointCountX + j + 1];
                        n++;
                        tmpTrianglePointArray[n, 0] = _trianglePointArray[i * _pointCountX + j];
                        tmpTrianglePointArray[n, 1] = _trianglePointArray[(i + 1) * _pointCountX + j + 1];
                        tmpTrianglePointArray[n, 2] = _trianglePointArray[i * _pointCountX + j + 1];
                        n++;
                    }
                }
            }
            return tmpTrianglePointArray;
        }

        /// <summary>
        /// Checks the edges 0–1, 1–2 and 2–0 of each triangle, and -999.999 marks an edge the level
        /// does not cross. The tests are strict, so a level equal to a vertex value does not count
        /// as crossing the edges at that vertex. A level strictly between v0 and v1 and also
        /// between v1 and v2 puts v0 and v2 on the same side, so at most two edges are crossed and
        /// each triangle yields at most one segment.
        /// </summary>
        public List<RectangleF> CreateIzoline(ValuePoint[,] pointsOfTriangleArray,
                                              double izolineValue)
        {
            List<RectangleF> tmpLine = new List<RectangleF>();

            // Length of a two-dimensional array counts all its elements, so Length/3 is the number
            // of triangles.
            for (int a = 0; a < pointsOfTriangleArray.Length/3; a++)
            {
                double alfa = -999.999;
                double betta = -999.999;
                double gamma = -999.999;
                if (izolineValue > pointsOfTriangleArray[a, 0].Value
                    && izolineValue < pointsOfTriangleArray[a, 1].Value
                    || izolineValue > pointsOfTriangleArray[a, 1].Value
                    && izolineValue < pointsOfTriangleArray[a, 0].Value)
                {
                    if (pointsOfTriangleArray[a, 1].Value - pointsOfTriangleArray[a, 0].Value == 0)
                        alfa = -999.999;
                    else
                    {
                        // alfa is the weight of vertex 0 in the crossing point. With values 10 and
                        // 20 at vertices 0 and 1 and a level of 12, alfa is (20−12)/(20−10) = 0.8,
                        // so the point lies one fifth of the way from vertex 0 to vertex 1.
                        alfa = (pointsOfTriangleArray[a, 1].Value - izolineValue)
                               /
                               (pointsOfTriangleArray[a, 1].Value - pointsOfTriangleArray[a, 0].Value);
                        alfa = Math.Abs(alfa);
                    }

                }

                if (izolineValue > pointsOfTriangleArray[a, 1].Value
                    && izolineValue < pointsOfTriangleArray[a, 2].Value
                    || izolineValue > pointsOfTriangleArray[a, 2].Value
                    && izolineValue < pointsOfTriangleArray[a, 1].Value)
                {
                    if (pointsOfTriangleArray[a, 2].Value - pointsOfTriangleArray[a, 1].Value == 0)
                        betta = -999.999;
                    else
                    {
                        // The same pattern applies here: betta weights vertex 1 against vertex 2,
                        // and gamma below weights vertex 2 against vertex 0.
                        betta = (pointsOfTriangleArray[a, 2].Value - izolineValue)
                                /
                                (pointsOfTriangleArray[a, 2].Value - pointsOfTriangleArray[a, 1].Value);
                        betta = Math.Abs(betta);
                    }
                }

                if (izolineValue > pointsOfTriangleArray[a, 2].Value
                    && izolineValue < pointsOfTriangleArray[a, 0].Value
                    || izolineValue > pointsOfTriangleArray[a, 0].Value
                    && izolineValue < pointsOfTriangleArray[a, 2].Value)
                {
                    if (pointsOfTriangleArray[a, 0].Value - pointsOfTriangleArray[a, 2].Value == 0)
                        gamma = -999.999;
                    else
                    {
                        gamma = (pointsOfTriangleArray[a, 0].Value - izolineValue)
                                /
                                (pointsOfTriangleArray[a, 0].Value - pointsOfTriangleArray[a, 2].Value);
                        gamma = Math.Abs(gamma);
                    }
                }
                float xCoord = 0f, yCoord = 0f, w = 0f, t = 0f;
                if (alfa != -999.999 && betta != -999.999)
                {
                    xCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 0].Point.X*alfa +
                                         (1 - alfa)*pointsOfTriangleArray[a, 1].Point.X);
                    yCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 0].Point.Y * alfa +
                                         (1 - alfa) * pointsOfTriangleArray[a, 1].Point.Y);
                    w =
                        Convert.ToSingle(pointsOfTriangleArray[a, 1].Point.X * betta +
                                         (1 - betta) * pointsOfTriangleArray[a, 2].Point.X);
                    t =
                        Convert.ToSingle(pointsOfTriangleArray[a, 1].Point.Y * betta +
                                         (1 - betta) * pointsOfTriangleArray[a, 2].Point.Y);
                    // Width and Height hold the end point minus the start point and may be
                    // negative.
                    tmpLine.Add(new RectangleF(xCoord, yCoord, w - xCoord, t - yCoord));
                }
                if (betta != -999.999 && gamma != -999.999)
                {
                    xCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 1].Point.X * betta +
                                         (1 - betta) * pointsOfTriangleArray[a, 2].Point.X);
                    yCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 1].Point.Y * betta +
                                         (1 - betta) * pointsOfTriangleArray[a, 2].Point.Y);
                    w =
                        Convert.ToSingle(pointsOfTriangleArray[a, 2].Point.X * gamma +
                                         (1 - gamma) * pointsOfTriangleArray[a, 0].Point.X);
                    t =
                        Convert.ToSingle(pointsOfTriangleArray[a, 2].Point.Y * gamma +
                                         (1 - gamma) * pointsOfTriangleArray[a, 0].Point.Y);

                    tmpLine.Add(new RectangleF(xCoord, yCoord, w - xCoord, t - yCoord));
                }
                if (gamma != -999.999 && alfa != -999.999)
                {
                    xCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 2].Point.X * gamma +
                                         (1 - gamma) * pointsOfTriangleArray[a, 0].Point.X);
                    yCoord =
                        Convert.ToSingle(pointsOfTriangleArray[a, 2].Point.Y * gamma +
                                         (1 - gamma) * pointsOfTriangleArray[a, 0].Point.Y);
                    w =
                        Convert.ToSingle(pointsOfTriangleArray[a, 0].Point.X * alfa +
                                         (1 - alfa) * pointsOfTriangleArray[a, 1].Point.X);
                    t =
                        Convert.ToSingle(pointsOfTriangleArray[a, 0].Point.Y * alfa +
                                         (1 - alfa) * pointsOfTriangleArray[a, 1].Point.Y);

                    tmpLine.Add(new RectangleF(xCoord, yCoord, w - xCoord, t - yCoord));
                }
            }
            return tmpLine;
        }
        
        /// <summary>
        /// Returns a new comparer on every access, which orders ValuePointWithDistance objects by
        /// ascending Distance. Any other element type makes the cast throw InvalidCastException.
        /// </summary>
        public static IComparer NeightborComparer
        {
            get { return new NeighborPointsComparer(); }
        }

        private class NeighborPointsComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                ValuePointWithDistance tmpX = (ValuePointWithDistance) x;
                ValuePointWithDistance tmpY = (ValuePointWithDistance) y;

                return tmpX.Distance.CompareTo(tmpY.Distance);
            }
        }
    }
}
