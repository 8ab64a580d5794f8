/*
 * Shows one calculation result. RefreshData writes the run parameters into a read-only text box
 * and fills the grid with one row per reference point, each row carrying its Result in UserData.
 * The selected row drives the rest: ShowButtons enables the detail buttons for it, and a row
 * change pushes it to every open detail window. Detail buttons, double-click and Enter all reach
 * ShowDetail, which opens a non-modal view and tracks it in m_DetailViewColl until it closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C2Extenders;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Zobrazení výsledku výpočtu: parametry výpočtu a tabulka referenčních bodů s koncentracemi.
	/// Detaily vybraného bodu se otevírají v nemodálních oknech, která sledují vybraný řádek.
	/// </summary>
	public class frmSimulationResultView : Form
	{
		/// <summary>Projekt (zdroje pro profil terénu)</summary>
		private Project m_Project;
		/// <summary>Zobrazený výsledek, načtený (Import) volajícím</summary>
		private SimulationResult m_SimulationResult;
		/// <summary>Otevřená okna detailů, přepínají se s vybraným řádkem</summary>
		private List<frmResultView> m_DetailViewColl = new List<frmResultView>();

		private GALMEZA.Forms.RealPosition realPosition1;
		private System.Windows.Forms.TextBox texParameters;
		private System.Windows.Forms.Label labItemColl;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.ContextMenuStrip mnuFlexGridCopy;
		private System.Windows.Forms.ToolStripMenuItem Copy;
		private System.Windows.Forms.ToolStripMenuItem CopyAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem SelectAll;
		private System.Windows.Forms.Button butConcentration;
		private System.Windows.Forms.Button butExceedingTime;
		private System.Windows.Forms.Button butQuotientOfSourceGroup;
		private System.Windows.Forms.Button butTDZ;
		private System.Windows.Forms.Button butClose;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Celkový konstruktor používaný programově.
		/// </summary>
		/// <param name="project">projekt, ze kterého výsledek pochází</param>
		/// <param name="simulationResult">výsledek výpočtu s načtenými výsledky (Import)</param>
		public frmSimulationResultView(Project project, SimulationResult simulationResult)
		{
			// Both fields must be assigned before RefreshData, which reads them, and the controls
			// it fills exist only after InitializeComponent.
			InitializeComponent();
			m_Project = project;
			m_SimulationResult = simulationResult;
			RefreshData();
		}

		/// <summary>
		/// Naplní parametry výpočtu a tabulku výsledků v referenčních bodech.
		/// </summary>
		private void RefreshData()
		{
			SimulationResult sr = m_SimulationResult;
			SimulationParameters sp = sr.SimulationParameters;
			this.Text = String.Format("Výsledek výpočtu: {0} – {1}", sr.SimulationEngineName, sr.EmissionComponent.Abbrev);

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Výpočet: {0}\r\n", sr.SimulationEngineName);
			sb.AppendFormat("Veličina: {0} ({1})\r\n", sr.EmissionComponent.Abbrev, sr.EmissionComponent.Name);
			sb.AppendFormat("Zahájení výpočtu: {0}\r\nUkončení výpočtu: {1}\r\n", sr.StartTime, sr.EndTime);
			sb.AppendFormat("Verze programu: {0}\r\n", sr.ProgramVersion);
			sb.AppendFormat("Způsob stanovení výšky bodu: {0}\r\n", sp.AltitudeAssesmentMode == AltitudeAssesmentModeEnum.BySquare ? "ze čtverců" : "interpolací");
			sb.AppendFormat("Vzdálenost vnitřních bodů výškopisu: {0} m\r\n", sp.SegmentStep);
			sb.AppendFormat("Krátkodobé koncentrace: {0}\r\n", sp.ConcentrationCalculateMode == ConcentrationCalculateModeEnum.EightHours ? "osmihodinové" : "hodinové");
			sb.AppendFormat("Výpočet pro volnou atmosféru: {0}\r\n", sp.CalculationInFreeAtmosphere ? "ano" : "ne");
			sb.AppendFormat("Výpočet podílu skupin zdrojů: {0}\r\n", sp.CalculationQuotientOfPollutionSourceGroup ? "ano" : "ne");
			sb.AppendFormat("Natočení větrné růžice: {0} st.", sp.WindRoseAngularRotation);
			texParameters.Text = sb.ToString();

			// Painting is suspended while columns and rows are rebuilt, and is switched back on
			// only after sorting and sizing.
			lisItemColl.Redraw = false;
			// One row is kept for the header and all columns are dropped, so every refresh starts
			// from an empty grid whose columns then come from the DataTable.
			lisItemColl.Rows.Count = 1;
			lisItemColl.Cols.Count = 0;
			// With no results no table is built, and the grid is left with only its header row.
			DataTable dataTable = sr.ResultColl.Count == 0 ? null : sr.ResultColl.GetAsDataTable();
			if (dataTable != null)
			{
				foreach (DataColumn dataColumn in dataTable.Columns)
				{
					Column col = lisItemColl.Cols.Add();
					col.Name = dataColumn.ColumnName;
					col.Caption = dataColumn.Caption;
					col.DataType = dataColumn.DataType;
					col.AllowEditing = false;
					if (dataColumn.DataType == typeof(double))
						col.Format = "0.#######0";
				}
				// Řádky tabulky jdou ve stejném pořadí jako výsledky v ResultColl (obojí z téže
				// hashovací tabulky), proto se řádku přiřadí výsledek podle pořadí.
				int i = 0;
				foreach (Result result in sr.ResultColl)
				{
					// The Result is stored in the row itself, so the pairing survives the sort
					// below and GetCurrentItem can find it from whichever row is selected.
					Row row = lisItemColl.AddItem(dataTable.Rows[i++].ItemArray);
					row.UserData = result;
				}
				// Rows are sorted ascending by the first column only after every row has its
				// UserData.
				lisItemColl.Sort(SortFlags.Ascending, 0);
				for (int c = 0; c < lisItemColl.Cols.Count; c++)
					lisItemColl.AutoSizeCol(c);
				lisItemColl.SetRowSafe(1);
			}
			lisItemColl.Redraw = true;
			ShowButtons();
		}

		/// <summary>
		/// Výsledek ve vybraném řádku, nebo null.
		/// </summary>
		private Result GetCurrentItem()
		{
			// The as cast gives null when the selected row carries no Result, so callers need only
			// a null check.
			return C1FlxGridExtender.GetCurrentUserDataSafe(lisItemColl) as Result;
		}

		private void ShowButtons()
		{
			Result result = GetCurrentItem();
			butConcentration.Enabled = result != null;
			// Exceeding times and source-group shares are optional parts of a result, and their
			// buttons stay off when those collections are null.
			butExceedingTime.Enabled = result != null && result.ExceedingTimeColl != null;
			butQuotientOfSourceGroup.Enabled = result != null && result.QuotientOfSourceGroup != null;
			// The terrain profile view also needs the project, so its button stays off when the
			// form was created without one.
			butTDZ.Enabled = result != null && m_Project != null;
		}

		/// <summary>
		/// Otevře okno detailu vybraného bodu podle tlačítka. Koncentrace ukazuje
		/// frmResultXConcentrationView, který sám zobrazí uscResultWithCM (roční a denní
		/// koncentrace) nebo uscResultWithMaxConcentration (maximální koncentrace) podle druhu výsledku.
		/// </summary>
		private void ShowDetail(object sender)
		{
			Result result = GetCurrentItem();
			if (result == null)
				return;
			frmResultView view;
			// The view is chosen by which button raised the click; any other sender, including
			// butConcentration passed in by double-click and Enter, gets the concentration view.
			if (sender == butExceedingTime)
				view = new frmExceedingTimeView(m_Project, m_SimulationResult, result);
			else if (sender == butQuotientOfSourceGroup)
				view = new frmQuotientOfSourceGroupView(m_Project, m_SimulationResult, result);
			else if (sender == butTDZ)
				view = new frmTDZView(m_Project, m_SimulationResult, result);
			else
				view = new frmResultXConcentrationView(m_Project, m_SimulationResult, result);
			// The closed view removes itself from the list, so later row changes are no longer
			// sent to it.
			view.FormClosed += delegate { m_DetailViewColl.Remove(view); };
			m_DetailViewColl.Add(view);
			view.Show(this);
		}

		#region Event Handlers

		private void butDetail_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				ShowDetail(sender);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The cursor is restored after the try/catch, so it resets both when the view opened
			// and when an error was shown.
			this.Cursor = Cursors.Default;
		}

		private void lisItemColl_DoubleClick(object sender, EventArgs e)
		{
			butDetail_Click(butConcentration, e);
		}

		private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				butDetail_Click(butConcentration, e);
				// Marking the key as handled keeps the grid from acting on Enter itself.
				e.Handled = true;
			}
		}

		private void lisItemColl_RowColChange(object sender, EventArgs e)
		{
			ShowButtons();
			// With no selected result, open views keep showing their previous point.
			Result result = GetCurrentItem();
			if (result == null)
				return;
			// Otevřená okna detailů přejdou na nově vybraný bod.
			foreach (frmResultView view in m_DetailViewColl.ToArray())
			{
				// The loop runs over a copy of the list, so a view that closes and removes itself
				// meanwhile does not break the enumeration.
				view.SetResult(result);
			}
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			SetClipboard(C1FlxGridExtender.CopyDataDisplay(lisItemColl));
		}

		private void CopyAll_Click(object sender, EventArgs e)
		{
			SetClipboard(C1FlxGridExtender.CopyAllDataDisplay(lisItemColl, true));
		}

		private void SelectAll_Click(object sender, EventArgs e)
		{
			C1FlxGridExtender.SelectAllRows(lisItemColl);
		}

		private void SetClipboard(string text)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Clipboard access can fail while another process holds the clipboard, and that
				// error is reported instead of propagating.
				Clipboard.SetDataObject(text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor = Cursors.Default;
		}

		private void butClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container owns the position helper and the context menu created in
			// InitializeComponent.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.texParameters = new System.Windows.Forms.TextBox();
			this.labItemColl = new System.Windows.Forms.Label();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.butConcentration = new System.Windows.Forms.Button();
			this.butExceedingTime = new System.Windows.Forms.Button();
			this.butQuotientOfSourceGroup = new System.Windows.Forms.Button();
			this.butTDZ = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			this.mnuFlexGridCopy.SuspendLayout();
			this.SuspendLayout();
			// 
			// texParameters
			// 
			this.texParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.texParameters.Location = new System.Drawing.Point(8, 8);
			this.texParameters.Multiline = true;
			this.texParameters.Name = "texParameters";
			this.texParameters.ReadOnly = true;
			this.texParameters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.texParameters.Size = new System.Drawing.Size(624, 112);
			this.texParameters.TabIndex = 0;
			this.texParameters.TabStop = false;
			// 
			// labItemColl
			// 
			this.labItemColl.AutoSize = true;
			this.labItemColl.Location = new System.Drawing.Point(8, 128);
			this.labItemColl.Name = "labItemColl";
			this.labItemColl.TabIndex = 1;
			this.labItemColl.Text = "&Výsledky v referenčních bodech:";
			// 
			// lisItemColl
			// 
			this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lisItemColl.AllowEditing = false;
			this.lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.SingleColumn;
			this.lisItemColl.ColumnInfo = "1,0,0,0,0,85,Columns:";
			this.lisItemColl.ContextMenuStrip = this.mnuFlexGridCopy;
			this.lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.lisItemColl.Location = new System.Drawing.Point(8, 144);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.Count = 1;
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
			this.lisItemColl.Size = new System.Drawing.Size(624, 248);
			this.lisItemColl.TabIndex = 2;
			this.lisItemColl.DoubleClick += new System.EventHandler(this.lisItemColl_DoubleClick);
			this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
			this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
			// 
			// mnuFlexGridCopy
			// 
			this.mnuFlexGridCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Copy,
			this.CopyAll,
			this.toolStripSeparator1,
			this.SelectAll});
			this.mnuFlexGridCopy.Name = "mnuFlexGridCopy";
			// 
			// Copy
			// 
			this.Copy.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Copy;
			this.Copy.Name = "Copy";
			this.Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.Copy.Text = "&Kopírovat";
			this.Copy.Click += new System.EventHandler(this.Copy_Click);
			// 
			// CopyAll
			// 
			this.CopyAll.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.CopyAll;
			this.CopyAll.Name = "CopyAll";
			this.CopyAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.CopyAll.Text = "Kopírovat &vše";
			this.CopyAll.Click += new System.EventHandler(this.CopyAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// SelectAll
			// 
			this.SelectAll.Name = "SelectAll";
			this.SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.SelectAll.Text = "Vybr&at vše";
			this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
			// 
			// butConcentration
			// 
			this.butConcentration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butConcentration.Location = new System.Drawing.Point(8, 400);
			this.butConcentration.Name = "butConcentration";
			this.butConcentration.Size = new System.Drawing.Size(104, 24);
			this.butConcentration.TabIndex = 3;
			this.butConcentration.Text = "&Koncentrace…";
			this.butConcentration.Click += new System.EventHandler(this.butDetail_Click);
			// 
			// butExceedingTime
			// 
			this.butExceedingTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butExceedingTime.Location = new System.Drawing.Point(120, 400);
			this.butExceedingTime.Name = "butExceedingTime";
			this.butExceedingTime.Size = new System.Drawing.Size(120, 24);
			this.butExceedingTime.TabIndex = 4;
			this.butExceedingTime.Text = "&Doby překročení…";
			this.butExceedingTime.Click += new System.EventHandler(this.butDetail_Click);
			// 
			// butQuotientOfSourceGroup
			// 
			this.butQuotientOfSourceGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butQuotientOfSourceGroup.Location = new System.Drawing.Point(248, 400);
			this.butQuotientOfSourceGroup.Name = "butQuotientOfSourceGroup";
			this.butQuotientOfSourceGroup.Size = new System.Drawing.Size(144, 24);
			this.butQuotientOfSourceGroup.TabIndex = 5;
			this.butQuotientOfSourceGroup.Text = "&Podíly skupin zdrojů…";
			this.butQuotientOfSourceGroup.Click += new System.EventHandler(this.butDetail_Click);
			// 
			// butTDZ
			// 
			this.butTDZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butTDZ.Location = new System.Drawing.Point(400, 400);
			this.butTDZ.Name = "butTDZ";
			this.butTDZ.Size = new System.Drawing.Size(136, 24);
			this.butTDZ.TabIndex = 6;
			this.butTDZ.Text = "&Profil terénu (TDZ)…";
			this.butTDZ.Click += new System.EventHandler(this.butDetail_Click);
			// 
			// butClose
			// 
			this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butClose.Location = new System.Drawing.Point(560, 400);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(72, 24);
			this.butClose.TabIndex = 7;
			this.butClose.Text = "Zavřít";
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// frmSimulationResultView
			// 
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(640, 432);
			this.Controls.Add(this.texParameters);
			this.Controls.Add(this.labItemColl);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.butConcentration);
			this.Controls.Add(this.butExceedingTime);
			this.Controls.Add(this.butQuotientOfSourceGroup);
			this.Controls.Add(this.butTDZ);
			this.Controls.Add(this.butClose);
			this.MinimizeBox = false;
			this.Name = "frmSimulationResultView";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Výsledek výpočtu";
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			this.mnuFlexGridCopy.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
