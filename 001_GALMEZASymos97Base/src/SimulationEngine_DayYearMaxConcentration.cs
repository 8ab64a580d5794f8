/*
 * Shared driver for the daily and yearly engines: it prepares calculators for the enabled sources
 * and reference points, then sweeps every wind direction, stability class and wind speed of the
 * emission component's wind rose. For each wind-rose cell with a nonzero data sum, every source
 * adds its share to each reference point at a different location, and the points then store that
 * cell's outcome. Within this class the day/year flag only reaches the reference points'
 * calculator initialization, and subclasses supply CreateResult. Progress and cancellation go
 * through the project's BackgroudWorker.
 */
using System;
using System.ComponentModel;

using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base {
    public abstract class SimulationEngine_DayYearMaxConcentration : SimulationEngine_Base {

        /// <summary>
        /// Fixed by the subclass constructor and passed unchanged to
        /// ReferencePointColl.InitializeCalculator.
        /// </summary>
        private readonly bool m_IsDay;

        public SimulationEngine_DayYearMaxConcentration(string name, string description, bool isDay) :
            base(name, description) {
            this.m_IsDay = isDay;
        }

        protected override void Simulate(SimulationResult simulationResult, DoWorkEventArgs e) {
            // The base runs first; if cancellation is pending after it, the method returns before
            // any calculator is created, so DisposeCalculator is not needed on that path.
            base.Simulate(simulationResult, e);
            if (Project.BackgroudWorker.CancellationPending) return;
            Project.BackgroudWorker.ReportProgress(1, new WorkerState(0, 5, "Inicializace odkazů na pomocné objekty..."));
            EmissionComponent emissionComponent = simulationResult.EmissionComponent;
            WindRose windRose = emissionComponent.WindRose;
            this.Project.BackgroudWorker.ReportProgress(2, new WorkerState(0, 5, "Inicializace kalkulátorů ve zdrojích..."));
            // Only enabled sources take part, and the same filtered collection receives the angle,
            // stability class and wind speed changes and is disposed at the end.
            PollutionSourceColl pollutionSourceColl = this.Project.PollutionSourceColl.GetEnabledItems();
            pollutionSourceColl.InitializeCalculator(this.Project, windRose, simulationResult.EmissionComponent);
            // Sorted once before the sweep, in descending AlfaComparer order, and reused as the
            // outer loop of every cell.
            System.Array sortedPollutionSource = pollutionSourceColl.GetAsSortedArray(PollutionSource.AlfaComparer, PollutionSourceSortOrderEnum.Descending);
            this.Project.BackgroudWorker.ReportProgress(3, new WorkerState(0, 5, "Inicializace kalkulátorů ve ref. bodech..."));
            ReferencePointColl referencePointColl = this.Project.ReferencePointColl.GetEnabledItems();
            referencePointColl.InitializeCalculator(simulationResult, this.m_IsDay);
            this.Project.BackgroudWorker.ReportProgress(4, new WorkerState(0, 5, "Inicializace zdrojů ve shlucích..."));
            // Clusters get the same enabled set that the sweep uses.
            this.Project.PollutionSourceClusterColl.SetNPZ(pollutionSourceColl);
            this.Project.BackgroudWorker.ReportProgress(5, new WorkerState(0, 5, "Rozpočet větrné růžice..."));
            RecalculateWindRose recalculateWindRose = new RecalculateWindRose(windRose, emissionComponent.WindRoseStep, Project.SimulationParameters.WindRoseAngularRotation);
            // Ay and Az are set for the chosen concentration mode before the loops use the
            // stability classes.
            windRose.StabilityClassColl.SetAyAndAz(simulationResult.SimulationParameters.ConcentrationCalculateMode);
            // Number of directions, e.g. a WindRoseStep of 10 gives 360 / 10 = 36 passes.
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
                // Direction in degrees, shifted by the project's rotation and wrapped below 360:
                // with step 10 and rotation 15, n = 35 gives (350 + 15) % 360 = 5.
                double angle = (n * emissionComponent.WindRoseStep + Project.SimulationParameters.WindRoseAngularRotation) % 360;
                pollutionSourceColl.ChangeAngle(angle);
                int progress = 0;
                // Progress restarts at 0 for each direction, and the total is stability classes
                // times wind speeds, because each inner step reports one more.
                this.Project.BackgroudWorker.ReportProgress(progress, new WorkerState(0, simulationResult.EmissionComponent.WindRose.StabilityClassColl.Count * windRose.WindSpeedColl.Count, string.Format("Výpočet pro úhel {0:0.##0}...", angle)));
                foreach (StabilityClass stabilityClass in simulationResult.EmissionComponent.WindRose.StabilityClassColl) {
                    pollutionSourceColl.ChangeStabilityClass(stabilityClass);
                    foreach (WindSpeed windSpeed in windRose.WindSpeedColl) {
                        this.Project.BackgroudWorker.ReportProgress(++progress);
                        // Source calculators are disposed before a cancelled return, just as at
                        // the normal end.
                        if (Project.BackgroudWorker.CancellationPending) {
                            pollutionSourceColl.DisposeCalculator();
                            e.Cancel = true;
                            return;
                        }
                        // Cells whose wind-rose data sum to zero are skipped, so their reference
                        // points are neither cleared nor stored for that cell.
                        if (windRose.WindRoseDataColl.GetFor(stabilityClass, windSpeed).Sum() > 0) {
                            // Cleared before the sources run, so each cell starts from an empty
                            // calculator state.
                            referencePointColl.ClearCalculator();
                            pollutionSourceColl.ChangeWindSpeed(windSpeed);
                            foreach (PollutionSource p in sortedPollutionSource) { // krok 1 - zdroje plní ref. body, p je zdroj znečišt'ování
                                foreach (ReferencePoint rp in referencePointColl) { // krok 2 - očkování refer. bodů zdroji
                                    // A source is never evaluated at a reference point that shares
                                    // its location.
                                    if (p.Location != rp.Location) { // výpočet zdroj znečiš. -> referenční bod
                                        p.Calculator.Calculate(rp);
                                    }
                                }
                            }
                            foreach (ReferencePoint rp in referencePointColl) {// po výpočtu ref. body ukládají výsledky z výpočtu do roční/max kostičky
                                rp.Calculator.StoreResultsYearly(recalculateWindRose, stabilityClass, windSpeed, angle);
                            }
                        }
                    }
                }
            }
            pollutionSourceColl.DisposeCalculator();
        }
    }
}
