using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

// The simulation engines are shared by the whole program (SimulationEngineColl), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SYMOS97.Tests
{
    /// <summary>
    /// A project with every part the program edits, built through the project's own collections.
    /// </summary>
    internal static class TestProject
    {
        /// <summary>
        /// The items of a collection that has GetEnumerator but is not IEnumerable.
        /// </summary>
        public static IEnumerable<T> Items<T>(IEnumerator enumerator)
        {
            while (enumerator.MoveNext())
                if (enumerator.Current is T item)
                    yield return item;
        }

        /// <summary>
        /// A private field of an object, such as a control or command that a designer made.
        /// </summary>
        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// The one control of that name among the controls of a form or panel.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A project saved in a new folder and its computed yearly result as the results list has it (header only).
        /// </summary>
        public static SimulationResult ComputedResult(out Project project, out string dir)
        {
            project = Create();
            dir = NewFolder();
            project.SaveAs(Path.Combine(dir, "projekt.s97"), true);
            SimulationTests.Run((SimulationEngine_Base)SimulationEngineColl.EngineColl[0], project, out _);
            return SimulationResultColl.Load(dir).Cast<SimulationResult>().Single();
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "symos97-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// referencePoints and pointSources set how many enabled items of each the project gets.
        /// </summary>
        public static Project Create(int referencePoints = 3, int pointSources = 1)
        {
            Project project = new Project();
            project.ProjectDescription.Name = "Zkušební projekt";

            WindRose windRose = project.WindRoseColl.AddDefault();
            windRose.Description = "Růžice Praha";
            int i = 0;
            for (int c = 0; c < 5; c++)
                foreach (WindRoseData data in windRose.WindRoseDataColl)
                    if (data.StabilityClass == windRose.StabilityClassColl[c] && WindRose.IsStandardCombination(c, data.WindSpeed.Speed))
                        data.Value = (i++ % 7) + 1;

            EmissionComponentGas gas = project.EmissionComponentColl.AddGas();
            gas.Abbrev = "SO2";
            gas.Name = "Oxid siřičitý";
            gas.WindRose = windRose;
            gas.WindRoseStep = 45;
            gas.Enabled = true;
            EmissionComponentDust dust = project.EmissionComponentColl.AddDust();
            dust.Abbrev = "TZL";
            dust.Name = "Prach";
            dust.WindRose = windRose;
            dust.WindRoseStep = 45;
            dust.Enabled = false;

            DustGroup dustGroup = project.DustGroupColl.Add();
            dustGroup.Name = "Popílek";
            dustGroup.Add(5, 60);
            dustGroup.Add(20, 40);

            PollutionSourceGroup group = project.PollutionSourceGroupColl.Add("G1", "Kotelna");
            PollutionSourceClusterLinear cluster = project.PollutionSourceClusterColl.AddLinear();
            cluster.Description = "Řada komínů";

            for (int s = 0; s < pointSources; s++)
            {
                PollutionSourcePoint point = project.PollutionSourceColl.AddPollutionSourcePoint();
                point.Name = "Komín " + s;
                point.Location = new PointF(-740000 + 50 * s, -1045000);
                point.H = 40; point.d = 1.5; point.Vs = 8; point.ts = 150;
                point.Enabled = true;
                point.PollutionSourceGroup = group;
                point.PollutionSourceCluster = cluster;
                project.PollutionSourceWithComponentColl.Add(point, gas, 2.5);
            }
            PollutionSourceLine line = project.PollutionSourceColl.AddPollutionSourceLine();
            line.Name = "Silnice";
            line.StartPoint = new PointF(-740300, -1045300);
            line.EndPoint = new PointF(-740100, -1045300);
            line.Enabled = false;
            PollutionSourceSquare square = project.PollutionSourceColl.AddPollutionSourceSquare();
            square.Name = "Sídliště";
            square.Location = new PointF(-740500, -1045500);
            square.Enabled = false;
            PollutionSourceWithComponentDust dustEmission =
                (PollutionSourceWithComponentDust)project.PollutionSourceWithComponentColl.Add(square, dust, 1.25);
            dustEmission.SetDustGroupShared(dustGroup);

            for (int r = 0; r < referencePoints; r++)
                project.ReferencePointColl.Add(new ReferencePoint(r + 1, new PointF(-740000 + 200 * r, -1045800), 250, 1.5f, true));

            HypsographyInternal terrain = project.HypsographyBaseColl.AddHypsographyInternal();
            terrain.Name = "Terén";
            terrain.Bounds = new RectangleF(-741000, -1044000, 2000, -2000);
            terrain.CellSize = new RectangleF(0, 0, 1000, -1000);
            foreach (float altitude in new float[] { 250, 255, 260, 265 })
                terrain.AltitudePointColl.Add(new AltitudePoint(new PointF(0, 0), altitude));
            return project;
        }
    }
}
