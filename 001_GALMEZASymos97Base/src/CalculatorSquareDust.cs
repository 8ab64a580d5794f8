/*
 * Computes dust concentration or fallout at a reference point from an area source. It uses the
 * point-dust formula, but every width is widened by the area's initial sigmas. Each size fraction
 * is summed with its own settling velocity and plume drop, then multiplied by kH and added to the
 * reference point's total.
 */
using System;

using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class CalculatorSquareDust : CalculatorSquare
    {
        private EmissionComponentDust m_ConcreteEmissionComponent;
        private PollutionSourceWithComponentDust m_ConcretePollutionSourceWithComponent;

        public CalculatorSquareDust(PollutionSource pollutionSource, Project project, WindRose windRose,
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
                        // Fractions under 10 in PM10 fallout mode settle at a fixed 0.01; other
                        // fractions use the diameter- and density-based expression.
                        if (m_ConcreteEmissionComponent.IsPM10Fallout && element.Diameter < 10)
                            v = 0.01;
                        else
                            v = -1 * 141.3716694115407 / (1.2 * element.Diameter) +
                            Math.Sqrt(Math.Pow(141.3716694115407 / (1.2 * element.Diameter), 2) +
                            7.848 * m_ConcretePollutionSourceWithComponent.Density * element.Diameter / 780000);

                        // Plume drop over travel time XL/Uh1; it lowers the height of each
                        // reflected term.
                        double XVR = r_XL * v / r_Uh1;

                        // The initial widths m_SigmaY0 and m_SigmaZ0 are added to the
                        // distance-based widths, so the spread at the source is not zero.
                        double cPi = 1000000.0 * m_PollutionSourceWithComponent.Quantity /
                            (2 * Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);

                        double a2 = Math.Exp(-1 * (Math.Pow(r_YL, 2) /
                            (2 * Math.Pow((r_SigmaY + m_SigmaY0), 2))));

                        double a3 = Math.Exp(-1 * (Math.Pow(r_ZI - r_h1 + XVR, 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        double a4 = (1 - r_Tdz.Theta) * Math.Exp(-1 * (Math.Pow(r_ZII + r_h1 + XVR, 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        double a5 = r_Tdz.Theta * Math.Exp(-1 * (Math.Pow(r_ZIII - (r_h1 + XVR), 2) /
                            (2 * Math.Pow((r_SigmaZ + m_SigmaZ0), 2))));

                        // Fallout mode weights each fraction by velocity times share; with a null
                        // DustGroup the total is 0 but is still added.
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
