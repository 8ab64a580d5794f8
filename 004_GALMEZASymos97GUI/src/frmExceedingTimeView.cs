/*
 * A result window that lists, for each concentration value in the result's exceeding-time
 * collection, the time per year that concentration is exceeded, in a read-only two-column grid.
 * The constructor that takes a project defines the columns. RefreshData clears the grid and
 * refills it from the base class's m_Result. A context menu lets the user copy the selected cells,
 * copy the whole grid or select all rows, and each of these goes through C1FlxGridExtender. Help
 * is wired to the form through a HelpProvider whose namespace is set when the form loads.
 */
using System;
using GALMEZA.Symos97.Base;
using GALMEZA.Library;
using C1.Win.C1FlexGrid;
using C2Extenders;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for frmExceedingTimeView.
	/// </summary>
	public class frmExceedingTimeView : GALMEZA.Symos97.GUI.frmResultView
	{
		private GALMEZA.Forms.RealPosition realPosition1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1Command DataCopy;
		private C1.Win.C1Command.C1CommandLink c1CommandLink2;
		private C1.Win.C1Command.C1Command AllDataCopy;
		private C1.Win.C1Command.C1CommandLink c1CommandLink3;
		private C1.Win.C1Command.C1Command SelectAllData;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public frmExceedingTimeView()
		{
			// Only the designer controls are built here; the grid and column setup in the other
			// constructor is skipped.
			InitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public frmExceedingTimeView(GALMEZA.Symos97.Base.Project project, GALMEZA.Symos97.Base.SimulationResult simulationResult, Result result): 
			base(project, simulationResult, result)
		{
			// This must run first, because it creates lisItemColl, which the following lines
			// configure.
			InitializeComponent();
			// Repainting is switched off while the grid is reshaped and switched back on once both
			// columns exist.
			lisItemColl.Redraw = false;
			// Removing all columns makes the two added below columns 0 and 1, so RefreshData's
			// AutoSizeCol(0) sizes the concentration column.
			lisItemColl.Cols.Count = 0;
			// A single row is kept to carry the column captions. RefreshData trims back to this
			// row before refilling.
			lisItemColl.Rows.Count = 1;
			lisItemColl.AllowSorting = AllowSortingEnum.None;
			lisItemColl.AllowDragging = AllowDraggingEnum.None;
			lisItemColl.KeyActionEnter = KeyActionEnum.MoveAcross;
			lisItemColl.SelectionMode = SelectionModeEnum.CellRange;
			lisItemColl.ShowButtons = ShowButtonsEnum.WhenFocused;
			lisItemColl.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			// With ExtendLastCol set, the time column stretches to fill the remaining width.
			lisItemColl.ExtendLastCol = true;
			lisItemColl.AllowEditing = false;

			// Styles
			lisItemColl.Styles.Focus.Border.Width = 2;
			lisItemColl.Styles.Focus.Border.Color = System.Drawing.Color.Red;
			lisItemColl.Styles.Focus.Border.Direction = BorderDirEnum.Horizontal;
			lisItemColl.Styles.Focus.BackColor = System.Drawing.SystemColors.Highlight;
			lisItemColl.Styles.Focus.ForeColor = System.Drawing.SystemColors.HighlightText;
			lisItemColl.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;

			// Header
			Column col = lisItemColl.Cols.Add();
			col.Name = "concentration";
			col.Caption = String.Format("Koncentrace [{0}]", "μg∙mˉ³");
			col.Width = 30;
			col.DataType = typeof(double);
			col.AllowEditing = false;
			
			col = lisItemColl.Cols.Add();
			col.Name = "timeYear";
			col.Caption = String.Format("Doba překročení [{0}]", "h∙rokˉ¹");
			col.DataType = typeof(double);
			col.AllowEditing = false;
			col.Format = "0.#0";


			lisItemColl.Redraw = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns realPosition1, which was created with it, so disposing the
				// container releases it too.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExceedingTimeView));
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.DataCopy = new C1.Win.C1Command.C1Command();
			this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
			this.AllDataCopy = new C1.Win.C1Command.C1Command();
			this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
			this.SelectAllData = new C1.Win.C1Command.C1Command();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.SuspendLayout();
			// 
			// lisItemColl
			// 
			this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisItemColl, this.c1ContextMenu1);
			this.lisItemColl.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.lisItemColl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lisItemColl.Location = new System.Drawing.Point(0, 0);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.Size = new System.Drawing.Size(192, 110);
			this.lisItemColl.TabIndex = 0;
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Commands.Add(this.DataCopy);
			this.c1CommandHolder1.Commands.Add(this.AllDataCopy);
			this.c1CommandHolder1.Commands.Add(this.SelectAllData);
			this.c1CommandHolder1.Owner = this;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
																							   this.c1CommandLink1,
																							   this.c1CommandLink2,
																							   this.c1CommandLink3});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Command = this.DataCopy;
			// 
			// DataCopy
			// 
			this.DataCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("DataCopy.Icon")));
			this.DataCopy.Name = "DataCopy";
			this.DataCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.DataCopy.Text = "&Kopírovat";
			this.DataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.DataCopy_Click);
			// 
			// c1CommandLink2
			// 
			this.c1CommandLink2.Command = this.AllDataCopy;
			this.c1CommandLink2.SortOrder = 1;
			// 
			// AllDataCopy
			// 
			this.AllDataCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("AllDataCopy.Icon")));
			this.AllDataCopy.Name = "AllDataCopy";
			this.AllDataCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.AllDataCopy.Text = "Kopírovat &vše";
			this.AllDataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.AllDataCopy_Click);
			// 
			// c1CommandLink3
			// 
			this.c1CommandLink3.Command = this.SelectAllData;
			this.c1CommandLink3.Delimiter = true;
			this.c1CommandLink3.SortOrder = 2;
			// 
			// SelectAllData
			// 
			this.SelectAllData.Name = "SelectAllData";
			this.SelectAllData.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.SelectAllData.Text = "Vybr&at vše";
			this.SelectAllData.Click += new C1.Win.C1Command.ClickEventHandler(this.SelectAllData_Click);
			// 
			// frmExceedingTimeView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(192, 110);
			this.Controls.Add(this.lisItemColl);
			this.helpProvider1.SetHelpKeyword(this, "zobrazitdobypekroen.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "frmExceedingTimeView";
			this.realPosition1.SetRestoreLocation(this, true);
			this.helpProvider1.SetShowHelp(this, true);
			this.Text = "Doba překročení koncentrace";
			this.Load += new System.EventHandler(this.frmExceedingTimeView_Load);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.ResumeLayout(false);

		}
		

		/// <summary>
		/// Puts the displayed text of the current selection on the clipboard. It runs from the
		/// context menu or Ctrl+C.
		/// </summary>
		private void DataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Copy
				System.Windows.Forms.Clipboard.SetDataObject(
					C1FlxGridExtender.CopyDataDisplay(lisItemColl));

			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, 
					this.Text, 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			// The cursor is reset after the catch, so it returns to normal both after a successful
			// copy and after an error message.
			this.Cursor = System.Windows.Forms.Cursors.Default;
		
	
		}

		/// <summary>
		/// Copies the whole grid's displayed data rather than only the selection.
		/// </summary>
		private void AllDataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Copy
				System.Windows.Forms.Clipboard.SetDataObject(
					C1FlxGridExtender.CopyAllDataDisplay(lisItemColl, true));
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, 
					this.Text, 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}

			this.Cursor = System.Windows.Forms.Cursors.Default;
		
	
		}

		/// <summary>
		/// Selects every data row, for example so that a following DataCopy takes everything.
		/// </summary>
		private void SelectAllData_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Select
				C1FlxGridExtender.SelectAllRows(lisItemColl);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, 
					this.Text, 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		
	
		}
        /// <summary>
        /// Rebuilds the grid from m_Result.ExceedingTimeColl. The wait cursor and suspended redraw
        /// cover the whole refill.
        /// </summary>
        public override void RefreshData()
        {
			
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			lisItemColl.Redraw = false;
			
			// Remove rows
			lisItemColl.Rows.Count = 1;

			// Add data - statistical data
			if (m_Result.ExceedingTimeColl != null)
			{
				// Each ExceedingTime becomes one row. The concentration is passed as is, and the
				// time is passed as text formatted with its own pattern. A null collection leaves
				// only the header row.
				foreach (GALMEZA.Symos97.Base.ExceedingTime exceedingTime in m_Result.ExceedingTimeColl)
				{
					lisItemColl.AddItem(
						exceedingTime.Concentration, 
						exceedingTime.Time.ToString("0.#######0")
						);
				}
			}
			
			// Compatible width of columns
			lisItemColl.AutoSizeCol(0);

			// The concentration column has already been auto-sized to the new contents before
			// repainting resumes.
			this.Cursor = System.Windows.Forms.Cursors.Default;
			lisItemColl.Redraw = true;

        }

		private void frmExceedingTimeView_Load(object sender, System.EventArgs e)
		{
			// The help file namespace is resolved when the form loads rather than in
			// InitializeComponent.
			helpProvider1.HelpNamespace = MyAssembly.GetHelpNameSpace();

		}
    }


}
