/*
 * Point-source base that derives the plume-rise inputs from the stack data. It sets Beta by a
 * linear ramp in ts between 30 and 80, Q from ts and Vs with a coefficient chosen at ts = 80, and
 * the buoyancy constants A and B from whether Q is below 20.
 */
namespace GALMEZA.Symos97.Base
{
    public abstract class CalculatorPoint : Calculator
    {
        protected readonly PollutionSourcePoint m_ConcretePollutionSource;

        public CalculatorPoint(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) :
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcretePollutionSource = pollutionSource as PollutionSourcePoint;

            m_H = m_ConcretePollutionSource.H;
            m_w0 = m_ConcretePollutionSource.w0;
            m_d = m_ConcretePollutionSource.d;

            // Beta example: ts = 55 gives (55 - 30)/50 = 0.5, an even blend of momentum and
            // buoyancy rise.
            if (m_ConcretePollutionSource.ts <= 30)
                m_Beta = 0;
            else if (m_ConcretePollutionSource.ts >= 80)
                m_Beta = 1;
            else
                m_Beta = (m_ConcretePollutionSource.ts - 30) / 50;

            // Example: ts = 100 and Vs = 10 give 1.371*100*10/1000 = 1.371, which is under 20, so
            // A = 90 and B = 1/3.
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
        }
    }
}
