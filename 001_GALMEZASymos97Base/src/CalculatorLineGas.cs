/*
 * Computes gas concentration at a reference point from a line source. It uses the shared geometry
 * with the line's initial widths and scales the emission by segment length. A first-order decay
 * over travel time is applied before the value is added to the point's total.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class CalculatorLineGas : CalculatorLine
    {
        private EmissionComponentGas m_ConcreteEmissionComponent;

        public CalculatorLineGas(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) :
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcreteEmissionComponent = emissionComponent as EmissionComponentGas;
        }

        public override bool Calculate(ReferencePoint referencePoint)
        {
            if (base.Calculate(referencePoint))
            {
                double cPi = (1000000.0 * m_PollutionSourceWithComponent.Quantity * m_Y0el) /
                    (2 * Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);

                double a2 = Math.Exp(-1 * (Math.Pow(r_YL, 2) / (2 * Math.Pow((r_SigmaY + m_SigmaY0), 2))));

                double a3 = Math.Exp(-1 * (Math.Pow((r_ZI - r_h1), 2) / (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                double a4 = (1 - r_Tdz.Theta) * Math.Exp(-1 * (Math.Pow((r_ZII + r_h1), 2) /
                    (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                double a5 = r_Tdz.Theta * Math.Exp(-1 * (Math.Pow((r_ZIII - r_h1), 2) /
                    (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                // Decay factor exp(-Ku * t), with travel time t = XL / Uh1.
                double a6 = Math.Exp(-1 * m_ConcreteEmissionComponent.GetKu() * (r_XL / r_Uh1));

                // kH reduces the value for points that rise above the effective plume height in
                // the applicable stability classes.
                double a1 = (cPi * a2 * (a3 + a4 + a5)) * r_kH * a6;

                referencePoint.Calculator.AddPrirustek(a1, m_PollutionSource);

                return true;
            }

            return false;
        }

    }
}
