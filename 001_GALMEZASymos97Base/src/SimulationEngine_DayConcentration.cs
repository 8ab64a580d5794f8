/*
 * Daily-concentration engine: it runs the shared wind-rose sweep with the day flag set to true and
 * wraps each reference point's outcome in a DailyConcentration.
 */
namespace GALMEZA.Symos97.Base {
    public class SimulationEngine_DayConcentration : SimulationEngine_DayYearMaxConcentration {

        public SimulationEngine_DayConcentration() :
            base("Denní koncentrace", "Výpočtový stroj pro zjištění denních maximálních koncentrací znečišťujících látek.", true) {
        }

        protected override Result CreateResult(ReferencePoint referencePoint, SimulationResult simulationResult) {
            // The last argument is always false here, while the yearly engine passes true when the
            // component lists any concentration.
            return new DailyConcentration(referencePoint, this.Project.PollutionSourceGroupColl,
                this.Project.SimulationParameters.CalculationQuotientOfPollutionSourceGroup, simulationResult.EmissionComponent.ConcentrationColl,
                false);
        }
    }
}
