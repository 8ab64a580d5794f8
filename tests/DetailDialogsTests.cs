using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
	/// <summary>
	/// Detailní dialogy: veličina, prachová skupina, emise prachu ze zdroje
	/// </summary>
	public class DetailDialogsTests
	{
		/// <summary>
		/// Dialog zobrazený nemodálně (tlačítka reagují jen ve viditelném formuláři).
		/// </summary>
		private static T Open<T>(T form) where T : Form
		{
			form.Show();
			return form;
		}

		/// <summary>
		/// Tlačítko OK dialogu; dialog se musí zavřít s výsledkem OK.
		/// </summary>
		private static void PressOk(Form form)
		{
			Find<Button>(form, "butOk").PerformClick();
			Assert.Equal(DialogResult.OK, form.DialogResult);
		}

		[Fact]
		public void GasAndDustComponentEditedInDialogsShowInPanelGrid()
		{
			Project project = new Project();
			WindRose rose = project.WindRoseColl.AddDefault();
			using (uscEmissionComponentCollEdit panel = new uscEmissionComponentCollEdit())
			{
				panel.Project = project;
				C1FlexGrid grid = Find<C1FlexGrid>(panel, "lisItemColl");
				C1Command add = (C1Command)Field(panel, "ComponentAdd");
				// Přidat: typ nového řádku se volí v rozbalovacím seznamu (Plyn, pak Prach)
				add.PerformClick();
				grid.FinishEditing(false);
				add.PerformClick();
				grid.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
				grid.FinishEditing(false);
				EmissionComponentGas gas = (EmissionComponentGas)grid.Rows[1].UserData;
				EmissionComponentDust dust = (EmissionComponentDust)grid.Rows[2].UserData;

				using (frmEmissionComponentGasEdit frm = Open(new frmEmissionComponentGasEdit(gas, project.WindRoseColl)))
				{
					Find<C1TextBox>(frm, "texAbbrev").Value = "SO2";
					Find<ComboBox>(frm, "cboWindRose").SelectedItem = rose;
					Find<C1NumericEdit>(frm, "texWindRoseStep").Value = 5;
					Find<C1TextBox>(frm, "texConcentrations").Value = "350; 125";
					Find<ComboBox>(frm, "cboGasClass").SelectedIndex = 1;
					PressOk(frm);
				}
				using (frmEmissionComponentDustEdit frm = Open(new frmEmissionComponentDustEdit(dust, project.WindRoseColl)))
				{
					Find<C1TextBox>(frm, "texAbbrev").Value = "TZL";
					Find<ComboBox>(frm, "cboWindRose").SelectedItem = rose;
					Find<CheckBox>(frm, "cheIsPM10Fallout").Checked = true;
					PressOk(frm);
				}
				// Po OK panel obnoví řádky veličin
				panel.RefreshData();

				Assert.Equal(new[] { 125.0, 350.0 }, gas.ConcentrationColl.GetAsArrayDouble());
				Assert.Equal(EmissionComponentGas.GasClassEnum.SixDays, gas.GasClass);
				Assert.Same(rose, dust.WindRose);
				Assert.Equal(new object[] { "SO2", 5.0, gas.ToString() }, new[] { grid[1, 2], grid[1, 5], grid[1, 6] });
				Assert.Equal(new object[] { "TZL", "Jako PM10: Ano" }, new[] { grid[2, 2], grid[2, 6] });
			}
		}

		[Fact]
		public void DustGroupGetsTwoFractionsThroughDialog()
		{
			Project project = new Project();
			using (uscDustGroupCollEdit panel = new uscDustGroupCollEdit())
			{
				panel.Project = project;
				((C1Command)Field(panel, "DustGroupAdd")).PerformClick();
				DustGroup group = project.DustGroupColl[0];

				using (frmDustGroupEdit frm = Open(new frmDustGroupEdit(group)))
				{
					Find<C1TextBox>(frm, "texName").Value = "Popílek";
					C1FlexGrid fractions = Find<C1FlexGrid>(frm, "lisDustElementColl");
					Find<Button>(frm, "butAdd").PerformClick();
					Find<Button>(frm, "butAdd").PerformClick();
					fractions.FinishEditing(false);
					fractions[1, 0] = 5.0; fractions[1, 1] = 0.6;
					fractions[2, 0] = 20.0; fractions[2, 1] = 0.4;
					PressOk(frm);
				}
				panel.RefreshData();

				Assert.Equal("Popílek", group.Name);
				Assert.Equal(new[] { 5.0, 0.6, 20.0, 0.4 }, group.Cast<DustElement>().SelectMany(d => new[] { d.Diameter, d.Representation }));
				C1FlexGrid grid = Find<C1FlexGrid>(panel, "lisDustGroupColl");
				Assert.Equal(new object[] { "Popílek", group.ToString() }, new[] { grid[1, 0], grid[1, 1] });
			}
		}

		[Fact]
		public void DustEmissionNeedsDustGroupFromDialogBeforeSimulationRuns()
		{
			Project project = TestProject.Create();
			EmissionComponentDust dust = (EmissionComponentDust)project.EmissionComponentColl[1];
			dust.Enabled = true;
			PollutionSource point = TestProject.Items<PollutionSourcePoint>(project.PollutionSourceColl.GetEnumerator()).First();
			string dir = TestProject.NewFolder();
			project.SaveAs(Path.Combine(dir, "projekt.s97"), true);

			// Zaškrtnutí prachu u zdroje v panelu emisí zdroje vytvoří emisi bez parametrů prachu
			using (uscPollutionSourceEmissionComponentCollEdit panel = new uscPollutionSourceEmissionComponentCollEdit())
			{
				panel.Project = project;
				panel.PollutionSource = point;
				C1FlexGrid grid = Find<C1FlexGrid>(panel, "lisItemColl");
				int row = grid.Rows.Cast<Row>().Single(r => r.UserData == dust).Index;
				grid[row, 0] = true;
				panel.GetType().GetMethod("lisItemColl_AfterEdit", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(panel, new object[] { grid, new RowColEventArgs(row, 0) });
			}
			PollutionSourceWithComponentDust emission = (PollutionSourceWithComponentDust)project.PollutionSourceWithComponentColl.GetFor(point, dust);
			SimulationEngine_Base engine = (SimulationEngine_Base)SimulationEngineColl.EngineColl[0];
			Exception refused = Assert.IsType<Exception>(SimulationTests.Run(engine, project, out _));
			Assert.StartsWith("Pro kombinaci Zdroj a škodliviny nejsou zadány parametry prachu", refused.Message);

			using (frmPollutionSourceComponentDustEdit frm = Open(new frmPollutionSourceComponentDustEdit(project, emission)))
			{
				Find<C1NumericEdit>(frm, "texQuantity").Value = 3.5;
				Find<C1NumericEdit>(frm, "texDensity").Value = 2500;
				Find<RadioButton>(frm, "radDustGroupShared").Checked = true;
				Find<ComboBox>(frm, "cboDustGroup").SelectedItem = project.DustGroupColl[0];
				PressOk(frm);
			}
			Assert.Equal(new[] { 3.5, 2500 }, new[] { emission.Quantity, emission.Density });
			Assert.Same(project.DustGroupColl[0], emission.DustGroup);

			Assert.Null(SimulationTests.Run(engine, project, out _));
			SimulationResult result = SimulationResultColl.Load(dir).Cast<SimulationResult>().Single(r => r.EmissionComponent is EmissionComponentDust);
			result.Import(result.FileName);
			Assert.Contains(result.ResultColl.Cast<Result>(), r => SimulationTests.Concentration(r) > 0);
		}
	}
}
