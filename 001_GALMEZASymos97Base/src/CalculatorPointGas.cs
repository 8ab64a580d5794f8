/*
 * Computes gas concentration at a reference point from a point source. It combines the crosswind
 * Gaussian, the direct, reflected and Theta-weighted vertical terms, the kH correction and a decay
 * over travel time. The result is added to the point's total.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class CalculatorPointGas : CalculatorPoint
    {
        private EmissionComponentGas m_ConcreteEmissionComponent;

        public CalculatorPointGas(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) :
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcreteEmissionComponent = emissionComponent as EmissionComponentGas;
        }

        public override bool Calculate(ReferencePoint referencePoint)
        {
            if (base.Calculate(referencePoint))
            {
                // The source's Vs is added to the denominator here.
                double cPi = (1000000.0 * m_PollutionSourceWithComponent.Quantity) /
                    (2 * Math.PI * r_SigmaY * r_SigmaZ * r_Uh1 + m_ConcretePollutionSource.Vs);

                double a2 = Math.Exp(-1 * (Math.Pow(r_YL, 2) / (2 * Math.Pow(r_SigmaY, 2))));

                double a3 = Math.Exp(-1 * (Math.Pow((r_ZI - r_h1), 2) / (2 * Math.Pow(r_SigmaZ, 2))));

                double a4 = (1 - r_Tdz.Theta) * Math.Exp(-1 * (Math.Pow((r_ZII + r_h1), 2) /
                    (2 * Math.Pow(r_SigmaZ, 2))));

                double a5 = r_Tdz.Theta * Math.Exp(-1 * (Math.Pow((r_ZIII - r_h1), 2) / (2 * Math.Pow(r_SigmaZ, 2))));

                // Decay factor exp(-Ku * t), with travel time t = XL/Uh1, so more distant points
                // get less.
                double a6 = Math.Exp(-1 * m_ConcreteEmissionComponent.GetKu() * (r_XL / r_Uh1));

                double a1 = (cPi * a2 * (a3 + a4 + a5)) * r_kH * a6;

                referencePoint.Calculator.AddPrirustek(a1, m_PollutionSource);

                return true;
            }

            return false;
        }
    }
}
