/*
 * Resamples a wind rose from its own sectors onto a finer angular step. The constructor validates
 * the step through GetRecalculateWindRoseException and throws the returned exception if there is
 * one; otherwise it runs Recalculate. Recalculate adds an even share of calm to each sector value
 * and interpolates linearly toward the next sector. It splits the result over the sub-angles of
 * that sector and stores each value in a hashtable keyed by stability class, wind speed and
 * rotated angle. The indexer reads those values back, and GetAsWindRose turns them into a new
 * WindRose with one direction per step.
 */
using System;
using System.Collections;
using GALMEZA.Library;

namespace GALMEZA.Symos97.Base {
    /// <summary>
    /// Carries the rejected wind rose and step along with the message, so a caller can report both.
    /// </summary>
    public sealed class RecalculateWindRoseException : Exception {
        private WindRose _WindRose;
        private double _AngularStep;

        public double AngularStep {
            get { return _AngularStep; }
        }

        public WindRose WindRose {
            get { return _WindRose; }
        }

        public RecalculateWindRoseException(WindRose windRose, double angularStep, String message)
            : base(message) {
            _WindRose = windRose;
            _AngularStep = angularStep;
        }
    }


    public class RecalculateWindRose {
        private readonly WindRose m_WindRose;
        private readonly double m_AngularStep;
        private readonly double m_AngularRotation;

        private Hashtable m_Data;

        internal RecalculateWindRose(WindRose windRose, double angularStep, double angularRotation) {
            m_WindRose = windRose;
            m_AngularStep = angularStep;
            m_AngularRotation = angularRotation;

            RecalculateWindRoseException ex = GetRecalculateWindRoseException(m_WindRose, m_AngularStep);
            if (ex != null)
                throw ex;
            else
                Recalculate();
        }

        /// <summary>
        /// Returns null when every check passes. Otherwise it returns an exception built from the
        /// first failing check, in this order: no rose, step below 0.5, step not dividing 360, step
        /// not dividing the sector angle, step larger than a sector. Example: a sector of 22.5 with
        /// step 7.5 passes, but step 10 fails because 22.5 % 10 is 2.5.
        /// </summary>
        public static RecalculateWindRoseException GetRecalculateWindRoseException(WindRose windRose, double angularStep) {
            RecalculateWindRoseException ex = null;
            String message = String.Empty;

            if (windRose == null)
                message = "Větrná růžice není zadána.";
            else if (angularStep < 0.5)
                message = string.Format("Krok výpočtu ({0}) je menší než 0.5.", angularStep);
            else if (360.0 % angularStep != 0)
                message = string.Format("Krok výpočtu ({0}) nedělí bezezbytku 360.", angularStep);
            else if (windRose.SectorAngle % angularStep != 0)
                message = string.Format("Krok výpočtu ({0}) nedělí bezezbytku jeden sektor větrné růžice ({1}).", angularStep,
                        windRose.SectorAngle);
            else if (angularStep > windRose.SectorAngle)
                message = string.Format("Krok výpočtu ({0}) je větší než velikost jedné výseče větrné růžice ({1}).", angularStep,
                        windRose.SectorAngle);

            if (!String.IsNullOrEmpty(message)) {
                ex = new RecalculateWindRoseException(windRose, angularStep, message);
            }

            return ex;
        }

        public WindRose WindRose {
            get { return m_WindRose; }
        }

        public double AngularStep {
            get { return m_AngularStep; }
        }

        public double AngularRotation {
            get { return m_AngularRotation; }
        }

        /// <summary>
        /// The angle is turned into a key rounded to four decimals, so it must land on an angle
        /// that Recalculate stored. A missing key yields null from the Hashtable, and unboxing that
        /// null throws.
        /// </summary>
        public double this[StabilityClass stabilityClass, WindSpeed windSpeed, double angle] {
            get { return (double)m_Data[GetKey(stabilityClass, windSpeed, angle)]; }
        }

        /// <summary>
        /// Copies the description, stability classes and wind speeds, then reads angles 0, step,
        /// 2·step and so on below 360 for each class and speed. Sector n of the new rose takes the
        /// value stored at n·step.
        /// </summary>
        public WindRose GetAsWindRose() {
            WindRose windRose = new WindRose();
            windRose.Description = m_WindRose.Description;
            // Example: step 7.5 gives 360 / 7.5 = 48 directions.
            windRose.DirectionCount = Convert.ToInt32(360.0 / m_AngularStep);

            foreach (StabilityClass stabilityClass in m_WindRose.StabilityClassColl) {
                windRose.StabilityClassColl.Add(stabilityClass);
            }

            foreach (WindSpeed windSpeed in m_WindRose.WindSpeedColl) {
                windRose.WindSpeedColl.Add(windSpeed);
            }

            foreach (StabilityClass stabilityClass in m_WindRose.StabilityClassColl) {
                foreach (WindSpeed windSpeed in m_WindRose.WindSpeedColl) {
                    int sector = 0;
                    double angle = 0;

                    while (angle < 360.0) {
                        double percentage = this[stabilityClass, windSpeed, angle];
                        windRose.WindRoseDataColl.Add(new WindRoseData(stabilityClass, windSpeed, sector, percentage));

                        sector += 1;
                        angle = angle + m_AngularStep;
                    }
                }
            }
            return windRose;
        }

        /// <summary>
        /// Angles that agree to four decimals share a key, which absorbs small floating-point
        /// differences from summing steps.
        /// </summary>
        private String GetKey(StabilityClass stabilityClass, WindSpeed windSpeed, double angle) {
            return String.Format("{0}-{1}-{2:0.###0}", stabilityClass.Id, windSpeed.Id, angle);
        }

        private void Add(StabilityClass stabilityClass, WindSpeed windSpeed, double angle, double value) {
            m_Data.Add(GetKey(stabilityClass, windSpeed, angle), value);
        }

        private void Recalculate() {
            // Capacity is classes × speeds × sub-angles per circle; for example, 7 × 3 × 48 for
            // step 7.5.
            m_Data = new Hashtable(m_WindRose.StabilityClassColl.Count * m_WindRose.WindSpeedColl.Count *
                                   Convert.ToInt32(Math.Ceiling(360.0 / m_AngularStep)));

            // Number of sub-angles per original sector. Example: 16 directions give 22.5° sectors,
            // and with step 7.5 that is 3.
            int partitionCount = Convert.ToInt32(Math.Round((360f / m_WindRose.DirectionCount) / m_AngularStep));

            foreach (StabilityClass stabilityClass in m_WindRose.StabilityClassColl) {
                foreach (WindSpeed windSpeed in m_WindRose.WindSpeedColl) {
                    WindRoseDataColl windRoseDataColl = m_WindRose.WindRoseDataColl.GetFor(stabilityClass, windSpeed);
                    // The calm value for this class and speed is split evenly over all directions
                    // and added to both interpolation endpoints.
                    double percentageCalm = m_WindRose.GetCALM(stabilityClass, windSpeed) / m_WindRose.DirectionCount;

                    for (int i = 0; i < m_WindRose.DirectionCount; i++) {
                        // The last sector wraps to sector 0, so it interpolates toward the first
                        // sector.
                        int k = i < m_WindRose.DirectionCount - 1 ? i + 1 : 0;

                        double valueFrom = windRoseDataColl[stabilityClass, windSpeed, i].Value + percentageCalm;
                        double valueTo = windRoseDataColl[stabilityClass, windSpeed, k].Value + percentageCalm;

                        // Only the first partitionCount of the partitionCount + 1 values are used
                        // below, so each pass never uses the last value toward the next sector.
                        double[] values = MyGeo.LinearInterpolation(valueFrom, valueTo, partitionCount + 1);

                        for (int j = 0; j < partitionCount; j++) {
                            // Example: 16 sectors, i = 2, j = 1, step 7.5, rotation 0 gives 45 +
                            // 7.5 = 52.5. The modulo keeps a rotated angle below 360.
                            double angle = ((i * (360f / m_WindRose.DirectionCount)) + (j * m_AngularStep) +
                                            m_AngularRotation) % 360;
                            // Each sub-angle carries 1/partitionCount of its interpolated value;
                            // with 3 parts, an interpolated 6 becomes 2.
                            double value = values[j] / partitionCount;

                            // Hashtable.Add throws if two computed angles format to the same key.
                            Add(stabilityClass, windSpeed, angle, value);
                        }
                    }
                }
            }
        }
    }
}
