/*
 * Shows, as a read-only two-column grid, how much each pollution source group contributes in
 * percent to a result, taking the rows from m_Result.QuotientOfSourceGroup.GetAsPercentage(). The
 * constructor that takes a result passes the project, simulation result and result to the base
 * view, then builds the two grid columns. RefreshData overrides the base view's method and refills
 * the rows each time it is called. A context menu on the grid offers three commands: copy the
 * selection, copy everything and select all rows. Each is done by a grid helper and wrapped in a
 * wait cursor and an error box.
 */
using System;
using System.Windows.Forms;

using GALMEZA;
using GALMEZA.Forms;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97; 

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for frmQuotientOfSourceGroupView.
	/// </summary>
	public class frmQuotientOfSourceGroupView : frmResultView
	{
		private GALMEZA.Forms.RealPosition realPosition1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1Command DataCopy;
		private C1.Win.C1Command.C1Command AllDataCopy;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink2;
		private C1.Win.C1Command.C1Command SelectAllData;
		private C1.Win.C1Command.C1CommandLink c1CommandLink3;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Runs only the designer setup, so the grid gets none of its two columns and no result is
        /// attached; the other constructor supplies both.
        /// </summary>
        public frmQuotientOfSourceGroupView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public frmQuotientOfSourceGroupView(Project project, SimulationResult simulationResult, Result result)
            : base(project, simulationResult, result)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            #region nastavení lisItemColl

            // Redraw is switched off while the grid is reconfigured, so it repaints once when
            // redraw is turned back on instead of after every setting.
            lisItemColl.Redraw = false;

            //nastavení REAL lisItemColl
            lisItemColl.Cols.Count = 0;
            // Removing all columns and keeping a single row leaves only the header row, which the
            // captions of the two columns added below fill.
            lisItemColl.Rows.Count = 1;

            lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            lisItemColl.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.Always;
            lisItemColl.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            // The quotient column gets no width of its own; ExtendLastCol stretches it over
            // whatever space the group column leaves.
            lisItemColl.ExtendLastCol = true;

            lisItemColl.AllowEditing = false;

            lisItemColl.Styles.Focus.Border.Width = 2;
            lisItemColl.Styles.Focus.Border.Color = System.Drawing.Color.Red;
            lisItemColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
            lisItemColl.Styles.Focus.BackColor = System.Drawing.SystemColors.Highlight;
            lisItemColl.Styles.Focus.ForeColor = System.Drawing.SystemColors.HighlightText;

            lisItemColl.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;

            C1.Win.C1FlexGrid.Column tmpCol;

            // Column order matters: RefreshData adds each row as an array of group description
            // then quotient, matched to these columns by index.
            tmpCol = lisItemColl.Cols.Add();
            tmpCol.Name = "pollutionSourceGroup";
            tmpCol.Caption = "Skupina";
            tmpCol.Width = 70;
            tmpCol.DataType = typeof(string);
            tmpCol.AllowEditing = false;

            tmpCol = lisItemColl.Cols.Add();
            tmpCol.Name = "quotient";
            tmpCol.Caption = "Podíl [%]";
            tmpCol.DataType = typeof(double);
            tmpCol.AllowEditing = false;

            lisItemColl.Redraw = true;

            #endregion
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuotientOfSourceGroupView));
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
            this.lisItemColl.Size = new System.Drawing.Size(368, 222);
            this.lisItemColl.TabIndex = 1;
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
            // HelpProvider
            // 
            
            this.helpProvider1.SetHelpKeyword(this, "zobrazitpodlyskupinzdroj.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            // 
            // frmQuotientOfSourceGroupView
            // 
            this.helpProvider1.SetShowHelp(this, true);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(368, 222);
            this.Controls.Add(this.lisItemColl);
            this.Name = "frmQuotientOfSourceGroupView";
            this.realPosition1.SetRestoreLocation(this, true);
            this.Text = "Podíly skupin zdrojů";
            this.Load += new System.EventHandler(this.frmQuotientOfSourceGroupView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Copies what the grid displays for the current selection to the clipboard. The cursor is
        /// reset after the try/catch, so it returns to normal whether the copy worked or an error
        /// box was shown.
        /// </summary>
        private void DataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Clipboard.SetDataObject(C2Extenders.C1FlxGridExtender.CopyDataDisplay(lisItemColl));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same pattern as DataCopy_Click, but asks the grid helper for every row instead of the
        /// selection, passing true as its second argument.
        /// </summary>
        private void AllDataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Clipboard.SetDataObject(C2Extenders.C1FlxGridExtender.CopyAllDataDisplay(lisItemColl, true));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Selects every row through the grid helper, so a following copy of the selection takes
        /// the whole list.
        /// </summary>
        private void SelectAllData_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                C2Extenders.C1FlxGridExtender.SelectAllRows(lisItemColl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the rows from the current result. Rows past the header are dropped first, so
        /// repeated calls never duplicate entries, and a null QuotientOfSourceGroup leaves only the
        /// header.
        /// </summary>
        public override void RefreshData()
        {
            this.Cursor = Cursors.WaitCursor;

            lisItemColl.Redraw = false;

            lisItemColl.Rows.Count = 1;  // vrátím do počátečního stavu

            if (m_Result.QuotientOfSourceGroup != null)
            {
                foreach (QuotientOfSourceGroupItem qosgItem in m_Result.QuotientOfSourceGroup.GetAsPercentage())
                {
                    // The quotient is turned into text with this custom format before it reaches
                    // the grid. The number of decimals shown therefore comes from the format
                    // string, not from the double-typed column.
                    lisItemColl.AddItem(new object[] { qosgItem.PollutionSourceGroup.Description, qosgItem.Quotient.ToString("0.#######0")});
                }
            }

            // Only the group column is fitted to its longest description; the quotient column is
            // sized by ExtendLastCol.
            lisItemColl.AutoSizeCol(0);

            this.Cursor = Cursors.Default;

            // Turning redraw back on repaints the grid once with all the new rows.
            lisItemColl.Redraw = true;
        }

        private void frmQuotientOfSourceGroupView_Load(object sender, System.EventArgs e)
        {
            // The help file location is looked up at load time. The keyword and topic navigator
            // set in InitializeComponent pick the page inside that file.
            helpProvider1.HelpNamespace = GALMEZA.Library.MyAssembly.GetHelpNameSpace();
        }
	}
}
