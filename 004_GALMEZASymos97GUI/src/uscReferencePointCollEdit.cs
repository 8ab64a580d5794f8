/*
 * A grid editor for the project's reference points, one row per point with the point object in the
 * row's UserData, allowing selection of several rows at once. Points come from the Add command,
 * the generator parameter group, file import, or a non-modal map window whose callbacks are
 * handled here, and the grid selection is sent back to that window by ShowOnMap. m_IsRefreshing is
 * set while the grid is rebuilt, so selection changes and map updates made during the rebuild are
 * ignored. Altitudes are read from the project's hypsography through GetAltitudes, where
 * Single.MinValue marks an altitude that is not known. Setting Project closes the map window,
 * switches the collection and rebuilds the grid.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Seznam referenčních bodů projektu: editace v gridu, přidání, odstranění, generování pravidelné
	/// sítě, zadávání na situační mapě (frmReferencePointMap), import .rpc / v.2003, uložení .rpc / txt.
	/// </summary>
	public class uscReferencePointCollEdit : UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Project whose points are edited; null disables the control.
		/// </summary>
		private Project m_Project;
		/// <summary>
		/// The project's point collection, null whenever m_Project is null; command states depend
		/// on this field.
		/// </summary>
		private ReferencePointColl m_ReferencePointColl;
		/// <summary>
		/// Otevřené okno mapy (nemodální), jinak null
		/// </summary>
		private frmReferencePointMap m_MapForm;
		/// <summary>
		/// Grid se právě plní: změny výběru se nepromítají do mapy
		/// </summary>
		private bool m_IsRefreshing;

		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisReferencePointColl;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1Command ReferencePointAdd;
		private C1.Win.C1Command.C1Command ReferencePointRemove;
		private C1.Win.C1Command.C1Command ReferencePointMap;
		private C1.Win.C1Command.C1Command ReferencePointGenerate;
		private C1.Win.C1Command.C1Command ReferencePointImport;
		private C1.Win.C1Command.C1Command ReferencePointSave;
		private C1.Win.C1Command.C1Command DataCopy;
		private C1.Win.C1Command.C1Command AllDataCopy;
		private System.Windows.Forms.GroupBox groGenerator;
		private C1.Win.C1Input.C1NumericEdit texBaseX;
		private C1.Win.C1Input.C1NumericEdit texBaseY;
		private C1.Win.C1Input.C1NumericEdit texCountX;
		private C1.Win.C1Input.C1NumericEdit texCountY;
		private C1.Win.C1Input.C1NumericEdit texStepX;
		private C1.Win.C1Input.C1NumericEdit texStepY;
		private C1.Win.C1Input.C1NumericEdit texAltitude;
		private C1.Win.C1Input.C1NumericEdit texHeightAboveGround;
		private System.ComponentModel.IContainer components = null;

		#endregion Private

		/// <summary>
		/// Konstruktor
		/// </summary>
		public uscReferencePointCollEdit()
		{
			InitializeComponent();

			// Leaves only the header row, which GetCurrentItem and GetSelectedItems skip through
			// Rows.Fixed.
			lisReferencePointColl.Cols.Count = 0;
			lisReferencePointColl.Rows.Count = 1;
			// The column names are the keys used by ShowItemInList and the switch in
			// lisReferencePointColl_AfterEdit, and the data types decide how the grid edits each
			// cell (numbers, or a check box for bool).
			AddColumn("number", "Číslo", typeof(int));
			AddColumn("x", "X [m]", typeof(float));
			AddColumn("y", "Y [m]", typeof(float));
			AddColumn("altitude", "Nadm. výška [m]", typeof(float));
			AddColumn("heightAboveGround", "Výška nad terénem [m]", typeof(float));
			AddColumn("enabled", "Aktivní", typeof(bool));

			// With no project this disables the control and leaves the grid empty.
			RefreshData();
		}

		#region Component Designer generated code
		/// <summary>
		/// Uvolnění prostředků
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.lisReferencePointColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.ReferencePointAdd = new C1.Win.C1Command.C1Command();
			this.ReferencePointRemove = new C1.Win.C1Command.C1Command();
			this.ReferencePointMap = new C1.Win.C1Command.C1Command();
			this.ReferencePointGenerate = new C1.Win.C1Command.C1Command();
			this.ReferencePointImport = new C1.Win.C1Command.C1Command();
			this.ReferencePointSave = new C1.Win.C1Command.C1Command();
			this.DataCopy = new C1.Win.C1Command.C1Command();
			this.AllDataCopy = new C1.Win.C1Command.C1Command();
			this.groGenerator = new System.Windows.Forms.GroupBox();
			this.texBaseX = new C1.Win.C1Input.C1NumericEdit();
			this.texBaseY = new C1.Win.C1Input.C1NumericEdit();
			this.texCountX = new C1.Win.C1Input.C1NumericEdit();
			this.texCountY = new C1.Win.C1Input.C1NumericEdit();
			this.texStepX = new C1.Win.C1Input.C1NumericEdit();
			this.texStepY = new C1.Win.C1Input.C1NumericEdit();
			this.texAltitude = new C1.Win.C1Input.C1NumericEdit();
			this.texHeightAboveGround = new C1.Win.C1Input.C1NumericEdit();
			((System.ComponentModel.ISupportInitialize)(this.lisReferencePointColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.panel2.SuspendLayout();
			this.groGenerator.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Text = "Seznam referenčních bodů";
			// 
			// lisReferencePointColl
			// 
			this.lisReferencePointColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisReferencePointColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisReferencePointColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lisReferencePointColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisReferencePointColl.ExtendLastCol = true;
			this.lisReferencePointColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.lisReferencePointColl.Location = new System.Drawing.Point(8, 24);
			this.lisReferencePointColl.Name = "lisReferencePointColl";
			this.lisReferencePointColl.Rows.DefaultSize = 17;
			this.lisReferencePointColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
			this.lisReferencePointColl.Size = new System.Drawing.Size(328, 118);
			this.lisReferencePointColl.TabIndex = 1;
			this.lisReferencePointColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisReferencePointColl_AfterEdit);
			this.lisReferencePointColl.SelChange += new System.EventHandler(this.lisReferencePointColl_SelChange);
			this.lisReferencePointColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisReferencePointColl_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(8, 146);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(328, 25);
			this.panel2.TabIndex = 2;
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointImport),
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointSave),
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointAdd) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointRemove),
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointMap) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointGenerate)});
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointAdd),
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointRemove),
            new C1.Win.C1Command.C1CommandLink(this.ReferencePointMap) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.DataCopy) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.AllDataCopy)});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.ReferencePointAdd);
			this.c1CommandHolder1.Commands.Add(this.ReferencePointRemove);
			this.c1CommandHolder1.Commands.Add(this.ReferencePointMap);
			this.c1CommandHolder1.Commands.Add(this.ReferencePointGenerate);
			this.c1CommandHolder1.Commands.Add(this.ReferencePointImport);
			this.c1CommandHolder1.Commands.Add(this.ReferencePointSave);
			this.c1CommandHolder1.Commands.Add(this.DataCopy);
			this.c1CommandHolder1.Commands.Add(this.AllDataCopy);
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisReferencePointColl, this.c1ContextMenu1);
			// 
			// ReferencePointAdd
			// 
			this.ReferencePointAdd.Name = "ReferencePointAdd";
			this.ReferencePointAdd.Text = "Přidat";
			this.ReferencePointAdd.ToolTipText = "Přidat referenční bod (Insert)";
			this.ReferencePointAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointAdd_Click);
			// 
			// ReferencePointRemove
			// 
			this.ReferencePointRemove.Name = "ReferencePointRemove";
			this.ReferencePointRemove.Text = "Odstranit";
			this.ReferencePointRemove.ToolTipText = "Odstranit vybrané referenční body (Delete)";
			this.ReferencePointRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointRemove_Click);
			// 
			// ReferencePointMap
			// 
			this.ReferencePointMap.Name = "ReferencePointMap";
			this.ReferencePointMap.Text = "Mapa…";
			this.ReferencePointMap.ToolTipText = "Zobrazit referenční body na situační mapě a zadávat je na ní";
			this.ReferencePointMap.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointMap_Click);
			// 
			// ReferencePointGenerate
			// 
			this.ReferencePointGenerate.Name = "ReferencePointGenerate";
			this.ReferencePointGenerate.Text = "Generovat síť";
			this.ReferencePointGenerate.ToolTipText = "Přidat pravidelnou síť bodů podle parametrů generování";
			this.ReferencePointGenerate.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointGenerate_Click);
			// 
			// ReferencePointImport
			// 
			this.ReferencePointImport.Name = "ReferencePointImport";
			this.ReferencePointImport.Text = "Import…";
			this.ReferencePointImport.ToolTipText = "Přidat referenční body ze souboru (*.rpc, Symos'97 v.2003)";
			this.ReferencePointImport.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointImport_Click);
			// 
			// ReferencePointSave
			// 
			this.ReferencePointSave.Name = "ReferencePointSave";
			this.ReferencePointSave.Text = "Uložit…";
			this.ReferencePointSave.ToolTipText = "Uložit referenční body do souboru (*.rpc, *.txt)";
			this.ReferencePointSave.Click += new C1.Win.C1Command.ClickEventHandler(this.ReferencePointSave_Click);
			// 
			// DataCopy
			// 
			this.DataCopy.Name = "DataCopy";
			this.DataCopy.Text = "Kopírovat";
			this.DataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.DataCopy_Click);
			// 
			// AllDataCopy
			// 
			this.AllDataCopy.Name = "AllDataCopy";
			this.AllDataCopy.Text = "Kopírovat vše";
			this.AllDataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.DataCopy_Click);
			// 
			// groGenerator
			// 
			this.groGenerator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groGenerator.Location = new System.Drawing.Point(8, 176);
			this.groGenerator.Name = "groGenerator";
			this.groGenerator.Size = new System.Drawing.Size(328, 128);
			this.groGenerator.TabIndex = 3;
			this.groGenerator.TabStop = false;
			this.groGenerator.Text = "Parametry generování sítě";
			AddGeneratorField("Počátek X [m]:", this.texBaseX, typeof(float), 0f, 0, 0);
			AddGeneratorField("Počet v ose X:", this.texCountX, typeof(int), 10, 0, 1);
			AddGeneratorField("Krok X [m]:", this.texStepX, typeof(float), 100f, 0, 2);
			AddGeneratorField("Nadm. výška [m]:", this.texAltitude, typeof(float), 0f, 0, 3);
			AddGeneratorField("Počátek Y [m]:", this.texBaseY, typeof(float), 0f, 1, 0);
			AddGeneratorField("Počet v ose Y:", this.texCountY, typeof(int), 10, 1, 1);
			AddGeneratorField("Krok Y [m]:", this.texStepY, typeof(float), 100f, 1, 2);
			AddGeneratorField("Výška nad ter. [m]:", this.texHeightAboveGround, typeof(float), 0f, 1, 3);
			// 
			// uscReferencePointCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(344, 312);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisReferencePointColl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.groGenerator);
			this.Name = "uscReferencePointCollEdit";
			this.Size = new System.Drawing.Size(344, 312);
			((System.ComponentModel.ISupportInitialize)(this.lisReferencePointColl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.groGenerator.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Popisek a číselné pole parametru generování do mřížky 2 sloupce × 4 řádky ve skupině groGenerator
		/// </summary>
		private void AddGeneratorField(string caption, C1NumericEdit field, Type dataType, object value, int col, int row)
		{
			Label label = new Label();
			// Two columns 160 pixels apart and rows 25 pixels apart; for example "Krok Y" (col 1,
			// row 2) puts its label at (168, 72) and its field at (263, 69).
			label.Location = new Point(8 + col * 160, 22 + row * 25);
			label.Size = new Size(95, 20);
			label.Text = caption;
			// The value passed in must match the data type, such as an int 10 for counts and a
			// float 100f for steps.
			field.DataType = dataType;
			field.Value = value;
			field.Location = new Point(103 + col * 160, 19 + row * 25);
			field.Size = new Size(60, 20);
			field.TextAlign = HorizontalAlignment.Right;
			// col * 4 + row gives tab order down the first column (0 to 3) and then down the
			// second (4 to 7).
			field.TabIndex = col * 4 + row;
			this.groGenerator.Controls.Add(label);
			this.groGenerator.Controls.Add(field);
		}

		/// <summary>
		/// Přidá sloupec gridu
		/// </summary>
		private void AddColumn(string name, string caption, Type dataType)
		{
			Column col = lisReferencePointColl.Cols.Add();
			col.Name = name;
			col.Caption = caption;
			col.DataType = dataType;
			// Šířka podle titulku (grid má zatím jen řádek záhlaví), pro souřadnice aspoň 80 bodů
			lisReferencePointColl.AutoSizeCol(col.Index, 10);
			// Columns are never narrower than 80.
			col.Width = Math.Max(col.Width, 80);
		}
		#endregion

		#region IProjectEdit Members

		/// <summary>
		/// Editovaný projekt
		/// </summary>
		public Project Project
		{
			get { return m_Project; }
			set
			{
				// Okno mapy patří ke kolekci předchozího projektu
				if (m_MapForm != null)
					m_MapForm.Close();
				// Closing the map just above raises FormClosed, which clears m_MapForm, so the
				// next Map command opens a window for the new collection.
				m_Project = value;
				// Null project gives a null collection, and RefreshData then disables the control.
				m_ReferencePointColl = (m_Project != null) ? m_Project.ReferencePointColl : null;
				this.RefreshData();
			}
		}

		#endregion

		#region Příkazy

		/// <summary>
		/// Přidání referenčního bodu s číslem o jedna větším než dosavadní maximum
		/// </summary>
		private void ReferencePointAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The new point takes the highest number plus one (points 1, 2 and 7 give 8), sits at
			// (0, 0) with altitude and height 0, and is enabled.
			ReferencePoint item = new ReferencePoint(m_ReferencePointColl.GetMaxNumber() + 1, PointF.Empty, 0, 0, true);
			m_ReferencePointColl.Add(item);
			// Moves the cursor to the new row so it can be edited at once.
			ShowItemInList(item, true);
			ShowButtons();
		}

		/// <summary>
		/// Odstranění vybraných referenčních bodů z projektu
		/// </summary>
		private void ReferencePointRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// No selection does nothing, one point is removed without asking, and several points
			// need a Yes answer.
			ReferencePointColl selected = GetSelectedItems();
			if (selected.Count == 0 || (selected.Count > 1 && MessageBox.Show(this,
				string.Format("Opravdu chcete odstranit vybrané referenční body ({0})?", selected.Count),
				"Odstranit referenční body", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
				return;
			// Closes the open cell editor before rows are removed.
			lisReferencePointColl.FinishEditing(false);
			foreach (ReferencePoint item in selected)
			{
				// Each point is removed from the project, then its row is found by reference and
				// deleted.
				m_Project.Remove(item);
				lisReferencePointColl.Rows.Remove(GetRowForItem(item));
			}
			ShowButtons();
			// The map then shows only what is still selected.
			ShowOnMap();
		}

		/// <summary>
		/// Přidání pravidelné sítě bodů podle parametrů generování (čísla navazují na dosavadní maximum)
		/// </summary>
		private void ReferencePointGenerate_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Closes the open cell editor before the grid is rebuilt.
			lisReferencePointColl.FinishEditing(false);
			// Reads the eight generator fields and starts numbering at the highest existing number
			// plus one, with an increment of 1.
			m_ReferencePointColl.AddByGenerator(
				new PointF(Convert.ToSingle(texBaseX.Value), Convert.ToSingle(texBaseY.Value)),
				Convert.ToInt32(texCountX.Value), Convert.ToInt32(texCountY.Value),
				Convert.ToSingle(texStepX.Value), Convert.ToSingle(texStepY.Value),
				Convert.ToSingle(texAltitude.Value), Convert.ToSingle(texHeightAboveGround.Value),
				m_ReferencePointColl.GetMaxNumber() + 1, 1, false, true);
			// The grid is rebuilt in full, since the collection has gained many points at once.
			RefreshData();
		}

		/// <summary>
		/// Otevře (nebo aktivuje) nemodální okno situační mapy s vybranými body
		/// </summary>
		private void ReferencePointMap_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Only one map window exists at a time; the callbacks are wired once, when it is
			// created.
			if (m_MapForm == null)
			{
				m_MapForm = new frmReferencePointMap(m_Project.SituationMap, m_ReferencePointColl);
				m_MapForm.OnCreateReferencePoint += new frmReferencePointMap.CreateReferencePointCallBack(m_MapForm_OnCreateReferencePoint);
				m_MapForm.OnCreateReferencePointColl += new frmReferencePointMap.CreateReferencePointCollCallBack(m_MapForm_OnCreateReferencePointColl);
				m_MapForm.OnUpdateReferencePoint += new frmReferencePointMap.UpdateReferencePointCallBack(m_MapForm_OnUpdateReferencePoint);
				m_MapForm.OnAltitudeRequest += new frmReferencePointMap.AltitudeRequestCallBack(m_MapForm_OnAltitudeRequest);
				m_MapForm.FormClosed += new FormClosedEventHandler(m_MapForm_FormClosed);
				// Showing it with the parent form as owner keeps it non-modal so editing in the
				// grid can continue.
				m_MapForm.Show(this.FindForm());
			}
			else
			{
				// A second Map command brings the open window forward instead of opening another.
				m_MapForm.Activate();
			}
			// Sends the current grid selection to the window in both cases.
			ShowOnMap();
		}

		/// <summary>
		/// Import referenčních bodů ze souboru .rpc nebo ve formátu Symos'97 v.2003
		/// </summary>
		private void ReferencePointImport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// The second filter lists all files for the v.2003 format; ImportFromFile decides how
			// the file is read.
			dlg.Filter = ReferencePoint.FileFilter + "|Soubor ve formátu Symos'97 v.2003 (*.*)|*.*";
			dlg.DefaultExt = ReferencePoint.FileExt;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				ImportFromFile(dlg.FileName);
		}

		/// <summary>
		/// Uložení referenčních bodů do souboru .rpc nebo do textového souboru
		/// </summary>
		private void ReferencePointSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			// The chosen extension decides the format in SaveToFile.
			dlg.Filter = ReferencePoint.FileFilter + "|" + ReferencePoint.FileFilterTxt;
			dlg.DefaultExt = ReferencePoint.FileExt;
			dlg.OverwritePrompt = true;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				SaveToFile(dlg.FileName);
		}

		/// <summary>
		/// Zkopíruje vybrané (DataCopy) nebo všechny (AllDataCopy) řádky gridu do schránky
		/// </summary>
		private void DataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				// DataCopy and AllDataCopy share this handler, and sender selects whether only the
				// selected rows or all rows are copied.
				string strData = (sender == DataCopy)
					? C2Extenders.C1FlxGridExtender.CopyDataDisplay(lisReferencePointColl)
					: C2Extenders.C1FlxGridExtender.CopyAllDataDisplay(lisReferencePointColl, true);
				// Empty text clears the clipboard instead, because Clipboard.SetText does not
				// accept an empty string.
				if (string.IsNullOrEmpty(strData))
					Clipboard.Clear();
				else
					Clipboard.SetText(strData, TextDataFormat.UnicodeText);
			}
			catch (Exception ex)
			{
				// Clipboard or copy failures are shown and go no further.
				MessageBox.Show(this, ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Přidá body ze souboru; podle přípony .rpc (XML) nebo formát v.2003
		/// </summary>
		private void ImportFromFile(string fileName)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// The collection chooses the format from the file and adds the points it reads.
				m_ReferencePointColl.ImportFromFile(fileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Import referenčních bodů", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// I po chybě: body načtené před chybou v kolekci zůstávají
			RefreshData();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Uloží body do souboru: přípona .txt textově (číslo;X;Y;výška;výška nad terénem), jinak .rpc
		/// </summary>
		private void SaveToFile(string fileName)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// The extension is compared without regard to case, so "points.TXT" is saved as
				// text and any other extension, or none, is saved as .rpc.
				if (string.Equals(Path.GetExtension(fileName), "." + ReferencePoint.FileExtTxt, StringComparison.OrdinalIgnoreCase))
					m_ReferencePointColl.SaveTxt(fileName);
				else
					m_ReferencePointColl.Save(fileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Uložení referenčních bodů", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor = Cursors.Default;
		}

		#endregion

		#region Okno mapy

		/// <summary>
		/// Nový bod zadaný kliknutím do mapy
		/// </summary>
		private void m_MapForm_OnCreateReferencePoint(object sender, PointF point, bool autoSetAltitude)
		{
			// If altitudes are requested and the hypsography has one, it is used; otherwise the
			// point gets 0.
			float altitude = autoSetAltitude ? GetAltitudes(point)[0] : Single.MinValue;
			// Numbering follows the same highest-plus-one rule as the Add command.
			ReferencePoint item = new ReferencePoint(m_ReferencePointColl.GetMaxNumber() + 1, point,
				(altitude == Single.MinValue) ? 0 : altitude, 0, true);
			m_ReferencePointColl.Add(item);
			ShowItemInList(item, true);
			ShowButtons();
		}

		/// <summary>
		/// Body vygenerované v obdélníku na mapě; do kolekce je už přidala mapa (AddByArray)
		/// </summary>
		private void m_MapForm_OnCreateReferencePointColl(object sender, ReferencePointColl referencePointColl, bool autoSetAltitude)
		{
			if (autoSetAltitude)
			{
				// Collects all locations so the hypsography is opened and released once for the
				// whole batch.
				PointF[] points = new PointF[referencePointColl.Count];
				for (int i = 0; i < points.Length; i++)
					points[i] = referencePointColl[i].Location;
				float[] altitudes = GetAltitudes(points);
				// Kde výškopis výšku nezná, zůstane výška zadaná v dialogu generování
				for (int i = 0; i < points.Length; i++)
					if (altitudes[i] != Single.MinValue)
						referencePointColl[i].Altitude = altitudes[i];
			}
			// Rebuilds with the flag set, so RefreshData does not send a selection back to the map
			// that raised this callback.
			m_IsRefreshing = true;
			RefreshData();
			m_IsRefreshing = false;
		}

		/// <summary>
		/// Nové souřadnice vybraného bodu z mapy (režim Aktualizace souřadnic)
		/// </summary>
		private void m_MapForm_OnUpdateReferencePoint(object sender, PointF point, bool autoSetAltitude)
		{
			// Only the point under the grid cursor is moved; with none, the call is ignored.
			ReferencePoint item = GetCurrentItem();
			if (item == null)
				return;
			item.Location = point;
			// An unknown altitude, or none requested, keeps the point's previous altitude.
			float altitude = autoSetAltitude ? GetAltitudes(point)[0] : Single.MinValue;
			if (altitude != Single.MinValue)
				item.Altitude = altitude;
			ShowItemInList(item, false);
			ShowOnMap();
		}

		/// <summary>
		/// Nadmořská výška bodu z výškopisů projektu pro stavový řádek mapy
		/// </summary>
		private void m_MapForm_OnAltitudeRequest(object sender, PointF point, ref float altitude, ref bool isMissingAltitude)
		{
			// When the altitude is unknown only isMissingAltitude is set, and altitude keeps the
			// caller's value.
			float value = GetAltitudes(point)[0];
			isMissingAltitude = (value == Single.MinValue);
			if (!isMissingAltitude)
				altitude = value;
		}

		private void m_MapForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field lets the next Map command create a new window.
			m_MapForm = null;
		}

		/// <summary>
		/// Nadmořské výšky bodů z výškopisů projektu; Single.MinValue = výška neznámá
		/// </summary>
		private float[] GetAltitudes(params PointF[] points)
		{
			float[] result = new float[points.Length];
			HypsographyBaseColl hypsography = m_Project.HypsographyBaseColl;
			try
			{
				// The hypsography is prepared once before the loop and released in finally, even
				// when reading fails.
				hypsography.InitBeforeGetAltitude();
				for (int i = 0; i < points.Length; i++)
					result[i] = hypsography.GetAltitude(points[i]);
			}
			catch (InvalidOperationException)
			{
				// Soubor výškopisu nenalezen: výšky zůstanou neznámé
				for (int i = 0; i < points.Length; i++)
					result[i] = Single.MinValue;
			}
			finally
			{
				hypsography.DisposeAfterGetAltitude();
			}
			return result;
		}

		/// <summary>
		/// Zobrazí vybrané body v otevřené mapě a nastaví jí bod pro aktualizaci souřadnic
		/// </summary>
		private void ShowOnMap()
		{
			// Nothing is sent while no window is open or the grid is being rebuilt.
			if (m_MapForm == null || m_IsRefreshing)
				return;
			// The window gets the whole selection to display and the cursor's point as the one to
			// relocate in update mode.
			m_MapForm.ShowItem(GetSelectedItems());
			m_MapForm.SetFor(GetCurrentItem());
		}

		#endregion

		#region Aktualizace gridu a toolbaru

		/// <summary>
		/// Obnoví zobrazená data
		/// </summary>
		public void RefreshData()
		{
			this.Enabled = (m_ReferencePointColl != null);
			// Saves the caller's flag and restores it afterwards, so a call nested inside
			// m_MapForm_OnCreateReferencePointColl still sees the flag as set when ShowOnMap runs
			// and skips the map.
			bool isRefreshing = m_IsRefreshing;
			m_IsRefreshing = true;
			// BeginInit and EndInit group the row changes into one update; the SelChange events
			// raised while rows are cleared are ignored because of the flag.
			lisReferencePointColl.BeginInit();
			lisReferencePointColl.Rows.Count = 1;
			if (m_ReferencePointColl != null)
			{
				foreach (ReferencePoint item in m_ReferencePointColl)
					ShowItemInList(item, false);
			}
			lisReferencePointColl.EndInit();
			m_IsRefreshing = isRefreshing;
			// Runs after the flag is restored, so in an ordinary call the map receives the rebuilt
			// selection.
			ShowButtons();
			ShowOnMap();
		}

		/// <summary>
		/// Aktualizuje stavy příkazů
		/// </summary>
		private void ShowButtons()
		{
			bool isColl = (m_ReferencePointColl != null);
			ReferencePointAdd.Enabled = isColl;
			ReferencePointGenerate.Enabled = isColl;
			ReferencePointImport.Enabled = isColl;
			ReferencePointMap.Enabled = isColl;
			// Saving needs at least one point.
			ReferencePointSave.Enabled = isColl && m_ReferencePointColl.Count > 0;
			ReferencePointRemove.Enabled = (GetCurrentItem() != null);
		}

		/// <summary>
		/// Zobrazí bod v gridu (přidá řádek, není-li), případně na něj přesune kurzor
		/// </summary>
		private void ShowItemInList(ReferencePoint item, bool moveCursor)
		{
			Row row = GetRowForItem(item);
			if (row == null)
			{
				// Adds an empty row, fills its cells by column name below, and tags it with the
				// point for later lookups.
				row = lisReferencePointColl.AddItem(new object[0]);
				row.UserData = item;
			}
			row["number"] = item.Number;
			row["x"] = item.Location.X;
			row["y"] = item.Location.Y;
			row["altitude"] = item.Altitude;
			row["heightAboveGround"] = item.HeightAboveGround;
			row["enabled"] = item.Enabled;
			if (moveCursor)
				lisReferencePointColl.Row = row.Index;
		}

		#endregion

		#region Pomocné metody

		/// <summary>
		/// Bod na aktuálním řádku gridu, nebo null
		/// </summary>
		private ReferencePoint GetCurrentItem()
		{
			int row = lisReferencePointColl.Row;
			// Row is -1 when nothing is selected, which is below Fixed and gives null.
			return (row >= lisReferencePointColl.Rows.Fixed) ? lisReferencePointColl.Rows[row].UserData as ReferencePoint : null;
		}

		/// <summary>
		/// Body na vybraných řádcích gridu
		/// </summary>
		private ReferencePointColl GetSelectedItems()
		{
			ReferencePointColl result = new ReferencePointColl();
			CellRange selection = lisReferencePointColl.Selection;
			// The top row is clamped to the first data row, so a selection that includes the
			// header yields only points.
			for (int r = Math.Max(selection.TopRow, lisReferencePointColl.Rows.Fixed); r <= selection.BottomRow; r++)
			{
				ReferencePoint item = lisReferencePointColl.Rows[r].UserData as ReferencePoint;
				if (item != null)
				{
					// Přidání přes indexer: kolekce výběru se tak nepřihlásí k událostem bodu
					// (Add(ReferencePoint) by se přihlásil a bod by ji držel)
					result.Add();
					result[result.Count - 1] = item;
				}
			}
			return result;
		}

		/// <summary>
		/// Řádek gridu s daným bodem, nebo null
		/// </summary>
		private Row GetRowForItem(ReferencePoint item)
		{
			// Linear search comparing the stored UserData reference with the point.
			foreach (Row r in lisReferencePointColl.Rows)
			{
				if (r.UserData == item)
					return r;
			}
			return null;
		}

		#endregion

		#region Manipulace s gridem

		/// <summary>
		/// Insert přidává a Delete odstraňuje body
		/// </summary>
		private void lisReferencePointColl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only unmodified Insert and Delete are handled, through the same commands as the
			// toolbar.
			if (e.Modifiers == 0)
			{
				switch (e.KeyCode)
				{
					case Keys.Insert:
						ReferencePointAdd.PerformClick();
						break;
					case Keys.Delete:
						ReferencePointRemove.PerformClick();
						break;
				}
			}
		}

		private void lisReferencePointColl_SelChange(object sender, EventArgs e)
		{
			// Selection changes made during a rebuild are ignored.
			if (m_IsRefreshing)
				return;
			ShowButtons();
			ShowOnMap();
		}

		/// <summary>
		/// Zapíše editovanou buňku do referenčního bodu
		/// </summary>
		private void lisReferencePointColl_AfterEdit(object sender, RowColEventArgs e)
		{
			Row row = lisReferencePointColl.Rows[e.Row];
			ReferencePoint item = row.UserData as ReferencePoint;
			if (item == null)
				return;
			// The column's data type means the value is already an int, float or bool, or null
			// when the cell was cleared.
			object value = row[e.Col];
			// Smazaná hodnota se nepřevezme: řádek se jen znovu zobrazí z bodu
			if (value != null)
			{
				switch (lisReferencePointColl.Cols[e.Col].Name)
				{
					case "number":
						// A changed number is stored without checking it against other points.
						item.Number = Convert.ToInt32(value);
						break;
					case "x":
						item.Location = new PointF(Convert.ToSingle(value), item.Location.Y);
						break;
					case "y":
						item.Location = new PointF(item.Location.X, Convert.ToSingle(value));
						break;
					case "altitude":
						item.Altitude = Convert.ToSingle(value);
						break;
					case "heightAboveGround":
						item.HeightAboveGround = Convert.ToSingle(value);
						break;
					case "enabled":
						item.Enabled = Convert.ToBoolean(value);
						break;
				}
			}
			// Shows the point's stored values again, which also restores a cell that was cleared.
			ShowItemInList(item, false);
			// The map redraws the selection with the edited coordinates.
			ShowOnMap();
		}

		#endregion
	}
}
