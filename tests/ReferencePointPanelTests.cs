using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
	public class ReferencePointPanelTests
	{
		private static void Call(object o, string name, params object[] args)
		{
			// The panel's handlers and file methods are private, so they are reached by
			// reflection.
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}

		/// <summary>
		/// Panel s projektem a sítí 3 × 2 bodů vygenerovanou příkazem "Generovat síť"
		/// </summary>
		private static uscReferencePointCollEdit PanelWithGeneratedGrid(Project project)
		{
			uscReferencePointCollEdit panel = new uscReferencePointCollEdit();
			panel.Project = project;
			((C1NumericEdit)Field(panel, "texBaseX")).Value = 1000f;
			((C1NumericEdit)Field(panel, "texBaseY")).Value = 2000f;
			((C1NumericEdit)Field(panel, "texCountX")).Value = 3;
			((C1NumericEdit)Field(panel, "texCountY")).Value = 2;
			((C1NumericEdit)Field(panel, "texStepX")).Value = 50f;
			((C1NumericEdit)Field(panel, "texStepY")).Value = 25f;
			((C1NumericEdit)Field(panel, "texAltitude")).Value = 300f;
			((C1NumericEdit)Field(panel, "texHeightAboveGround")).Value = 1.5f;
			((C1Command)Field(panel, "ReferencePointGenerate")).PerformClick();
			return panel;
		}

		[Fact]
		public void GeneratedPointsAreInProjectAndGrid()
		{
			Project project = new Project();
			uscReferencePointCollEdit panel = PanelWithGeneratedGrid(project);

			// 3 × 2 = 6 points, numbered from 1.
			Assert.Equal(6, project.ReferencePointColl.Count);
			ReferencePoint last = project.ReferencePointColl[5];
			Assert.Equal(6, last.Number);
			// Points run along X first. The sixth point is X = 1000 + 2 · 50 = 1100 and Y = 2000 +
			// 1 · 25 = 2025.
			Assert.Equal(new PointF(1100, 2025), last.Location);
			Assert.Equal(300f, last.Altitude);
			Assert.Equal(1.5f, last.HeightAboveGround);

			C1FlexGrid grid = (C1FlexGrid)Field(panel, "lisReferencePointColl");
			// Rows.Fixed header rows plus one row per point; each row's UserData is its point.
			Assert.Equal(grid.Rows.Fixed + 6, grid.Rows.Count);
			Assert.Same(last, grid.Rows[grid.Rows.Fixed + 5].UserData);
			Assert.Equal(1100f, grid.Rows[grid.Rows.Fixed + 5]["x"]);
		}

		[Fact]
		public void GridEditChangesPoint()
		{
			Project project = new Project();
			uscReferencePointCollEdit panel = PanelWithGeneratedGrid(project);
			C1FlexGrid grid = (C1FlexGrid)Field(panel, "lisReferencePointColl");
			// The second point has X = 1000 + 50 = 1050, which the Y edit must leave as it is.
			int row = grid.Rows.Fixed + 1;

			grid[row, grid.Cols["y"].Index] = 2222.5f;
			// Writing a cell does not update the point; AfterEdit does, once for each edited
			// column.
			Call(panel, "lisReferencePointColl_AfterEdit", grid, new RowColEventArgs(row, grid.Cols["y"].Index));
			grid[row, grid.Cols["enabled"].Index] = false;
			Call(panel, "lisReferencePointColl_AfterEdit", grid, new RowColEventArgs(row, grid.Cols["enabled"].Index));

			ReferencePoint item = project.ReferencePointColl[1];
			Assert.Equal(new PointF(1050, 2222.5f), item.Location);
			Assert.False(item.Enabled);
		}

		[Fact]
		public void SavedRpcImportsIntoEmptyProject()
		{
			Project project = new Project();
			uscReferencePointCollEdit panel = PanelWithGeneratedGrid(project);
			string file = Path.Combine(TestProject.NewFolder(), "body.rpc");
			Call(panel, "SaveToFile", file);

			Project other = new Project();
			uscReferencePointCollEdit otherPanel = new uscReferencePointCollEdit();
			otherPanel.Project = other;
			Call(otherPanel, "ImportFromFile", file);

			Assert.Equal(project.ReferencePointColl.Count, other.ReferencePointColl.Count);
			for (int i = 0; i < project.ReferencePointColl.Count; i++)
				Assert.Equal(project.ReferencePointColl[i].ToString(), other.ReferencePointColl[i].ToString());
			C1FlexGrid grid = (C1FlexGrid)Field(otherPanel, "lisReferencePointColl");
			Assert.Equal(grid.Rows.Fixed + 6, grid.Rows.Count);
		}
	}
}
