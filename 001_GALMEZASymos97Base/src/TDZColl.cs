/*
 * Caches, per pollution source, a TDZ for one reference point. A TDZ holds the azimuth between
 * point and source, a terrain delta, the highest altitude along the line between them, and their
 * distance. GetTDZ computes the entry on first request, or again when isRecalculate is set. It
 * samples a terrain profile between the two locations and stores the result in a hashtable keyed
 * by the source. The indexer only reads that cache.
 */
using System;
using System.Collections;
using System.Drawing;
using GALMEZA.Library;

namespace GALMEZA.Symos97.Base {
    public class TDZColl {
        /// <summary>
        /// The line to a source is always split into at least this many steps.
        /// </summary>
        public const int MinSubPointCount = 4;

        private readonly ReferencePoint m_ReferencePoint;
        private readonly Hashtable m_ItemColl = new Hashtable();

        internal TDZColl(ReferencePoint referencePoint) {
            m_ReferencePoint = referencePoint;
        }

        public int Count {
            get { return m_ItemColl.Count; }
        }

        public bool IsEmpty {
            get { return m_ItemColl.Count == 0; }
        }

        public TDZ GetTDZ(PollutionSource pollutionSource, HypsographyBaseColl hypsographyColl, int step) {
            return GetTDZ(pollutionSource, hypsographyColl, step, false);
        }

        public TDZ GetTDZ(PollutionSource pollutionSource, HypsographyBaseColl hypsographyColl, int step, bool isRecalculate) {
            if (isRecalculate) {
                m_ItemColl.Remove(pollutionSource);
            }

            if (!m_ItemColl.ContainsKey(pollutionSource)) {
                float theta = Convert.ToSingle(MyGeo.GetAzimuth(m_ReferencePoint.Location, pollutionSource.Location));
                Double delta = 0;
                // ZMax starts at the point's own altitude, so terrain lower than the point never
                // lowers it.
                float zMax = m_ReferencePoint.Altitude;
                double distance = MyGeo.Distance(m_ReferencePoint.Location, pollutionSource.Location);

                // Example: with step 100, a distance of 1000 keeps step 100, while a distance of
                // 200 is below 400 and gets a step of 50.
                double pointStep = distance >= step * TDZColl.MinSubPointCount ? step : distance / TDZColl.MinSubPointCount;

                // Delta is computed only when the point lies above the source; otherwise it stays
                // 0.
                bool calculateDelta = m_ReferencePoint.Altitude > pollutionSource.Altitude;
                
                PointF[] points = MyGeo.GetPointsForIntegral(pollutionSource.Location, m_ReferencePoint.Location, pointStep);

                if (points == null) {    // no integration points, so return an invalid TDZ
                    m_ItemColl.Add(pollutionSource, new TDZ(true));
                } else {
                    float[] terrainProfile = hypsographyColl.GetTerrainProfile(points);

                    double sum = 0;
                    foreach (float z in terrainProfile) {
                        zMax = Math.Max(zMax, z);
                        if (calculateDelta) {
                            float part1 = GreaterThanZero(z - pollutionSource.Altitude);
                            float part2 = GreaterThanZero(z - m_ReferencePoint.Altitude);

                            // Each sample adds pointStep × (terrain height above the source − 2 ×
                            // terrain height above the point), with each height clipped at zero.
                            sum += pointStep * (part1 - (2 * part2));
                        }
                    }

                    if (calculateDelta)
                        delta = GreaterThanZero(sum / (points.Length * pointStep * (m_ReferencePoint.Altitude - pollutionSource.Altitude)));

                    m_ItemColl.Add(pollutionSource, new TDZ(Convert.ToSingle(delta), theta, zMax, (float)distance));
                }
            }

            return (TDZ)m_ItemColl[pollutionSource];
        }

        private Double GreaterThanZero(Double value) {
            return value <= 0 ? 0 : value;
        }

        private Single GreaterThanZero(Single value) {
            return value <= 0 ? 0 : value;
        }

        /// <summary>
        /// A source not yet computed returns default(TDZ): all zeros with IsInvalid false, which
        /// looks like a valid empty entry. Call GetTDZ to compute an entry.
        /// </summary>
        public TDZ this[PollutionSource pollutionSource] {
            get {
                object value = m_ItemColl[pollutionSource];
                if (value == null)
                    return default(TDZ);
                return (TDZ)value;
            }
        }

        public void Clear() {
            m_ItemColl.Clear();
        }
    }

    /// <summary>
    /// Immutable result for one source. IsInvalid marks a source for which no integration points
    /// were produced.
    /// </summary>
    public struct TDZ {
        public readonly float Theta;
        public readonly float Delta;
        public readonly float ZMax;
        public readonly float Distance;
        public readonly bool IsInvalid;

        internal TDZ(float theta, float delta, float zMax, float distance, bool isInvalid) {
            Theta = theta;
            Delta = delta;
            ZMax = zMax;
            Distance = distance;
            IsInvalid = isInvalid;
        }

        internal TDZ(float theta, float delta, float zMax, float distance)
            : this(theta, delta, zMax, distance, false) { }

        /// <summary>
        /// An invalid TDZ has every numeric field set to zero.
        /// </summary>
        internal TDZ(bool isInvalid)
            : this(0, 0, 0, 0, isInvalid) { }

        public override string ToString() {
            return string.Format("Theta: {0}; Delta: {1}; ZMax: {2}; Dist: {3}", Theta, Delta, ZMax, Distance);
        }
    }
}
