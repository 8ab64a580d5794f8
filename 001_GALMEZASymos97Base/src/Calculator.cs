/*
 * Sets up and runs the shared dispersion geometry for one pollution source and one emission
 * component at a reference point. Subclass constructors fill the source parameters (m_H, m_w0,
 * m_d, m_Beta, m_Q, m_A, m_B). The weather setters must then be called before Calculate:
 * ChangeStabilityClass first, because ChangeWindSpeed reads m_StabilityClass.P, and ChangeAngle as
 * well. Calculate works out the effective plume height, the wind-rotated offsets, the dispersion
 * widths and the vertical terms into the r_ fields. Gas and dust subclasses then read those fields
 * to build the concentration.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public abstract class Calculator
    {
        protected readonly PollutionSource m_PollutionSource;

        protected readonly Project m_Project;

        protected readonly WindRose m_WindRose;

        protected readonly EmissionComponent m_EmissionComponent;

        /// <summary>
        /// Source parameters that each subclass constructor must fill, plus weather state that the
        /// Change* methods overwrite between calls; m_UH is the wind speed scaled to stack height
        /// and is only valid after ChangeWindSpeed.
        /// </summary>
        protected double m_Beta;
        protected double m_Q;
        protected double m_A;
        protected double m_B;
        protected double m_H;
        protected double m_w0;
        protected double m_d;
        protected PollutionSourceWithComponent m_PollutionSourceWithComponent;
        protected double m_Angle;
        protected double m_UH;
        protected StabilityClass m_StabilityClass;
        protected WindSpeed m_WindSpeed;

        /// <summary>
        /// Per-call results of Calculate; subclass overrides read them only after base.Calculate
        /// returns true, and each call for a new reference point overwrites them.
        /// </summary>
        protected TDZ r_Tdz;

        protected double r_DeltaH;
        protected double r_Delta2;

        protected double r_LambdaRAD;

        protected double r_XL;
        protected double r_YL;
        protected double r_SigmaY;
        protected double r_SigmaZ;
        protected double r_Uh1;
        protected double r_kH;
        protected double r_h1;
        protected double r_ZI;
        protected double r_ZII;
        protected double r_ZIII;

        public Calculator(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent)
        {
            m_PollutionSource = pollutionSource;

            m_Project = project;

            m_WindRose = windRose;

            m_EmissionComponent = emissionComponent;

            // The source/component pairing is looked up once here, so later changes to the
            // project's collection are not seen by this instance.
            m_PollutionSourceWithComponent = 
                m_Project.PollutionSourceWithComponentColl.GetFor(m_PollutionSource, m_EmissionComponent);
        }

        /// <summary>
        /// Returns false when the angle test fails, and then leaves the r_ fields unchanged; on
        /// true, every r_ field below has been recomputed for this reference point.
        /// </summary>
        public virtual bool Calculate(ReferencePoint referencePoint)
        {
            r_Tdz = referencePoint.TDZColl.GetTDZ(m_PollutionSource, m_Project.HypsographyBaseColl, 
                m_Project.SimulationParameters.SegmentStep, false);

            // Plume rise and the adjusted direction come from the Calculator object the pollution
            // source holds, not from this instance.
            r_DeltaH = m_PollutionSource.Calculator.GetDeltaH(r_Tdz);

            r_Delta2 = m_PollutionSource.Calculator.GetDelta2(r_Tdz, r_DeltaH);

            // Angular gap between the current wind direction and the shifted source-to-point
            // direction, in degrees; it is converted to radians on the next kept branch.
            double lambdaD = Math.Abs(m_Angle - r_Delta2);

            if (lambdaD >= m_PollutionSource.MinLambda || lambdaD <= m_PollutionSource.MaxLambda)
            {
                r_LambdaRAD = lambdaD / MyConstants.DegreesInRad;

                double LDZ = r_Tdz.Distance;

                double h1a = m_H + r_DeltaH;

                double h1b = r_Tdz.ZMax - m_PollutionSource.Altitude;

                // Effective height h1: with h1a = 100, Eta = 0.5 and terrain rise h1b = 60, 60 >
                // 50, so h1 = 60 + 0.5*100 = 110; with h1b = 40 the plain height 100 is used.
                if (h1b > (1 - m_StabilityClass.Eta) * h1a)
                {
                    r_h1 = h1b + m_StabilityClass.Eta * h1a;
                }
                else
                {
                    r_h1 = h1a;
                }

                r_kH = GetKh(referencePoint, m_PollutionSource, r_h1, m_StabilityClass, m_WindSpeed);

                r_Uh1 = GetUh1(r_h1, m_StabilityClass, m_WindSpeed);

                // XL is the distance along the wind axis and YL is the crosswind offset; a point
                // behind the source gets a negative XL.
                r_XL = LDZ * Math.Cos(r_LambdaRAD);
                r_YL = LDZ * Math.Sin(r_LambdaRAD);

                // Power-law dispersion widths taken from the stability class coefficients,
                // evaluated at the along-wind distance.
                r_SigmaY = m_StabilityClass.Ay * Math.Pow(r_XL, m_StabilityClass.By);
                r_SigmaZ = m_StabilityClass.Az * Math.Pow(r_XL, m_StabilityClass.Bz);

                double dH = referencePoint.Altitude - m_PollutionSource.Altitude;

                // The Z terms are the heights used in the direct, ground-reflected and
                // Theta-weighted image terms of the subclasses. Once the point rises above h1,
                // they are capped at the plume height; in free-atmosphere mode the point's height
                // above ground is part of that test.
                if (m_Project.SimulationParameters.CalculationInFreeAtmosphere)
                {
                    if (dH <= r_h1)
                    {
                        r_ZI = dH + referencePoint.HeightAboveGround;
                        r_ZII = Math.Abs(dH) + referencePoint.HeightAboveGround;
                        r_ZIII = dH - referencePoint.HeightAboveGround;
                    }
                    else
                    {
                        r_ZI = r_h1 + referencePoint.HeightAboveGround;
                        r_ZII = Math.Abs(dH) + r_h1 - (dH - referencePoint.HeightAboveGround);
                        r_ZIII = 2 * dH - r_h1 - referencePoint.HeightAboveGround;
                    }
                }
                else
                {
                    if (dH + referencePoint.HeightAboveGround <= r_h1)
                    {
                        r_ZI = dH + referencePoint.HeightAboveGround;
                        r_ZII = Math.Abs(dH) + referencePoint.HeightAboveGround;
                        r_ZIII = dH - referencePoint.HeightAboveGround;
                    }
                    else
                    {
                        r_ZI = r_h1;
                        r_ZII = Math.Abs(dH) + r_h1 - dH;
                        r_ZIII = 2 * dH - r_h1;
                    }
                }

                return true;
            }

            return false;
        }

        public void ChangeAngle(double angle)
        {
            m_Angle = angle;
        }

        /// <summary>
        /// Height-scaled wind speed used by GetDeltaH: for H &lt;= 10 the measured speed is used as
        /// is, for H &gt;= 200 the factor is fixed at 20^P.
        /// </summary>
        public virtual void ChangeWindSpeed(WindSpeed windSpeed)
        {
            m_WindSpeed = windSpeed;

            if (m_H <= 10)
                m_UH = m_WindSpeed.Speed;
            else if (m_H >= 200)
                m_UH = m_WindSpeed.Speed * Math.Pow(20, m_StabilityClass.P);
            else
                m_UH = m_WindSpeed.Speed * Math.Pow(m_H / 10, m_StabilityClass.P);
        }

        public virtual void ChangeStabilityClass(StabilityClass stabilityClass)
        {
            m_StabilityClass = stabilityClass;
        }

        public PollutionSourceWithComponent PollutionSourceWithComponent
        {
            get
            {
                return m_PollutionSourceWithComponent;
            }
        }

        /// <summary>
        /// Wind speed at height h1 by a power law on h1/10: speed 3, h1 = 50 and P = 0.2 give 3 *
        /// 5^0.2 ≈ 4.14; below 10 m no scaling is done, and above 200 m the factor stays at 20^P.
        /// </summary>
        public double GetUh1(double h1, StabilityClass stabilityClass, WindSpeed windSpeed)
        {
            if (h1 <= 10)
                return windSpeed.Speed;
            else if (h1 >= 200)
                return windSpeed.Speed * Math.Pow(20, stabilityClass.P);
            else
                return windSpeed.Speed * Math.Pow(h1 / 10, stabilityClass.P);
        }

        /// <summary>
        /// Plume rise blends a momentum term (1.5 w0 d / UH) and a buoyancy term (Ks A Q^B / UH) by
        /// m_Beta, so Beta 0 uses only momentum and Beta 1 only buoyancy; UH of zero gives an
        /// infinite or NaN value.
        /// </summary>
        public virtual double GetDeltaH(TDZ tdz)
        {
            double result = (1 - m_Beta) * (1.5 * m_w0 * m_d / m_UH) +
                m_Beta * (m_StabilityClass.Ks * m_A * Math.Pow(m_Q, m_B) / m_UH); ;

            // Close to the source, where distance is under Km*sqrt(Q), the rise is scaled by
            // (distance / (Km*sqrt(Q)))^(2/3); at half that distance the rise shrinks to about
            // 0.63 of its full value.
            if (tdz.Distance < m_StabilityClass.Km * Math.Sqrt(m_Q))
            {
                result *= Math.Pow((tdz.Distance / (m_StabilityClass.Km * Math.Sqrt(m_Q)) ), 0.66666);
            }

            // For a source in a cluster, the rise is raised by ((NPZ + PN) / (1 + PN))^(1/3),
            // where PN itself depends on the unscaled rise.
            if (m_PollutionSource.PollutionSourceCluster != null)
            {
                double PN = m_PollutionSource.PollutionSourceCluster.GetPN(result);

                result *= Math.Pow((m_PollutionSource.PollutionSourceCluster.NPZ + PN) / (1 + PN), 0.33333);
            }

            return result;
        }

        /// <summary>
        /// Shifts the TDZ direction by (deltaH + H - 10)/25 degrees: Delta 90, deltaH 40 and H 20
        /// give 90 - 2 = 88. C# % keeps the sign, so a negative difference stays negative.
        /// </summary>
        public double GetDelta2(TDZ tdz, double deltaH)
        {
            return (tdz.Delta - ((deltaH + m_H - 10) / 25)) % 360;
        }

        /// <summary>
        /// Returns 1 (no correction) when the point is at or below the absolute plume height, or
        /// for stability classes other than index 0 to 2. Otherwise it returns 1 minus the drop in
        /// the interpolated table value between plume height and point altitude, and because the
        /// table falls with altitude the result is at most 1.
        /// </summary>
        public double GetKh(ReferencePoint referencePoint, PollutionSource pollutionSource, double h1,
            StabilityClass stabilityClass, WindSpeed windSpeed)
        {
            double absH1 = pollutionSource.Altitude + h1;

            if (referencePoint.Altitude <= absH1)
                return 1;

            double fzAbsH1, fzR;

            switch(stabilityClass.StabilityClassIndex)
            {
                case 0:
                case 1:
                    fzAbsH1 = 2.247 * GetFzLinearInterpolate(absH1);
                    fzR = 2.247 * GetFzLinearInterpolate(referencePoint.Altitude);
                    break;
                case 2:
                    // For index 2 the factor fades linearly with wind: at 2.5 or below it is full,
                    // at 5 it is halved by (1 - 2.5/5), and from 7.5 up no correction is applied.
                    if (windSpeed.Speed <= 2.5)
                    {
                        fzAbsH1 = 1.17 * GetFzLinearInterpolate(absH1);
                        fzR = 1.17 * GetFzLinearInterpolate(referencePoint.Altitude);
                    }
                    else if (windSpeed.Speed < 7.5)
                    {
                        fzAbsH1 = 1.17 * GetFzLinearInterpolate(absH1) *
                            (1 - (windSpeed.Speed - 2.5) / 5);
                        fzR = 1.17 * GetFzLinearInterpolate(referencePoint.Altitude) *
                            (1 - (windSpeed.Speed - 2.5) / 5);
                    }
                    else
                        return 1;
                    break;
                default:
                    return 1;
            }

            return 1 - (fzAbsH1 - fzR);
        }

        /// <summary>
        /// 26 values on a 50-step grid from 350 up to 1600, falling to 0; the interpolation below
        /// depends on that length.
        /// </summary>
        private static readonly double[] m_FrequencyOfAppearance =
            new double[] { 0.445, 0.444, 0.432, 0.401, 0.360, 0.325, 0.292, 0.261, 0.233, 0.213, 
                0.189, 0.177, 0.157, 0.140, 0.125, 0.111, 0.092, 0.078, 0.061, 0.049, 0.034, 0.025,
                0.015, 0.007, 0.001, 0 };

        /// <summary>
        /// Flat below 350 and at or above 1600. In between, d = (altitude - 350)/50 and i = ceil(d)
        /// lies in 1..25, so i-1 and i stay inside the table; altitude 425 gives d = 1.5 and uses
        /// indices 1 and 2.
        /// </summary>
        public static double GetFzLinearInterpolate(double altitude)
        {
            if (altitude <= 350)
                return m_FrequencyOfAppearance[0];
            if (altitude < 1600)
            {
                double d = (altitude - 350) / 50;
                int i = (int)Math.Ceiling(d);

                return MyGeo.LinearInterpolationValue(i - 1, m_FrequencyOfAppearance[i - 1],
                    i, m_FrequencyOfAppearance[i], d);
            }

            return m_FrequencyOfAppearance[m_FrequencyOfAppearance.Length - 1];
        }
    }
}
