/*
 * Drives each simulation engine end to end, the same way the control panel does, and checks what
 * the run leaves on disk. Run starts the engine on a background worker that reports progress,
 * waits up to three minutes for it to finish and returns the worker's result, which is null after
 * a successful run. Each test first saves the project into a fresh folder and, after Run, reads
 * results from that same folder. A project over the trial limits must instead come back with a
 * LicenceException and no .sre file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.Common;
using Xunit;

namespace SYMOS97.Tests
{
    public class SimulationTests
    {
        /// <summary>
        /// Runs the engine as the control panel does: on a SYMOSBackgroudWorker that reports progress.
        /// Returns the worker's outcome (e.Result) and the number of progress reports.
        /// </summary>
        internal static object Run(SimulationEngine_Base engine, Project project, out int progressReports)
        {
            // The worker's events go to the thread pool, not to a form's message loop that no test runs.
            SynchronizationContext.SetSynchronizationContext(null);
            SYMOSBackgroudWorker worker = new SYMOSBackgroudWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            engine.IsRecalculateTDZ = true;
            engine.Project = project;
            project.BackgroudWorker = worker;
            int reports = 0;
            object outcome = null;
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Terrain setup happens on the worker thread before Start, and the matching
            // DisposeAfterGetAltitude runs in the completed handler, so the pair brackets the
            // whole run.
            worker.DoWork += (s, e) => { project.HypsographyBaseColl.InitBeforeGetAltitude(); ((SimulationEngine_Base)e.Argument).Start(e); };
            // Progress events arrive on thread-pool threads, hence the atomic increment.
            worker.ProgressChanged += (s, e) => Interlocked.Increment(ref reports);
            worker.RunWorkerCompleted += (s, e) =>
            {
                project.HypsographyBaseColl.DisposeAfterGetAltitude();
                error = e.Error;
                // BackgroundWorker's Result getter throws after an error or a cancellation, so it
                // is read only when neither happened.
                if (e.Error == null && !e.Cancelled) outcome = e.Result;
                done.Set();
            };
            worker.RunWorkerAsync(engine);
            Assert.True(done.WaitOne(TimeSpan.FromMinutes(3)), "the simulation did not end");
            Assert.Null(error);
            // This is read only after done has been set, when the run has finished.
            progressReports = reports;
            return outcome;
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void EngineWritesResultThatLoadsBackWithConcentrations(int engineIndex)
        {
            SimulationEngine_Base engine = (SimulationEngine_Base)SimulationEngineColl.EngineColl[engineIndex];
            Project project = TestProject.Create();
            string dir = TestProject.NewFolder();
            project.SaveAs(Path.Combine(dir, "projekt.s97"), true);

            object outcome = Run(engine, project, out int reports);

            // A successful run leaves e.Result unset, so the outcome is null.
            Assert.Null(outcome);
            Assert.True(reports > 0);
            // Load returns only headers, and Single demands exactly one result file in the folder.
            SimulationResult result = SimulationResultColl.Load(dir).Cast<SimulationResult>().Single();
            Assert.Equal(engine.Name, result.SimulationEngineName);
            // Import reads the whole file so that ResultColl is filled.
            result.Import(result.FileName);
            // Three is the default number of reference points that TestProject.Create adds.
            Assert.Equal(3, result.ResultColl.Count);
            Assert.Equal(3, result.ResultColl.GetAsDataTable().Rows.Count);
            // A result is matched to each project point by Number, and the collection is then
            // indexed with the result's own ReferencePoint object.
            foreach (ReferencePoint point in project.ReferencePointColl)
                Assert.NotNull(result.ResultColl[result.ResultColl.Cast<Result>().First(r => r.ReferencePoint.Number == point.Number).ReferencePoint]);
            Assert.Contains(result.ResultColl.Cast<Result>(), r => Concentration(r) > 0);
        }

        internal static double Concentration(Result result)
        {
            // A result that is neither kind fails the cast.
            return result is ResultWithCM cm ? cm.AverageConcentration : ((ResultWithMaxConcentration)result).MaxConcentration;
        }

        [Theory]
        [InlineData(11, 1)]
        [InlineData(3, 6)]
        public void TrialVersionRefusesMoreThanTenPointsOrFiveSources(int referencePoints, int pointSources)
        {
            // 11 reference points or 6 point sources each go over one trial limit.
            Project project = TestProject.Create(referencePoints, pointSources);
            string dir = TestProject.NewFolder();
            project.SaveAs(Path.Combine(dir, "projekt.s97"), true);

            object outcome = Run((SimulationEngine_Base)SimulationEngineColl.EngineColl[0], project, out _);

            // The refusal comes back as the worker's result, not as an error, which Run has
            // already asserted is null.
            Assert.IsType<LicenceException>(outcome);
            Assert.Empty(Directory.GetFiles(dir, "*.sre"));
        }
    }
}
