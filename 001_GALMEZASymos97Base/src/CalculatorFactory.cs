/*
 * Selects the concrete calculator for a source/component pair, first by emission component type
 * (gas, dust, NOx) and then by source shape (point, square, line). The private constructor means
 * it is only used through the static method.
 */
namespace GALMEZA.Symos97.Base
{
    public class CalculatorFactory
    {
        private CalculatorFactory()
        {

        }

        public static Calculator GetCalculator(Project project, WindRose windRose, PollutionSource pollutionSource,
            EmissionComponent emissionComponent)
        {
            // Any pair that matches none of the listed type checks leaves this null, so callers
            // must handle a null result. A subclass instance matches the first branch whose type
            // it derives from.
            Calculator returnValue = null;

            if (emissionComponent is EmissionComponentGas)
            {
                if (pollutionSource is PollutionSourcePoint)
                    returnValue = new CalculatorPointGas(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceSquare)
                    returnValue = new CalculatorSquareGas(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceLine)
                    returnValue = new CalculatorLineGas(pollutionSource, project, windRose, emissionComponent);
            }
            else if (emissionComponent is EmissionComponentDust)
            {
                if (pollutionSource is PollutionSourcePoint)
                    returnValue = new CalculatorPointDust(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceSquare)
                    returnValue = new CalculatorSquareDust(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceLine)
                    returnValue = new CalculatorLineDust(pollutionSource, project, windRose, emissionComponent);
            }
            else if (emissionComponent is EmissionComponentNOx)
            {
                if (pollutionSource is PollutionSourcePoint)
                    returnValue = new CalculatorPointNOx(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceSquare)
                    returnValue = new CalculatorSquareNOx(pollutionSource, project, windRose, emissionComponent);
                else if (pollutionSource is PollutionSourceLine)
                    returnValue = new CalculatorLineNOx(pollutionSource, project, windRose, emissionComponent);
            }

            return returnValue;
        }
    }
}
