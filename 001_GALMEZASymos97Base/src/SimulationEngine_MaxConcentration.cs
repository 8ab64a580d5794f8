/*
 * Engine for maximum concentrations: it runs only when every enabled emission component has a
 * standard wind rose. It then sweeps the directions like the daily and yearly engine, but per
 * stability class it uses only the speeds from GetStandardWindSpeedForMax and does not skip cells
 * with zero weight. Each step is handed to the reference points through StoreResultsMax.
 * Source-group quotient calculation is forced off on the result's parameters before the base
 * setup, and results are wrapped in ResultWithMaxConcentration.
 */
using System;
using System.ComponentModel;

using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base {
    public class SimulationEngine_MaxConcentration : SimulationEngine_Base {

        public SimulationEngine_MaxConcentration() :
            base("Maximální koncentrace",
                "Výpočtový stroj pro zjištění maximálních koncentrací znečišťujících látek.") {
        }

        /// <summary>
        /// Runs the base checks first; only when they pass does it scan the enabled components,
        /// stopping at the first non-standard wind rose and leaving the error in e.Result.
        /// </summary>
        protected override bool PresimulationCheck(DoWorkEventArgs e) {
            bool canCalculate = base.PresimulationCheck(e);
            if (canCalculate) {
                foreach (EmissionComponent ec in Project.EmissionComponentColl.GetEnabledItems()) {
                    if (!ec.WindRose.IsStandard) {
                        e.Result = new Exception("Pro výpočet maximálních ročních koncentrací musí být zadána standardní růžice.");
                        break;
                    }
                }
                // Any non-null e.Result at this point blocks the run, including one left there
                // before the scan.
                return e.Result == null;
            }
            return canCalculate;
        }

        protected override Result CreateResult(ReferencePoint referencePoint, SimulationResult simulationResult) {
            // The final flag is true only when the component lists at least one concentration;
            // with an empty list it is false.
            return new ResultWithMaxConcentration(referencePoint, this.Project.PollutionSourceGroupColl, false,
                simulationResult.EmissionComponent.ConcentrationColl,
                simulationResult.EmissionComponent.ConcentrationColl.Count > 0);
        }

        protected override void Simulate(SimulationResult simulationResult, DoWorkEventArgs e) {
            // Set before base.Simulate so that the setup there already sees quotient calculation
            // turned off.
            simulationResult.SimulationParameters.CalculationQuotientOfPollutionSourceGroup = false;
            base.Simulate(simulationResult, e);
            // An early return here happens before any calculator exists, so nothing has to be
            // disposed.
            if (Project.BackgroudWorker.CancellationPending) return;
            Project.BackgroudWorker.ReportProgress(1, new WorkerState(0, 5, "Inicializace odkazů na pomocné objekty..."));
            EmissionComponent emissionComponent = simulationResult.EmissionComponent;
            WindRose windRose = emissionComponent.WindRose;
            this.Project.BackgroudWorker.ReportProgress(2, new WorkerState(0, 5, "Inicializace kalkulátorů ve zdrojích..."));
            PollutionSourceColl pollutionSourceColl = this.Project.PollutionSourceColl.GetEnabledItems();
            pollutionSourceColl.InitializeCalculator(this.Project, windRose, simulationResult.EmissionComponent);
            System.Array sortedPollutionSource = pollutionSourceColl.GetAsSortedArray(PollutionSource.AlfaComparer, PollutionSourceSortOrderEnum.Descending);
            this.Project.BackgroudWorker.ReportProgress(3, new WorkerState(0, 5, "Inicializace kalkulátorů ve ref. bodech..."));
            ReferencePointColl referencePointColl = this.Project.ReferencePointColl.GetEnabledItems();
            // Reference point calculators are always initialized with the day flag off in this
            // engine.
            referencePointColl.InitializeCalculator(simulationResult, false);
            this.Project.BackgroudWorker.ReportProgress(4, new WorkerState(0, 5, "Inicializace zdrojů ve shlucích..."));
            this.Project.PollutionSourceClusterColl.SetNPZ(pollutionSourceColl);
            this.Project.BackgroudWorker.ReportProgress(5, new WorkerState(0, 5, "Rozpočet větrné růžice..."));
            RecalculateWindRose recalculateWindRose = new RecalculateWindRose(windRose, emissionComponent.WindRoseStep, Project.SimulationParameters.WindRoseAngularRotation);
            windRose.StabilityClassColl.SetAyAndAz(simulationResult.SimulationParameters.ConcentrationCalculateMode);
            // Direction count, e.g. a step of 10 gives 360 / 10 = 36 directions.
            int windDirectionCount = System.Convert.ToInt32(360 / emissionComponent.WindRoseStep);
            Random r = new Random(DateTime.Now.TimeOfDay.Milliseconds);
            for (int n = 0; n < windDirectionCount; n++) {
                // When started as FULL without the SimulationProcessFull permission, roughly one direction in ten
                // stops the run. The exception is left in e.Result and the results collected so
                // far stay incomplete.
                if (base.StartedAsFULL && r.Next(0, 10) == 0 && !LicenceManager.IsPermission(LicenceManager.ProcessTypeEnum.SimulationProcessFull)) {
                    e.Result = new HASPException("Není dostupný hardwarový klíč HASP.\r\nVýpočet byl ukončen a výsledky nejsou kompletní!");
                    return;
                }
                // Same wrapped angle as in the shared engine: step 10, rotation 15 and n = 35 give
                // 365 % 360 = 5.
                double angle = (n * emissionComponent.WindRoseStep + Project.SimulationParameters.WindRoseAngularRotation) % 360;
                pollutionSourceColl.ChangeAngle(angle);

                int progress = 0;
                // The progress total is the fixed value 162 here rather than a count derived from
                // the wind rose.
                this.Project.BackgroudWorker.ReportProgress(progress, new WorkerState(0, 162, string.Format("Výpočet pro úhel {0:0.##0}...", angle)));

                foreach (StabilityClass stabilityClass in simulationResult.EmissionComponent.WindRose.StabilityClassColl) {
                    pollutionSourceColl.ChangeStabilityClass(stabilityClass);
                    // Speeds come from GetStandardWindSpeedForMax for the current class rather
                    // than from the whole WindSpeedColl, and there is no weight check, so every
                    // listed speed is calculated.
                    foreach (WindSpeed windSpeed in windRose.GetStandardWindSpeedForMax(stabilityClass))
                    {
                        this.Project.BackgroudWorker.ReportProgress(++progress);
                        // On cancel the source calculators are disposed before e.Cancel is set and
                        // the method returns.
                        if (Project.BackgroudWorker.CancellationPending) {
                            pollutionSourceColl.DisposeCalculator();
                            e.Cancel = true;
                            return;
                        }
                        referencePointColl.ClearCalculator(); // vyčištění kalkulátoru referenčného bodu
                        pollutionSourceColl.ChangeWindSpeed(windSpeed);
                        foreach (PollutionSource p in sortedPollutionSource) {// krok 1 - zdroje plní ref. body, p je zdroj znečišt'ování
                            foreach (ReferencePoint rp in referencePointColl) { // krok 2 - očkování refer. bodů zdroji
                                if (p.Location != rp.Location) { // výpočet zdroj znečiš. -> referenční bod
                                    p.Calculator.Calculate(rp);
                                }
                            }
                        }
                        foreach (ReferencePoint rp in referencePointColl) {// po výpočtu ref. body ukládají výsledky z výpočtu do roční/max kostičky
                            // Each step is stored with StoreResultsMax instead of the
                            // StoreResultsYearly used by the daily and yearly engines.
                            rp.Calculator.StoreResultsMax(recalculateWindRose, stabilityClass, windSpeed, angle);
                        }
                    }
                }
            }
            pollutionSourceColl.DisposeCalculator();
        }
    }
}
