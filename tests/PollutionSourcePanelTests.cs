using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
	/// <summary>
	/// Panel "Zdroje": přidání bodového zdroje a filtr podle skupiny
	/// </summary>
	public class PollutionSourcePanelTests
	{
		[Fact]
		public void AddedPointSourceIsListedAndGroupFilterShowsOnlyItsGroup()
		{
			Project project = new Project();
			PollutionSourceGroup group = project.PollutionSourceGroupColl.Add("1", "Kotelny");
			project.PollutionSourceColl.AddPollutionSourceLine();		// zdroj bez skupiny
			using (uscPollutionSourceCollEdit panel = new uscPollutionSourceCollEdit())
			{
				panel.Project = project;
				C1FlexGrid grid = Find<C1FlexGrid>(panel, "lisPollutionSourceColl");
				ComboBox cboGroup = Find<ComboBox>(panel, "cboFilterGroup");
				Assert.Equal(2, grid.Rows.Count);

				// Filtr skupiny: liniový zdroj bez skupiny zmizí, nový zdroj dostane skupinu filtru
				cboGroup.SelectedItem = group;
				Assert.Equal(1, grid.Rows.Count);
				PollutionSource point = panel.AddPollutionSource(typeof(PollutionSourcePoint));

				Assert.IsType<PollutionSourcePoint>(point);
				Assert.Same(point, project.PollutionSourceColl[point.Id]);
				Assert.Same(group, point.PollutionSourceGroup);
				Assert.True(project.IsChanged);
				Assert.Equal(2, grid.Rows.Count);
				Assert.Same(point, grid.Rows[1].UserData);

				cboGroup.SelectedIndex = 0;								// (vše)
				Assert.Equal(3, grid.Rows.Count);
			}
		}

		/// <summary>
		/// Hromadná změna bez Delta h ponechá plošnému zdroji zadané Delta h
		/// </summary>
		[Fact]
		public void InitializerWithoutDeltaHKeepsSquareSourceDeltaH()
		{
			PollutionSourceSquare square = new Project().PollutionSourceColl.AddPollutionSourceSquare();
			square.DeltaH = 12;
			square.IsDeltaHSet = true;
			new PollutionSourceInitializer { Enabled = true, HPL = 5, HPL_Change = true }.Init(square);
			Assert.Equal(5, square.H);
			Assert.True(square.IsDeltaHSet);
			Assert.Equal(12, square.DeltaH);
		}
	}
}
