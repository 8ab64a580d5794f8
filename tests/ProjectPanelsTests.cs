/*
 * Drives the project editing panels directly. Each test assigns a Project to a panel, then works
 * its controls, which are found by name or read from private fields through reflection, and checks
 * that the change reaches the Project and sets IsChanged. The panels covered are the description
 * editor, the source group list (adding a group and renaming it), the cluster list (removing
 * clusters behind a modal confirmation), and the hypsography list (importing ESRI ASCII grids,
 * including one used as an addition).
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
	/// <summary>
	/// Panely "Popis projektu", "Výškopisy", "Skupiny zdrojů" a "Shluky zdrojů"
	/// </summary>
	public class ProjectPanelsTests
	{
		[Fact]
		public void DescriptionEditedInPanelLandsInProject()
		{
			Project project = new Project();
			using (uscProjectDescriptionEdit panel = new uscProjectDescriptionEdit())
			{
				panel.Project = project;
				Assert.False(project.IsChanged);
				Find<TextBox>(panel, "txtName").Text = "Teplárna Jih";
				Find<TextBox>(panel, "txtAuthor").Text = "J. Novák";
				// The test expects the coordinate system at index 1 to be JTSK.
				Find<ComboBox>(panel, "cboSystemOfCoordinates").SelectedIndex = 1;

				Assert.Equal("Teplárna Jih", project.ProjectDescription.Name);
				Assert.Equal("J. Novák", project.ProjectDescription.Author);
				Assert.Equal("JTSK", project.ProjectDescription.SystemOfCoordinates.Name);
				Assert.True(project.IsChanged);
			}
		}

		[Fact]
		public void GroupAddedAndRenamedThroughPanel()
		{
			Project project = new Project();
			PollutionSourceGroup changed = null;
			// The handler keeps the last group reported, so the test can check that adding a group
			// raises the event.
			project.OnPollutionSourceGroupChanged += (sender, group) => changed = group;
			using (uscPollutionSourceGroupCollEdit panel = new uscPollutionSourceGroupCollEdit())
			{
				panel.Project = project;
				((C1.Win.C1Command.C1Command)Field(panel, "PollutionSourceGroupAdd")).PerformClick();
				Assert.Equal(1, project.PollutionSourceGroupColl.Count);
				PollutionSourceGroup group = project.PollutionSourceGroupColl[0];
				Assert.Same(group, changed);

				// Přejmenování v seznamu: editace buňky popisu a AfterEdit
				C1FlexGrid grid = (C1FlexGrid)Field(panel, "lisItemColl");
				// Writing a cell does not run the panel's AfterEdit handler, so the private
				// handler is invoked through reflection for the current row and the description
				// column.
				int col = grid.Cols["description"].Index;
				grid[grid.Row, col] = "Kotelny";
				panel.GetType().GetMethod("lisItemColl_AfterEdit", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(panel, new object[] { grid, new RowColEventArgs(grid.Row, col) });
				Assert.Equal("Kotelny", group.Description);
				Assert.Same(group, project.PollutionSourceGroupColl[group.Id]);
			}
		}

		[Fact]
		public void RemovedClusterLeavesPanelGrid()
		{
			Project project = TestProject.Create();
			using (uscPollutionSourceClusterCollEdit panel = new uscPollutionSourceClusterCollEdit())
			{
				panel.Project = project;
				C1FlexGrid grid = (C1FlexGrid)Field(panel, "lisItemColl");
				// There are two rows here and one once no clusters remain, so one of the rows is
				// not a cluster row.
				Assert.Equal(2, grid.Rows.Count);
				// A row added and left before its type is confirmed holds no cluster
				((C1.Win.C1Command.C1Command)Field(panel, "PollutionSourceClusterAdd")).PerformClick();
				// Passing true cancels the pending edit of the new row, leaving a row that has no
				// cluster, and the selection then covers rows 1 and 2.
				grid.FinishEditing(true);
				grid.Select(1, 0, 2, 0);
				// "Ano" in the question that the removal asks
				Timer answer = new Timer { Interval = 100 };
				answer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (box != null) { answer.Stop(); box.DialogResult = DialogResult.Yes; }
				};
				answer.Start();
				((C1.Win.C1Command.C1Command)Field(panel, "PollutionSourceClusterRemove")).PerformClick();
				Assert.Equal(0, project.PollutionSourceClusterColl.Count);
				Assert.Equal(1, grid.Rows.Count);
			}
		}

		[Fact]
		public void EsriGridImportedThroughPanelGivesAltitudes()
		{
			string file = Path.Combine(TestProject.NewFolder(), "teren.asc");
			// The grid is 3×2 cells of 10 with its lower-left corner at (100,200), so it covers x
			// 100–130 and y 200–220, and its first data row is the upper one (y 210–220).
			File.WriteAllText(file, "ncols 3\nnrows 2\nxllcorner 100\nyllcorner 200\ncellsize 10\nNODATA_value -9999\n"
				+ "301 302 303\n401 402 403\n");
			Project project = new Project();
			using (uscHypsographyCollEdit panel = new uscHypsographyCollEdit())
			{
				panel.Project = project;
				HypsographyBase item = panel.Import(file);

				HypsographyInternal hypsography = Assert.IsType<HypsographyInternal>(item);
				Assert.Same(hypsography, project.HypsographyBaseColl[0]);
				Assert.Equal(303f, hypsography.GetAltitude(new PointF(125, 215)));	// horní řádek, 3. sloupec
				Assert.Equal(401f, hypsography.GetAltitude(new PointF(105, 205)));	// dolní řádek, 1. sloupec
				Assert.True(project.IsChanged);

				// Přídavný výškopis nad hlavním: na okraji hlavního, kde interpolace nemá sousední buňku,
				// se přičte čtverec hlavního výškopisu.
				File.WriteAllText(file, "ncols 1\nnrows 1\nxllcorner 100\nyllcorner 200\ncellsize 20\nNODATA_value -9999\n5\n");
				HypsographyBase addition = panel.Import(file);
				// The second grid is imported like the first, and only afterwards is it switched
				// to the Addition type.
				addition.HypsographyType = HypsographyTypeEnum.Addition;
				project.HypsographyBaseColl.PositionUp(addition);
				// The point (101,205) falls in the main grid's lower-left cell (401) and in the
				// addition's single 20-unit cell (5), so the sum is 406.
				Assert.Equal(406f, project.HypsographyBaseColl.GetAltitude(new PointF(101, 205), AltitudeAssesmentModeEnum.ByInterpolation));
			}
		}
	}
}
