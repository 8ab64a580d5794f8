/*
 * Area-source base that derives plume-rise inputs from stack data in the same way as point sources
 * and adds initial dispersion widths from the side length Y0. The crosswind width is fixed at
 * construction. The vertical one depends on stability class and is refreshed in
 * ChangeStabilityClass. An explicitly set plume rise replaces the computed one.
 */
using System;

namespace GALMEZA.Symos97.Base
{
    public abstract class CalculatorSquare : Calculator
    {
        protected readonly PollutionSourceSquare m_ConcretePollutionSource;

        protected readonly double m_SigmaY0;
        protected double m_SigmaZ0;

        public CalculatorSquare(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) : 
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcretePollutionSource = pollutionSource as PollutionSourceSquare;

            m_H = m_ConcretePollutionSource.H;
            m_w0 = m_ConcretePollutionSource.w0;
            m_d = m_ConcretePollutionSource.d;

            if (m_ConcretePollutionSource.ts <= 30)
                m_Beta = 0;
            else if (m_ConcretePollutionSource.ts >= 80)
                m_Beta = 1;
            else
                m_Beta = (m_ConcretePollutionSource.ts - 30) / 50;

            if (m_ConcretePollutionSource.ts <= 80)
                m_Q = (1.004 * m_ConcretePollutionSource.ts * m_ConcretePollutionSource.Vs) / 1000;
            else
                m_Q = (1.371 * m_ConcretePollutionSource.ts * m_ConcretePollutionSource.Vs) / 1000;

            if (m_Q < 20)
            {
                m_A = 90;
                m_B = 0.333333333;
            }
            else
            {
                m_A = 30;
                m_B = 0.7;
            }

            // Initial crosswind width Y0 / sqrt(2π); Y0 = 100 gives about 39.9.
            m_SigmaY0 = m_ConcretePollutionSource.Y0 / Math.Sqrt(2 * Math.PI);
        }

        public override void ChangeStabilityClass(StabilityClass stabilityClass)
        {
            base.ChangeStabilityClass(stabilityClass);

            // Initial vertical width from the stability power law at half the side length; it is
            // only valid after the first ChangeStabilityClass call.
            m_SigmaZ0 = m_StabilityClass.Az * Math.Pow((0.5 * m_ConcretePollutionSource.Y0), m_StabilityClass.Bz);
        }

        public override double GetDeltaH(TDZ tdz)
        {
            // When a rise value is set on the source, it is returned unchanged and distance and
            // cluster effects are not applied.
            if (m_ConcretePollutionSource.IsDeltaHSet)
                return m_ConcretePollutionSource.DeltaH;

            return base.GetDeltaH(tdz);
        }
    }
}
