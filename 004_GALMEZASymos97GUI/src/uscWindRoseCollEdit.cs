/*
 * Edits a project's collection of wind roses in two grids. The upper grid lists each rose with its
 * description, direction count and frequency sum; the lower grid shows the selected rose's
 * frequencies per direction and per stability class × wind speed pair. Setting Project takes the
 * collection from the project and calls RefreshData, which rebuilds the list and then runs
 * ShowWindRoseData and ShowButtons. Grid UserData ties cells back to the model: list rows hold
 * their WindRose, data columns hold their class/speed KeyValuePair, and data rows hold their
 * direction index. Added roses and description or dialog edits are reported through
 * Project.AddOrChangedData, while frequency edits are written straight into the WindRoseData
 * record.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Seznam větrných růžic projektu a tabulka četností vybrané růžice
	/// (řádek = směr větru, sloupec = třída stability × rychlost větru).
	/// </summary>
	public class uscWindRoseCollEdit : UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Set only through the Project property, so it is non-null whenever m_WindRoseColl is. The
		/// command handlers rely on that when they call AddOrChangedData or Remove, because
		/// ShowButtons enables them only while a collection exists.
		/// </summary>
		private Project m_Project;
		/// <summary>
		/// Null when there is no project; RefreshData then disables the whole control.
		/// </summary>
		private WindRoseColl m_WindRoseColl;
		/// <summary>
		/// Růžice, jejíž četnosti jsou zobrazeny v tabulce lisData
		/// </summary>
		private WindRose m_ShownWindRose;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labSum;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private C1.Win.C1FlexGrid.C1FlexGrid lisData;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1Command WindRoseImport;
		private C1.Win.C1Command.C1Command WindRoseSave;
		private C1.Win.C1Command.C1Command WindRoseAdd;
		private C1.Win.C1Command.C1Command WindRoseAddEmpty;
		private C1.Win.C1Command.C1Command WindRoseRemove;
		private C1.Win.C1Command.C1Command WindRoseEdit;
		private C1.Win.C1Command.C1Command WindRoseChart;
		private System.ComponentModel.IContainer components = null;

		#endregion Private

		/// <summary>
		/// Konstruktor
		/// </summary>
		public uscWindRoseCollEdit()
		{
			InitializeComponent();

			// Seznam růžic: popis (editovatelný), počet směrů, součet četností
			lisItemColl.Cols.Count = 0;
			// Leaves only the header row, so every data row from Rows.Fixed onward carries one
			// WindRose in its UserData.
			lisItemColl.Rows.Count = 1;
			// The columns are named so ShowItemInList and lisItemColl_AfterEdit can address cells
			// by name; only the description column stays editable.
			Column col = lisItemColl.Cols.Add();
			col.Name = "description";
			col.Caption = "Popis";
			col.DataType = typeof(string);
			col.Width = 220;
			col = lisItemColl.Cols.Add();
			col.Name = "directionCount";
			col.Caption = "Počet směrů";
			col.DataType = typeof(int);
			col.AllowEditing = false;
			col = lisItemColl.Cols.Add();
			col.Name = "sum";
			col.Caption = "Součet četností [%]";
			col.DataType = typeof(double);
			col.Format = "0.00";
			col.AllowEditing = false;

			// Prázdné místo gridů v barvě okna
			lisItemColl.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;
			lisData.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;

			// No project is set yet at this point, so the control starts disabled with both grids
			// empty.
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

		/// <summary>
		/// The toolbar and the context menu link to the same C1Command objects, so the Enabled
		/// states set in ShowButtons apply to both.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labSum = new System.Windows.Forms.Label();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.lisData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.WindRoseImport = new C1.Win.C1Command.C1Command();
			this.WindRoseSave = new C1.Win.C1Command.C1Command();
			this.WindRoseAdd = new C1.Win.C1Command.C1Command();
			this.WindRoseAddEmpty = new C1.Win.C1Command.C1Command();
			this.WindRoseRemove = new C1.Win.C1Command.C1Command();
			this.WindRoseEdit = new C1.Win.C1Command.C1Command();
			this.WindRoseChart = new C1.Win.C1Command.C1Command();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lisData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Text = "Seznam větrných růžic";
			// 
			// lisItemColl
			// 
			this.lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisItemColl.ExtendLastCol = true;
			this.lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.lisItemColl.Location = new System.Drawing.Point(8, 24);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.lisItemColl.Size = new System.Drawing.Size(480, 104);
			this.lisItemColl.TabIndex = 1;
			this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
			this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(8, 131);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(480, 25);
			this.panel2.TabIndex = 2;
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.WindRoseImport),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseSave),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseAdd) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.WindRoseAddEmpty),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseRemove),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseEdit) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.WindRoseChart)});
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.WindRoseAdd),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseAddEmpty),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseRemove),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseEdit) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.WindRoseChart),
            new C1.Win.C1Command.C1CommandLink(this.WindRoseImport) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.WindRoseSave)});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.WindRoseImport);
			this.c1CommandHolder1.Commands.Add(this.WindRoseSave);
			this.c1CommandHolder1.Commands.Add(this.WindRoseAdd);
			this.c1CommandHolder1.Commands.Add(this.WindRoseAddEmpty);
			this.c1CommandHolder1.Commands.Add(this.WindRoseRemove);
			this.c1CommandHolder1.Commands.Add(this.WindRoseEdit);
			this.c1CommandHolder1.Commands.Add(this.WindRoseChart);
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisItemColl, this.c1ContextMenu1);
			// 
			// WindRoseImport
			// 
			this.WindRoseImport.Name = "WindRoseImport";
			this.WindRoseImport.Text = "Import…";
			this.WindRoseImport.ToolTipText = "Importovat větrnou růžici ze souboru (*.wr, Symos'97 v.2003)";
			this.WindRoseImport.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseImport_Click);
			// 
			// WindRoseSave
			// 
			this.WindRoseSave.Name = "WindRoseSave";
			this.WindRoseSave.Text = "Uložit…";
			this.WindRoseSave.ToolTipText = "Uložit vybranou větrnou růžici do souboru (*.wr)";
			this.WindRoseSave.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseSave_Click);
			// 
			// WindRoseAdd
			// 
			this.WindRoseAdd.Name = "WindRoseAdd";
			this.WindRoseAdd.Text = "Přidat";
			this.WindRoseAdd.ToolTipText = "Přidat standardní větrnou růžici (Insert)";
			this.WindRoseAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseAdd_Click);
			// 
			// WindRoseAddEmpty
			// 
			this.WindRoseAddEmpty.Name = "WindRoseAddEmpty";
			this.WindRoseAddEmpty.Text = "Přidat prázdnou";
			this.WindRoseAddEmpty.ToolTipText = "Přidat prázdnou větrnou růžici (bez tříd stability a rychlostí větru)";
			this.WindRoseAddEmpty.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseAddEmpty_Click);
			// 
			// WindRoseRemove
			// 
			this.WindRoseRemove.Name = "WindRoseRemove";
			this.WindRoseRemove.Text = "Odstranit…";
			this.WindRoseRemove.ToolTipText = "Odstranit vybranou větrnou růžici (Delete)";
			this.WindRoseRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseRemove_Click);
			// 
			// WindRoseEdit
			// 
			this.WindRoseEdit.Name = "WindRoseEdit";
			this.WindRoseEdit.Text = "Upravit…";
			this.WindRoseEdit.ToolTipText = "Upravit popis a počet směrů vybrané větrné růžice";
			this.WindRoseEdit.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseEdit_Click);
			// 
			// WindRoseChart
			// 
			this.WindRoseChart.Name = "WindRoseChart";
			this.WindRoseChart.Text = "Graf…";
			this.WindRoseChart.ToolTipText = "Zobrazit graf vybrané větrné růžice";
			this.WindRoseChart.Click += new C1.Win.C1Command.ClickEventHandler(this.WindRoseChart_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 162);
			this.label2.Name = "label2";
			this.label2.Text = "Četnosti vybrané růžice [%] (řádek = směr větru, sloupec = třída stability a rychlost větru)";
			// 
			// lisData
			// 
			this.lisData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lisData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisData.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
			this.lisData.Location = new System.Drawing.Point(8, 178);
			this.lisData.Name = "lisData";
			this.lisData.Rows.DefaultSize = 17;
			this.lisData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
			this.lisData.Size = new System.Drawing.Size(480, 200);
			this.lisData.TabIndex = 4;
			this.lisData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisData_AfterEdit);
			// 
			// labSum
			// 
			this.labSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labSum.AutoSize = true;
			this.labSum.Location = new System.Drawing.Point(8, 382);
			this.labSum.Name = "labSum";
			this.labSum.Text = "Součet četností: 0,00 %";
			// 
			// uscWindRoseCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 400);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lisData);
			this.Controls.Add(this.labSum);
			this.Name = "uscWindRoseCollEdit";
			this.Size = new System.Drawing.Size(496, 400);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lisData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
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
				m_Project = value;
				// Clearing the project also clears the collection, which disables the control in
				// RefreshData.
				m_WindRoseColl = (m_Project != null) ? m_Project.WindRoseColl : null;
				this.RefreshData();
			}
		}

		#endregion

		#region Příkazy

		/// <summary>
		/// Přidání standardní větrné růžice (třídy stability I.–V., rychlosti 1,7; 5 a 11 m/s, 8 směrů)
		/// </summary>
		private void WindRoseAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The rose returned by the collection is reported to the project, listed and selected
			// by AddWindRose.
			AddWindRose(m_WindRoseColl.AddDefault());
		}

		/// <summary>
		/// Přidání prázdné větrné růžice
		/// </summary>
		private void WindRoseAddEmpty_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			AddWindRose(m_WindRoseColl.Add());
		}

		/// <summary>
		/// Odstranění vybrané větrné růžice z projektu
		/// </summary>
		private void WindRoseRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			WindRose item = GetCurrentItem();
			if (item != null && MessageBox.Show(this, "Opravdu chcete odstranit vybranou větrnou růžici?\nVeličiny, které ji používají, zůstanou bez větrné růžice.",
				"Zrušit větrnou růžici", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Closes any open description edit before the row and its rose go away.
				lisItemColl.FinishEditing(false);
				// Projekt odebere růžici i z veličin a ohlásí OnWindRoseRemoved
				m_Project.Remove(item);
				// Removing the current row moves the selection, so the data grid is rebuilt for
				// whatever row is now current; if none is left, item commands are disabled.
				lisItemColl.Rows.Remove(GetRowForItem(item));
				ShowWindRoseData();
				ShowButtons();
			}
		}

		/// <summary>
		/// Úprava popisu a počtu směrů vybrané růžice v dialogu frmWindRoseEdit
		/// </summary>
		private void WindRoseEdit_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			WindRose item = GetCurrentItem();
			if (item != null)
			{
				frmWindRoseEdit frm = new frmWindRoseEdit(item);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					// The dialog may change the direction count, which changes the number of data
					// rows, so both the list row and the data grid are rebuilt.
					ShowItemInList(item, false);
					ShowWindRoseData();
					m_Project.AddOrChangedData(item);
				}
			}
		}

		/// <summary>
		/// Graf vybrané větrné růžice
		/// </summary>
		private void WindRoseChart_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			WindRose item = GetCurrentItem();
			if (item != null)
			{
				frmWindRoseChart frm = new frmWindRoseChart(item);
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Import větrné růžice ze souboru .wr nebo ze souboru ve formátu Symos'97 v.2003 (CSV)
		/// </summary>
		private void WindRoseImport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// The extra all-files entry lets files in the older format be picked, since they have
			// no fixed extension.
			dlg.Filter = WindRose.FileFilter + "|Soubor ve formátu Symos'97 v.2003 (*.*)|*.*";
			dlg.DefaultExt = WindRose.FileExt;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = false;
			dlg.ValidateNames = true;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// The import appends to the collection, and GetLast fetches that new rose. If
					// the import throws, nothing is listed and only the message is shown.
					m_WindRoseColl.ImportWindRose(dlg.FileName);
					AddWindRose(m_WindRoseColl.GetLast());
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Import větrné růžice", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Runs after both the success and the error path, because the catch does not
				// rethrow.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Uložení vybrané větrné růžice do souboru .wr
		/// </summary>
		private void WindRoseSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			WindRose item = GetCurrentItem();
			if (item == null)
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = WindRose.FileFilter;
			dlg.DefaultExt = WindRose.FileExt;
			dlg.OverwritePrompt = true;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = false;
			dlg.ValidateNames = true;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					item.Save(dlg.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Uložení větrné růžice", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region Aktualizace seznamu a tabulky četností

		/// <summary>
		/// Obnoví zobrazená data
		/// </summary>
		public void RefreshData()
		{
			this.Enabled = (m_WindRoseColl != null);
			// After this, GetRowForItem finds no rows, so ShowItemInList appends a fresh row for
			// each rose in collection order.
			lisItemColl.Rows.Count = 1;
			if (m_WindRoseColl != null)
			{
				foreach (WindRose item in m_WindRoseColl)
					ShowItemInList(item, false);
			}
			ShowWindRoseData();
			ShowButtons();
		}

		/// <summary>
		/// Nově přidanou růžici ohlásí projektu, zobrazí ji v seznamu a vybere ji
		/// </summary>
		private void AddWindRose(WindRose item)
		{
			// The project is told first; then the list row is added and selected, and the data
			// grid follows that selection.
			m_Project.AddOrChangedData(item);
			ShowItemInList(item, true);
			ShowWindRoseData();
			ShowButtons();
		}

		/// <summary>
		/// Aktualizuje stavy příkazů
		/// </summary>
		private void ShowButtons()
		{
			bool isItem = (GetCurrentItem() != null);
			// Creating and importing need only a collection; the other commands need a selected
			// rose.
			WindRoseImport.Enabled = WindRoseAdd.Enabled = WindRoseAddEmpty.Enabled = (m_WindRoseColl != null);
			WindRoseSave.Enabled = WindRoseRemove.Enabled = WindRoseEdit.Enabled = WindRoseChart.Enabled = isItem;
		}

		/// <summary>
		/// Zobrazí danou růžici v seznamu (přidá řádek, pokud v seznamu není)
		/// </summary>
		private void ShowItemInList(WindRose item, bool moveCursor)
		{
			Row gridRow = GetRowForItem(item);
			if (gridRow == null)
			{
				// The placeholder values match the column types until the real values are written
				// just below.
				gridRow = lisItemColl.AddItem(new object[] { string.Empty, 0, 0.0 });
				gridRow.UserData = item;
			}
			gridRow["description"] = item.Description;
			gridRow["directionCount"] = item.DirectionCount;
			// The sum covers every record of the rose, including the calm row, e.g. 12.5 + 30 +
			// 57.5 gives 100.00 in the list.
			gridRow["sum"] = item.WindRoseDataColl.Sum();
			if (moveCursor)
				lisItemColl.Row = gridRow.Index;
		}

		/// <summary>
		/// Vytvoří tabulku četností pro růžici na aktuálním řádku seznamu: jeden řádek na směr
		/// (a poslední pro bezvětří), jeden sloupec na dvojici třída stability × rychlost větru a
		/// sloupec se součtem řádku.
		/// </summary>
		private void ShowWindRoseData()
		{
			WindRose windRose = GetCurrentItem();
			m_ShownWindRose = windRose;

			// Turning redraw off keeps the grid from repainting for each added column and row
			// during the rebuild.
			lisData.Redraw = false;
			// Drops every column and leaves only the header row, so the layout can change when a
			// rose with other classes or speeds is selected.
			lisData.Cols.Count = 0;
			lisData.Rows.Count = 1;
			Column col = lisData.Cols.Add();
			col.Name = "direction";
			col.Caption = "Směr [°]";
			col.DataType = typeof(string);
			col.AllowEditing = false;
			if (windRose != null)
			{
				foreach (StabilityClass stabilityClass in windRose.StabilityClassColl)
				{
					foreach (WindSpeed windSpeed in windRose.WindSpeedColl)
					{
						col = lisData.Cols.Add();
						// Each caption uses the first space-separated word of the class name plus
						// the speed. Five classes and three speeds give 15 value columns, 17 with
						// the direction and sum columns.
						col.Caption = string.Format("{0} {1} m/s", stabilityClass.Name.Split(' ')[0], windSpeed.Speed);
						col.DataType = typeof(double);
						col.Format = "0.00";
						col.Width = 70;
						col.UserData = new KeyValuePair<StabilityClass, WindSpeed>(stabilityClass, windSpeed);
					}
				}
				col = lisData.Cols.Add();
				col.Name = "sum";
				col.Caption = "Součet";
				col.DataType = typeof(double);
				col.Format = "0.00";
				col.AllowEditing = false;

				// Bezvětří je uloženo jako směr s indexem DirectionCount
				for (int direction = 0; direction <= windRose.DirectionCount; direction++)
				{
					object[] values = new object[lisData.Cols.Count];
					// For example, with SectorAngle 22.5, direction 3 shows "67.5". The last row,
					// index DirectionCount, is labelled as calm.
					values[0] = (direction < windRose.DirectionCount) ? (direction * windRose.SectorAngle).ToString("0.##") : "Bezvětří";
					// Skips the direction column at index 0 and the sum column at the end.
					for (int i = 1; i < values.Length - 1; i++)
					{
						WindRoseData data = GetWindRoseData(windRose, lisData.Cols[i], direction);
						// A class/speed/direction combination with no record is shown as 0.
						values[i] = (data != null) ? data.Value : 0.0;
					}
					values[values.Length - 1] = windRose.WindRoseDataColl.GetFor(direction).Sum();
					// The direction index stored here is what lisData_AfterEdit uses to find the
					// record again.
					lisData.AddItem(values).UserData = direction;
				}
			}
			lisData.Redraw = true;
			ShowSum();
		}

		/// <summary>
		/// Zobrazí celkový součet četností zobrazené růžice
		/// </summary>
		private void ShowSum()
		{
			// Shows nothing when no rose is selected.
			labSum.Text = (m_ShownWindRose == null) ? string.Empty :
				string.Format("Součet četností: {0:0.00} %", m_ShownWindRose.WindRoseDataColl.Sum());
		}

		#endregion

		#region Pomocné metody

		/// <summary>
		/// Vrátí růžici na aktuálním řádku seznamu
		/// </summary>
		private WindRose GetCurrentItem()
		{
			// The current row can be the header or outside the rows (for example, -1 when the list
			// is empty); both cases give null.
			if (lisItemColl.Row >= lisItemColl.Rows.Fixed && lisItemColl.Row < lisItemColl.Rows.Count)
				return lisItemColl.Rows[lisItemColl.Row].UserData as WindRose;
			return null;
		}

		/// <summary>
		/// Najde řádek seznamu pro danou růžici
		/// </summary>
		private Row GetRowForItem(WindRose item)
		{
			foreach (Row r in lisItemColl.Rows)
			{
				// Compares references; the header row has no UserData, so it never matches a rose.
				if (r.UserData == item)
					return r;
			}
			return null;
		}

		/// <summary>
		/// Záznam četnosti pro sloupec tabulky četností a směr (null u sloupců bez dvojice třída × rychlost)
		/// </summary>
		private static WindRoseData GetWindRoseData(WindRose windRose, Column col, int direction)
		{
			// The direction and sum columns carry no pair, so they yield null.
			if (!(col.UserData is KeyValuePair<StabilityClass, WindSpeed>))
				return null;
			KeyValuePair<StabilityClass, WindSpeed> pair = (KeyValuePair<StabilityClass, WindSpeed>)col.UserData;
			return windRose.WindRoseDataColl[pair.Key, pair.Value, direction];
		}

		#endregion

		#region Manipulace s gridy

		/// <summary>
		/// Změna řádku seznamu zobrazí četnosti vybrané růžice
		/// </summary>
		private void lisItemColl_RowColChange(object sender, EventArgs e)
		{
			// Moving between columns of the same row fires this event too; the data grid is
			// rebuilt only when the selected rose changes.
			if (GetCurrentItem() != m_ShownWindRose)
				ShowWindRoseData();
			ShowButtons();
		}

		/// <summary>
		/// Insert přidává standardní růžici, Delete odstraňuje vybranou
		/// </summary>
		private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only plain keys count. PerformClick runs the same handlers as the toolbar, including
			// the delete confirmation.
			if (e.Modifiers == 0 && e.KeyCode == Keys.Insert)
				WindRoseAdd.PerformClick();
			else if (e.Modifiers == 0 && e.KeyCode == Keys.Delete)
				WindRoseRemove.PerformClick();
		}

		/// <summary>
		/// Zápis popisu růžice ze seznamu
		/// </summary>
		private void lisItemColl_AfterEdit(object sender, RowColEventArgs e)
		{
			// Only the description is editable; the other columns are read-only.
			WindRose item = lisItemColl.Rows[e.Row].UserData as WindRose;
			if (item != null && lisItemColl.Cols[e.Col].Name == "description")
			{
				item.Description = Convert.ToString(lisItemColl.Rows[e.Row][e.Col]);
				m_Project.AddOrChangedData(item);
			}
		}

		/// <summary>
		/// Zápis četnosti z tabulky do růžice; hodnota mimo rozsah 0–100 % se vrátí na původní
		/// </summary>
		private void lisData_AfterEdit(object sender, RowColEventArgs e)
		{
			// Ignores the header row and any edit while no rose is shown.
			if (m_ShownWindRose == null || !(lisData.Rows[e.Row].UserData is int))
				return;
			int direction = (int)lisData.Rows[e.Row].UserData;
			WindRoseData data = GetWindRoseData(m_ShownWindRose, lisData.Cols[e.Col], direction);
			if (data == null)
				return;
			try
			{
				// Either the conversion or the setter may throw; the error is shown and the record
				// keeps its old value.
				data.Value = Convert.ToDouble(lisData.Rows[e.Row][e.Col]);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Četnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Writing the record's value back restores the old number after a failure, or shows
			// the value as it was actually stored.
			lisData.Rows[e.Row][e.Col] = data.Value;
			// A single edit changes the row sum, the rose's sum in the list and the total label,
			// so all three are updated.
			lisData.Rows[e.Row]["sum"] = m_ShownWindRose.WindRoseDataColl.GetFor(direction).Sum();
			ShowItemInList(m_ShownWindRose, false);
			ShowSum();
		}

		#endregion
	}
}
