/*
 * Line-source base that gives a road-like source zero stack height, momentum and heat, so the
 * inherited rise formula yields no rise. It adds initial dispersion widths that depend on how the
 * segment lies against the wind. These widths are recomputed on every ChangeWindSpeed from the
 * current m_Angle and stability class, so ChangeAngle and ChangeStabilityClass must be called
 * first.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public abstract class CalculatorLine : Calculator
    {
        protected readonly PollutionSourceLine m_ConcretePollutionSource;

        protected double m_Y0el;
        protected double m_SigmaY0elem;
        protected double m_SigmaZ0elem;

        protected double m_SigmaY0;
        protected double m_SigmaZ0;

        public CalculatorLine(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) :
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcretePollutionSource = pollutionSource as PollutionSourceLine;

            m_H = 1;
            m_w0 = 0;
            m_d = 0;

            m_Beta = 0;
            m_Q = 0;
            m_A = 90;
            m_B = 0.333333333;

            // Segment length; the line subclasses multiply the emitted quantity by it.
            m_Y0el = MyGeo.Distance(m_ConcretePollutionSource.StartPoint, m_ConcretePollutionSource.EndPoint);
        }

        public override void ChangeWindSpeed(WindSpeed windSpeed)
        {
            base.ChangeWindSpeed(windSpeed);

            double alfa0deg = MyGeo.Angle2Azimuth(MyGeo.GetAngle(m_ConcretePollutionSource.StartPoint,
                m_ConcretePollutionSource.EndPoint));

            // Angle between the wind and the line azimuth, folded into 0..90 below: angle 250 and
            // azimuth 30 give 220, which becomes 40. Rounding to seven decimals lets near-parallel
            // cases hit exactly 0 or 90.
            double alfaDeg = Math.Round(Math.Abs(m_Angle - alfa0deg), 7) % 360;
            double alfa;
            if (alfaDeg >= 0 && alfaDeg < 90)
                alfa = alfaDeg;
            else if (alfaDeg >= 90 && alfaDeg < 180)
                alfa = 180 - alfaDeg;
            else if (alfaDeg >= 180 && alfaDeg < 270)
                alfa = alfaDeg - 180;
            else
                alfa = 360 - alfaDeg;

            double alfaRAD = alfa / MyConstants.DegreesInRad;
            double fiRAD;

            // The 0 and 90 cases each use the single projection whose sine or cosine is nonzero;
            // other angles take the shorter of the two crossing lengths.
            if (alfa == 0)
                fiRAD = m_Y0el / Math.Cos(alfaRAD);
            else if (alfa == 90)
                fiRAD = m_ConcretePollutionSource.X0el / Math.Sin(alfaRAD);
            else
                fiRAD = Math.Min(m_ConcretePollutionSource.X0el / Math.Sin(alfaRAD),
                    m_Y0el / Math.Cos(alfaRAD));

            // Crosswind extent of the segment plus its width, projected on the wind direction.
            double y0el0 = m_Y0el * Math.Sin(alfaRAD) + m_ConcretePollutionSource.X0el * Math.Cos(alfaRAD);

            double z0el0 = m_ConcretePollutionSource.Z0el +
                Math.Sqrt(Math.PI / 2) * m_StabilityClass.Az * Math.Pow((fiRAD / 2), m_StabilityClass.Bz);

            m_SigmaY0elem = y0el0 / Math.Sqrt(2 * Math.PI);
            m_SigmaZ0elem = z0el0 / Math.Sqrt(Math.PI / 2);

            m_SigmaY0 = m_SigmaY0elem;
            m_SigmaZ0 = m_SigmaZ0elem;
        }
    }
}
