using System.Reflection;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
	public class WindRosePanelTests
	{
		[Fact]
		public void AddRoseAndEditFrequencyThroughPanel()
		{
			Project project = new Project();
			uscWindRoseCollEdit panel = new uscWindRoseCollEdit();
			panel.Project = project;

			// Příkaz "Přidat" (standardní růžice) tak, jak jej vyvolá tlačítko lišty
			((C1.Win.C1Command.C1Command)Field(panel, "WindRoseAdd")).PerformClick();
			Assert.Equal(1, project.WindRoseColl.Count);
			WindRose rose = project.WindRoseColl[0];
			// Stav jako po uložení projektu: nic není změněno
			rose.WindRoseDataColl.SetChange(false);
			rose.SetChange(false);
			project.WindRoseColl.SetChange(false);
			project.SetChange(false);
			Assert.False(project.IsChanged);

			// Četnost směru 0 pro první třídu stability a první rychlost (sloupec 1) jako editace buňky
			C1FlexGrid lisData = (C1FlexGrid)Field(panel, "lisData");
			int row = lisData.Rows.Fixed;
			lisData[row, 1] = 12.5;
			panel.GetType().GetMethod("lisData_AfterEdit", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(panel, new object[] { lisData, new RowColEventArgs(row, 1) });

			Assert.Equal(12.5, rose.WindRoseDataColl[rose.StabilityClassColl[0], rose.WindSpeedColl[0], 0].Value);
			Assert.Equal(12.5, rose.WindRoseDataColl.Sum());
			Assert.True(project.IsChanged);
		}
	}
}
