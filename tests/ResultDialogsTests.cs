using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using GALMEZA.Exporting;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
    public class ResultDialogsTests
    {
        /// <summary>
        /// A plain white map, so any pixel drawn over it shows up as a change.
        /// </summary>
        private static string WhiteMap(string dir, int width, int height)
        {
            string file = Path.Combine(dir, "mapa.png");
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                bitmap.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void ComputedResultOpensWithConcentrationOfEveryReferencePoint()
        {
            SimulationResult result = ComputedResult(out Project project, out _);
            result.Import(result.FileName);     // as the results list does before opening the view
            using (frmSimulationResultView view = new frmSimulationResultView(project, result))
            {
                C1FlexGrid grid = Find<C1FlexGrid>(view, "lisItemColl");
                // One header row plus one row per reference point.
                Assert.Equal(project.ReferencePointColl.Count + 1, grid.Rows.Count);
                for (int row = 1; row < grid.Rows.Count; row++)
                {
                    ResultWithCM item = (ResultWithCM)grid.Rows[row].UserData;
                    Assert.Equal(item.ReferencePoint.Number, grid[row, grid.Cols["number"].Index]);
                    Assert.Equal(item.AverageConcentration, grid[row, grid.Cols["averageConcentration"].Index]);
                }
                // At least one of the three point rows must have a positive average concentration.
                Assert.Contains(Enumerable.Range(1, 3), r => (double)grid[r, grid.Cols["averageConcentration"].Index] > 0);
                for (int row = 0; row < grid.Rows.Count; row++)     // every value reads whole
                    for (int col = 0; col < grid.Cols.Count; col++)
                        Assert.True(grid.Cols[col].Width >= TextRenderer.MeasureText(grid.GetDataDisplay(row, col), grid.Font).Width, grid.GetDataDisplay(row, col));

                // Button.PerformClick does nothing unless the button can be selected, which needs
                // the form to be visible.
                view.Show();
                ((ToolStripMenuItem)Field(view, "CopyAll")).PerformClick();
                // Rows are joined by CRLF with no trailing break, so the line count equals the
                // grid row count, header included.
                string[] copied = Clipboard.GetText().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
                Assert.Equal(grid.Rows.Count, copied.Length);
                // The first copied line holds the column captions in grid column order.
                Assert.Equal(grid.Cols["number"].Caption, copied[0].Split('\t')[grid.Cols["number"].Index]);
                Find<Button>(view, "butConcentration").PerformClick();
                // The detail window opens without blocking, and exactly one such window must
                // exist.
                frmResultXConcentrationView detail = Application.OpenForms.OfType<frmResultXConcentrationView>().Single();
                Assert.Equal(((Result)grid.Rows[1].UserData).Name, detail.Text);
                using (frmTDZView tdz = new frmTDZView(project, result, (Result)grid.Rows[1].UserData))
                {
                    tdz.Show();     // the stored point's TDZ is computed from the project's terrain
                    Assert.Equal("800.0000", Find<TextBox>(tdz, "texDistance").Text);
                    Assert.NotEqual("0", Find<TextBox>(tdz, "texZMax").Text);
                }
                view.Close();
            }
        }

        [Fact]
        public void ResultIsSavedAsSreAndAsCsv()
        {
            SimulationResult result = ComputedResult(out _, out _);
            string target = TestProject.NewFolder();
            frmSimulationResultSave form = new frmSimulationResultSave(result);

            // Filter index 1 writes the native .sre file.
            form.Save(Path.Combine(target, "kopie.sre"), 1);
            string csv = Path.Combine(target, "vysledek.csv");
            // Index 1 belongs to .sre, so the exporter's filter index is shifted by one.
            form.Save(csv, DataTableExporterCollection.GetExportDialogFilterIndex("CSV") + 1);

            // Only the .sre copy loads as a result from the folder; the CSV is not taken for one.
            SimulationResult copy = SimulationResultColl.Load(target).Cast<SimulationResult>().Single();
            copy.Import(copy.FileName);
            Assert.Equal(3, copy.ResultColl.Count);
            Assert.Equal(result.Id, copy.Id);
            // One header line plus one line per reference point; blank lines are ignored.
            Assert.Equal(1 + 3, File.ReadAllLines(csv).Count(line => line.Length > 0));
        }

        [Fact]
        public void IzolinesAreDrawnWithLevelsFromTheEditDialog()
        {
            SimulationResult result = ComputedResult(out Project project, out string dir);
            project.SituationMap.FileName = WhiteMap(dir, 300, 200);
            // The negative height makes Y fall down the image: from −1045600 at the top to
            // −1046000 at the bottom.
            project.SituationMap.Bounds = new RectangleF(-740300, -1045600, 900, -400);
            using (frmIzolines izolines = new frmIzolines(project, result))
            {
                izolines.Show();    // Load imports the result and draws the map
                // This is a copy, because Picture is redrawn in place by the later refresh.
                Bitmap before = new Bitmap(Find<uscMap>(izolines, "uscMap1").Picture);

                List<string> columns = result.ResultColl.GetEmptyResultDataTable().Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                ValueLayerDesignColl levels = new ValueLayerDesignColl();
                levels.SetRangeDefault();
                frmIzolinesEdit edit = new frmIzolinesEdit(columns, "averageConcentration", result, levels, 10, 12, 1);
                edit.Show();
                Find<Button>(edit, "butGenerate").PerformClick();
                Find<C1NumericEdit>(edit, "texCountOfNeightbor").Value = 3;
                Find<C1NumericEdit>(edit, "texTrianglKoef").Value = 20;
                Find<Button>(edit, "butOk").PerformClick();
                Assert.Equal(DialogResult.OK, edit.DialogResult);
                Assert.Equal(11, edit.ValueLayerDesignColl.Count);
                // The dialog edits its own collection: the caller's collection keeps its 10
                // default levels, while the dialog ends with 11.
                Assert.NotSame(levels, edit.ValueLayerDesignColl);
                Assert.Equal(10, levels.Count);

                // What butSetting_Click takes over after ShowDialog returns OK.
                foreach (var field in new (string, object)[] { ("_ValueLayerDesignColl", edit.ValueLayerDesignColl), ("_ValueColumn", edit.ValueColumn),
                    ("_TrianglKoef", edit.TrianglKoef), ("_CountOfNeightbor", edit.CountOfNeightbor), ("_izolineWidth", edit.IzolineWidth) })
                    typeof(frmIzolines).GetField(field.Item1, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(izolines, field.Item2);

                ToolStripSplitButton refresh = (ToolStripSplitButton)Find<ToolStrip>(izolines, "toolStrip1").Items["butRefresh"];
                refresh.DropDownItems["chePollutionSources"].PerformClick();
                refresh.DropDownItems["cheLegend"].PerformClick();
                // PerformButtonClick runs the main part of the split button, not its drop-down.
                refresh.PerformButtonClick();

                Bitmap after = Find<uscMap>(izolines, "uscMap1").Picture;
                int changed = 0;
                for (int x = 0; x < after.Width; x++)
                    for (int y = 0; y < after.Height; y++)
                        if (after.GetPixel(x, y) != before.GetPixel(x, y)) changed++;
                Assert.True(changed > 0, "no izolines were drawn");
                izolines.Close();
            }
        }

        [Fact]
        public void IzolineOfFewerPointsThanNeighboursIsInterpolated()
        {
            ValuePointColl points = new ValuePointColl(2);
            points.Add(0, 0, 0);
            points.Add(100, 0, 100);

            // With weights 1/d², the value 10 lies where the distance to the second point is three times
            // that to the first, i.e. at most 25 from the first point; the nearest value would put it halfway.
            List<RectangleF> segments = new IzolineGenerator().GetIzolines(new RectangleF(0, 50, 100, -100), 20, 12, points, 10);

            Assert.NotEmpty(segments);
            // Each segment is stored as a start X and a width. Both ends must lie below 30, far
            // from the halfway mark at 50.
            Assert.All(segments, s => Assert.True(s.X < 30 && s.X + s.Width < 30, s.ToString()));
        }

        [Fact]
        public void CoordinateRangeOfTwoSourcesAndThreePoints()
        {
            Project project = new Project();
            project.PollutionSourceColl.AddPollutionSourcePoint().Location = new PointF(100, 200);
            project.PollutionSourceColl.AddPollutionSourcePoint().Location = new PointF(300, -50);
            project.ReferencePointColl.Add(new ReferencePoint(1, new PointF(50, 10), 250, 1.5f, true));
            project.ReferencePointColl.Add(new ReferencePoint(2, new PointF(400, 20), 250, 1.5f, true));
            project.ReferencePointColl.Add(new ReferencePoint(3, new PointF(250, 500), 250, 1.5f, true));

            // The range covers sources and reference points together. X runs from 50 (point 1) to
            // 400 (point 2), and Y from −50 (the second source) to 500 (point 3).
            using (frmCoordinateRange form = new frmCoordinateRange(project.GetCoordinateRange(), false))
            {
                Assert.Equal(50f.ToString("0.#0"), Find<TextBox>(form, "texMinX").Text);
                Assert.Equal(400f.ToString("0.#0"), Find<TextBox>(form, "texMaxX").Text);
                Assert.Equal((-50f).ToString("0.#0"), Find<TextBox>(form, "texMinY").Text);
                Assert.Equal(500f.ToString("0.#0"), Find<TextBox>(form, "texMaxY").Text);
                string protocol = Find<TextBox>(form, "texProtocol").Text;
                // The protocol names the item that sets each extreme.
                Assert.Contains("X min: 50.00\r\nRef.bod č.1", protocol);
                Assert.Contains("Y min: -50.00\r\n", protocol);
                // With false passed in, the form only shows the range and hides OK.
                Assert.False(Find<Button>(form, "butOk").Visible);
            }
        }

        [Fact]
        public void MapBoundsByTwoPointsMatchTheTypedCoordinates()
        {
            Project project = new Project();
            project.SituationMap.FileName = WhiteMap(TestProject.NewFolder(), 400, 300);
            using (Form host = new Form())
            {
                uscSituationMapEdit mapEdit = new uscSituationMapEdit { Dock = DockStyle.Fill };
                host.Controls.Add(mapEdit);
                mapEdit.Project = project;
                // The host must be shown so that PerformClick on the button opens the dialog.
                host.Show();
                Find<Button>(mapEdit, "butSetMapBoundsByTwoPoints").PerformClick();
                frmMapAdjustByTwoPoint form = Application.OpenForms.OfType<frmMapAdjustByTwoPoint>().Single();

                MethodInfo onMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                uscMap map = Find<uscMap>(mapEdit, "uscMap1");
                // OnMouseClick is protected. The two clicks pick the image points for the two
                // typed coordinate pairs.
                onMouseClick.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 50, 0) });
                onMouseClick.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 300, 250, 0) });
                Find<C1NumericEdit>(form, "texX1").Value = -740000.0;
                Find<C1NumericEdit>(form, "texY1").Value = -1045000.0;
                Find<C1NumericEdit>(form, "texX2").Value = -739000.0;
                Find<C1NumericEdit>(form, "texY2").Value = -1046000.0;
                Find<Button>(form, "butOk").PerformClick();

                Assert.Equal(new PointF(-740000, -1045000), project.SituationMap.GetRealPointBySituationMap(new Point(100, 50)));
                Assert.Equal(new PointF(-739000, -1046000), project.SituationMap.GetRealPointBySituationMap(new Point(300, 250)));
                // 200 px covers 1000 units, so one pixel is 5 in X and −5 in Y. The left edge is
                // −740000 − 100 · 5 = −740500 and the top is −1045000 + 50 · 5 = −1044750. The
                // size is 400 · 5 = 2000 by 300 · (−5) = −1500.
                Assert.Equal(new RectangleF(-740500, -1044750, 2000, -1500), project.SituationMap.Bounds);
                host.Close();
            }
        }
    }
}
