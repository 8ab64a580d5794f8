/*
 * Computes dust concentration or fallout at a reference point from a point source. For each
 * particle size fraction it finds a settling velocity, lowers the plume by the drop over the
 * travel time, and sums the three Gaussian height terms. The sum is weighted by share, and also by
 * velocity in fallout mode. The result is multiplied by kH and added to the point's total.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class CalculatorPointDust : CalculatorPoint
    {
        private EmissionComponentDust m_ConcreteEmissionComponent;
        private PollutionSourceWithComponentDust m_ConcretePollutionSourceWithComponent;

        public CalculatorPointDust(PollutionSource pollutionSource, Project project, WindRose windRose,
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
                        // Settling velocity: fractions under 10 in PM10 fallout mode use 0.01,
                        // others use the closed-form expression in diameter and density.
                        if (m_ConcreteEmissionComponent.IsPM10Fallout && element.Diameter < 10)
                            v = 0.01;
                        else
                            v = -1 * 141.3716694115407 / (1.2 * element.Diameter) +
                            Math.Sqrt(Math.Pow(141.3716694115407 / (1.2 * element.Diameter), 2) +
                            7.848 * m_ConcretePollutionSourceWithComponent.Density * element.Diameter / 780000);

                        // Drop of the plume over travel time XL/Uh1, applied to every height term
                        // below.
                        double XVR = r_XL * v / r_Uh1;

                        // Unlike the square and line versions, the denominator here adds the
                        // source's Vs and uses no initial widths.
                        double cPi = 1000000.0 * m_PollutionSourceWithComponent.Quantity /
                            (2 * Math.PI * r_SigmaY * r_SigmaZ * r_Uh1 + m_ConcretePollutionSource.Vs);

                        double a2 = Math.Exp(-1 * (Math.Pow(r_YL, 2) /
                            (2 * Math.Pow(r_SigmaY, 2))));

                        double a3 = Math.Exp(-1 * (Math.Pow(r_ZI - r_h1 + XVR, 2) /
                            (2 * Math.Pow(r_SigmaZ, 2))));

                        double a4 = (1 - r_Tdz.Theta) * Math.Exp(-1 * (Math.Pow(r_ZII + r_h1 + XVR, 2) /
                            (2 * Math.Pow(r_SigmaZ, 2))));

                        double a5 = r_Tdz.Theta * Math.Exp(-1 * (Math.Pow(r_ZIII - (r_h1 + XVR), 2) /
                            (2 * Math.Pow(r_SigmaZ, 2))));

                        // In fallout mode each fraction counts by velocity times share, otherwise
                        // by share alone; with a null DustGroup the result is 0 but is still
                        // added.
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
