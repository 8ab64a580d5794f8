/*
 * Yearly-concentration engine: it runs the shared wind-rose sweep with the day flag off and wraps
 * each reference point's outcome in a YearlyConcentration, passing true last only when the
 * component lists any concentration.
 */
namespace GALMEZA.Symos97.Base {
    public class SimulationEngine_YearConcentration : SimulationEngine_DayYearMaxConcentration {

        public SimulationEngine_YearConcentration() :
            base("Roční koncentrace", "Výpočtový stroj pro zjištění ročních průměrných koncentrací znečišťujících látek.", false) {
        }

        protected override Result CreateResult(ReferencePoint referencePoint, SimulationResult simulationResult) {
            return new YearlyConcentration(referencePoint, this.Project.PollutionSourceGroupColl,
                this.Project.SimulationParameters.CalculationQuotientOfPollutionSourceGroup, simulationResult.EmissionComponent.ConcentrationColl,
                simulationResult.EmissionComponent.ConcentrationColl.Count > 0);
        }
    }
}
