/*
 * Computes dust concentration or fallout at a reference point from a line source. It runs the
 * shared geometry first, then sums over the particle size fractions of the dust group. Each
 * fraction settles at its own velocity, which lowers the plume by XVR. The sum is added to the
 * reference point's total.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class CalculatorLineDust : CalculatorLine
    {
        private EmissionComponentDust m_ConcreteEmissionComponent;
        private PollutionSourceWithComponentDust m_ConcretePollutionSourceWithComponent;

        public CalculatorLineDust(PollutionSource pollutionSource, Project project, WindRose windRose,
            EmissionComponent emissionComponent) :
            base(pollutionSource, project, windRose, emissionComponent)
        {
            m_ConcreteEmissionComponent = emissionComponent as EmissionComponentDust;

            m_ConcretePollutionSourceWithComponent = m_PollutionSourceWithComponent as PollutionSourceWithComponentDust;
        }

        public override bool Calculate(ReferencePoint referencePoint)
        {
            if (base.Calculate(referencePoint))
            {
                double tempSum = 0;

                if (m_ConcretePollutionSourceWithComponent.DustGroup != null)
                {
                    foreach (DustElement element in m_ConcretePollutionSourceWithComponent.DustGroup)
                    {
                        double v;
                        // Settling velocity per fraction: fractions under 10 in PM10 fallout mode
                        // get a fixed 0.01, others use the closed-form expression in diameter and
                        // density.
                        if (m_ConcreteEmissionComponent.IsPM10Fallout && element.Diameter < 10)
                            v = 0.01;
                        else
                            v = -1 * 141.3716694115407 / (1.2 * element.Diameter) +
                            Math.Sqrt(Math.Pow(141.3716694115407 / (1.2 * element.Diameter), 2) +
                            7.848 * m_ConcretePollutionSourceWithComponent.Density * element.Diameter / 780000);

                        // Vertical drop of the plume over the travel time XL/Uh1; it shifts every
                        // height term below.
                        double XVR = r_XL * v / r_Uh1;

                        // Widths are the line's initial sigmas added to the distance-based ones,
                        // and the quantity is scaled by segment length.
                        double cPi = (1000000.0 * m_PollutionSourceWithComponent.Quantity * m_Y0el) /
                            (2 * Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);

                        double a2 = Math.Exp(-1 * (Math.Pow(r_YL, 2) /
                            (2 * Math.Pow((r_SigmaY + m_SigmaY0), 2))));

                        double a3 = Math.Exp(-1 * (Math.Pow(r_ZI - r_h1 + XVR, 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        double a4 = (1 - r_Tdz.Theta) * Math.Exp(-1 * (Math.Pow(r_ZII + r_h1 + XVR, 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        double a5 = r_Tdz.Theta * Math.Exp(-1 * (Math.Pow(r_ZIII - (r_h1 + XVR), 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        // In fallout mode each fraction's term is weighted by its settling
                        // velocity as well as its share. With a null DustGroup the total stays 0,
                        // but it is still added.
                        if (m_ConcreteEmissionComponent.IsPM10Fallout)
                            tempSum += v * element.Representation * (cPi * a2 * (a3 + a4 + a5));
                        else
                            tempSum += element.Representation * (cPi * a2 * (a3 + a4 + a5));
                    }
                }

                double result = tempSum * r_kH;

                referencePoint.Calculator.AddPrirustek(result, m_PollutionSource);

                return true;
            }

            return false;
        }

        
    }
}
