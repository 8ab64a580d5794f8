/*
 * Edits the isoline settings for a simulation result: the value column, a list of isoline levels
 * with colours, and three integer parameters. The constructor clones the passed level collection
 * into m_ValueLayerDesignColl, and all grid edits, add/remove and generate operate on that copy
 * only, with RefreshData rebuilding the grid from it after each change. Each grid row carries its
 * ValueLayerDesign in UserData, which is how the handlers map a row back to its level. Only
 * butOk_Click copies the working state into the public properties; after Storno they keep the
 * constructor values, including the original collection reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C2Extenders;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Nastavení izolinií: zobrazovaná hodnota (sloupec výsledku), úrovně izolinií s barvami,
	/// koeficient triangulace, počet sousedních bodů a šířka čáry. Úpravy se dělají na kopii
	/// úrovní; po OK je vlastnosti formuláře vrátí volajícímu.
	/// </summary>
	public class frmIzolinesEdit : Form
	{
		/// <summary>Výsledek, ze kterého se berou meze hodnot pro generování úrovní</summary>
		private SimulationResult m_SimulationResult;
		/// <summary>Upravovaná kopie úrovní</summary>
		private ValueLayerDesignColl m_ValueLayerDesignColl;

		private System.Windows.Forms.Label labValueColumn;
		private System.Windows.Forms.ComboBox cmbValueColumn;
		private System.Windows.Forms.Label labItemColl;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.Button butAdd;
		private System.Windows.Forms.Button butRemove;
		private System.Windows.Forms.Button butGenerate;
		private System.Windows.Forms.Label labTrianglKoef;
		private System.Windows.Forms.Label labCountOfNeightbor;
		private System.Windows.Forms.Label labIzolineWidth;
		private C1.Win.C1Input.C1NumericEdit texTrianglKoef;
		private C1.Win.C1Input.C1NumericEdit texCountOfNeightbor;
		private C1.Win.C1Input.C1NumericEdit texIzolineWidth;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Celkový konstruktor používaný programově.
		/// </summary>
		/// <param name="columns">jména sloupců tabulky výsledků</param>
		/// <param name="valueColumn">sloupec, jehož hodnoty izolinie zobrazují</param>
		/// <param name="simulationResult">výsledek s načtenými daty (meze hodnot)</param>
		/// <param name="valueLayerDesignColl">úrovně izolinií (kopíruje se)</param>
		/// <param name="trianglKoef">koeficient triangulace</param>
		/// <param name="countOfNeightbor">počet sousedních bodů pro interpolaci</param>
		/// <param name="izolineWidth">šířka čáry izolinie</param>
		public frmIzolinesEdit(List<string> columns, string valueColumn, SimulationResult simulationResult, ValueLayerDesignColl valueLayerDesignColl, int trianglKoef, int countOfNeightbor, int izolineWidth)
		{
			InitializeComponent();
			m_SimulationResult = simulationResult;
			// A null collection becomes an empty working copy, so the handlers never need a null
			// check on m_ValueLayerDesignColl.
			m_ValueLayerDesignColl = valueLayerDesignColl == null ? new ValueLayerDesignColl() : (ValueLayerDesignColl)valueLayerDesignColl.Clone();
			// The property keeps the caller's original until OK, so a cancelled dialog hands back
			// exactly what it received.
			ValueLayerDesignColl = valueLayerDesignColl;
			ValueColumn = valueColumn;
			TrianglKoef = trianglKoef;
			CountOfNeightbor = countOfNeightbor;
			IzolineWidth = izolineWidth;

			if (columns != null)
				cmbValueColumn.Items.AddRange(columns.ToArray());
			cmbValueColumn.SelectedItem = valueColumn;
			texTrianglKoef.Value = trianglKoef;
			texCountOfNeightbor.Value = countOfNeightbor;
			texIzolineWidth.Value = izolineWidth;

			// Removing the designer's columns leaves no fixed column, so the value column is index
			// 0 and the colour column index 1; AfterEdit and RefreshData rely on these indexes.
			lisItemColl.Cols.Count = 0;
			Column col = lisItemColl.Cols.Add();
			col.Name = "value";
			col.Caption = "Hodnota";
			col.DataType = typeof(double);
			col.Format = "0.######";
			col.AllowEditing = true;
			col = lisItemColl.Cols.Add();
			col.Name = "color";
			col.Caption = "Barva";
			// The "..." combo list gives the colour cell an ellipsis button, which raises
			// CellButtonClick to open the colour dialog.
			col.ComboList = "...";
			col.AllowEditing = true;
			RefreshData();
		}

		#region Properties

		/// <summary>Úrovně izolinií (po OK upravená kopie)</summary>
		public ValueLayerDesignColl ValueLayerDesignColl { get; private set; }
		/// <summary>Sloupec výsledku, jehož hodnoty izolinie zobrazují</summary>
		public string ValueColumn { get; private set; }
		/// <summary>Koeficient triangulace</summary>
		public int TrianglKoef { get; private set; }
		/// <summary>Počet sousedních bodů pro interpolaci</summary>
		public int CountOfNeightbor { get; private set; }
		/// <summary>Šířka čáry izolinie</summary>
		public int IzolineWidth { get; private set; }

		#endregion

		/// <summary>
		/// Naplní tabulku úrovní z upravované kopie; barva se ukazuje jako pozadí buňky.
		/// </summary>
		private void RefreshData()
		{
			lisItemColl.Redraw = false;
			// Keeping one row preserves the header row and drops every data row before they are
			// re-added.
			lisItemColl.Rows.Count = 1;
			foreach (ValueLayerDesign item in m_ValueLayerDesignColl)
			{
				Row row = lisItemColl.AddItem(item.Value, null);
				row.UserData = item;
				// Each row gets its own style named by its row index, because a shared style could
				// show only one background colour.
				CellStyle style = lisItemColl.Styles.Add("color" + row.Index, lisItemColl.Styles.Normal);
				style.BackColor = item.Color;
				lisItemColl.SetCellStyle(row.Index, 1, style);
			}
			lisItemColl.Redraw = true;
			// With no levels there is no row to remove, so the button is disabled.
			butRemove.Enabled = m_ValueLayerDesignColl.Count > 0;
		}

		private ValueLayerDesign GetCurrentItem()
		{
			// The cast yields null when the current row carries no level, such as the header row.
			return C1FlxGridExtender.GetCurrentUserDataSafe(lisItemColl) as ValueLayerDesign;
		}

		/// <summary>
		/// Úrovně upravované kopie jako seznam (kolekce nemá indexer).
		/// </summary>
		private List<ValueLayerDesign> GetItems()
		{
			List<ValueLayerDesign> items = new List<ValueLayerDesign>();
			foreach (ValueLayerDesign item in m_ValueLayerDesignColl)
				items.Add(item);
			return items;
		}

		#region Event Handlers

		private void butAdd_Click(object sender, EventArgs e)
		{
			// Nová úroveň navazuje na poslední o stejný krok a přebírá její barvu.
			List<ValueLayerDesign> items = GetItems();
			int n = items.Count;
			// The step is the difference of the last two levels; with fewer than two levels it
			// falls back to the default. For example, levels 10 and 25 give a step of 15, so the
			// new level is 40 with the colour of the level at 25.
			double increment = n > 1 ? items[n - 1].Value - items[n - 2].Value : ValueLayerDesignColl.DefaultIncrement;
			// An empty collection starts from the default start value and colour.
			m_ValueLayerDesignColl.Add(n == 0 ? new ValueLayerDesign(ValueLayerDesignColl.DefaultStartValue, ValueLayerDesignColl.DefaultStartColor)
				: new ValueLayerDesign(items[n - 1].Value + increment, items[n - 1].Color));
			RefreshData();
			lisItemColl.SetRowSafe(lisItemColl.Rows.Count - 1);
		}

		private void butRemove_Click(object sender, EventArgs e)
		{
			// The row index is read before RefreshData rebuilds the grid, so the selection can be
			// restored to the same position.
			int row = lisItemColl.Row;
			if (m_ValueLayerDesignColl.Remove(GetCurrentItem()))
			{
				RefreshData();
				// Clamping keeps the selection inside the grid when the last row was removed; for
				// example, removing row 3 of 3 data rows leaves Rows.Count 3 and selects row 2.
				lisItemColl.SetRowSafe(Math.Min(row, lisItemColl.Rows.Count - 1));
			}
		}

		/// <summary>
		/// Rozloží úrovně rovnoměrně mezi minimum a maximum zvoleného sloupce výsledku; barvy vedou
		/// od barvy první do barvy poslední dosavadní úrovně.
		/// </summary>
		private void butGenerate_Click(object sender, EventArgs e)
		{
			string column = cmbValueColumn.SelectedItem as string;
			// Without a selected column or any results there is no range to generate from, so the
			// levels stay unchanged.
			if (column == null || m_SimulationResult.ResultColl.Count == 0)
				return;
			double min = double.MaxValue, max = double.MinValue;
			foreach (DataRow dataRow in m_SimulationResult.ResultColl.GetAsDataTable().Rows)
			{
				double value = Convert.ToDouble(dataRow[column]);
				min = Math.Min(min, value);
				max = Math.Max(max, value);
			}
			List<ValueLayerDesign> items = GetItems();
			// Existing colours are reused only when there are at least two levels, giving distinct
			// start and end colours; otherwise the default start and end colours are used.
			bool isColors = items.Count > 1;
			m_ValueLayerDesignColl.SetRange(min, max, isColors ? items[0].Color : ValueLayerDesignColl.DefaultStartColor,
				isColors ? items[items.Count - 1].Color : ValueLayerDesignColl.DefaultEndColor);
			RefreshData();
		}

		private void lisItemColl_AfterEdit(object sender, RowColEventArgs e)
		{
			ValueLayerDesign item = lisItemColl.Rows[e.Row].UserData as ValueLayerDesign;
			// Only the value column is written back here; the colour column changes only through
			// the colour dialog, and an empty cell leaves the value unchanged.
			if (item != null && e.Col == 0 && lisItemColl[e.Row, e.Col] != null)
				item.Value = Convert.ToDouble(lisItemColl[e.Row, e.Col]);
		}

		private void lisItemColl_CellButtonClick(object sender, RowColEventArgs e)
		{
			ValueLayerDesign item = lisItemColl.Rows[e.Row].UserData as ValueLayerDesign;
			if (item == null)
				return;
			ColorDialog dlg = new ColorDialog();
			dlg.Color = item.Color;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				item.Color = dlg.Color;
				// The grid is rebuilt so the row's style picks up the new colour, and the same row
				// is then selected again.
				RefreshData();
				lisItemColl.SetRowSafe(e.Row);
			}
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// An edit still in progress is committed first so that AfterEdit writes its value into
			// the copy before the copy is handed out.
			lisItemColl.FinishEditing(false);
			ValueLayerDesignColl = m_ValueLayerDesignColl;
			// When no column is selected, the value from the constructor is kept.
			ValueColumn = cmbValueColumn.SelectedItem as string ?? ValueColumn;
			TrianglKoef = Convert.ToInt32(texTrianglKoef.Value);
			CountOfNeightbor = Convert.ToInt32(texCountOfNeightbor.Value);
			IzolineWidth = Convert.ToInt32(texIzolineWidth.Value);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.labValueColumn = new System.Windows.Forms.Label();
			this.cmbValueColumn = new System.Windows.Forms.ComboBox();
			this.labItemColl = new System.Windows.Forms.Label();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.butAdd = new System.Windows.Forms.Button();
			this.butRemove = new System.Windows.Forms.Button();
			this.butGenerate = new System.Windows.Forms.Button();
			this.labTrianglKoef = new System.Windows.Forms.Label();
			this.labCountOfNeightbor = new System.Windows.Forms.Label();
			this.labIzolineWidth = new System.Windows.Forms.Label();
			this.texTrianglKoef = new C1.Win.C1Input.C1NumericEdit();
			this.texCountOfNeightbor = new C1.Win.C1Input.C1NumericEdit();
			this.texIzolineWidth = new C1.Win.C1Input.C1NumericEdit();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texTrianglKoef)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texCountOfNeightbor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texIzolineWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// labValueColumn
			// 
			this.labValueColumn.AutoSize = true;
			this.labValueColumn.Location = new System.Drawing.Point(8, 11);
			this.labValueColumn.Name = "labValueColumn";
			this.labValueColumn.Text = "&Zobrazovaná hodnota:";
			// 
			// cmbValueColumn
			// 
			this.cmbValueColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbValueColumn.Location = new System.Drawing.Point(144, 8);
			this.cmbValueColumn.Name = "cmbValueColumn";
			this.cmbValueColumn.Size = new System.Drawing.Size(168, 21);
			this.cmbValueColumn.TabIndex = 0;
			// 
			// labItemColl
			// 
			this.labItemColl.AutoSize = true;
			this.labItemColl.Location = new System.Drawing.Point(8, 40);
			this.labItemColl.Name = "labItemColl";
			this.labItemColl.Text = "Úrovně &izolinií:";
			// 
			// lisItemColl
			// 
			this.lisItemColl.ColumnInfo = "2,0,0,0,0,85,Columns:";
			this.lisItemColl.ExtendLastCol = true;
			this.lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
			this.lisItemColl.Location = new System.Drawing.Point(8, 56);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.Count = 1;
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.Size = new System.Drawing.Size(200, 200);
			this.lisItemColl.TabIndex = 1;
			this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_CellButtonClick);
			// 
			// butAdd
			// 
			this.butAdd.Location = new System.Drawing.Point(216, 56);
			this.butAdd.Name = "butAdd";
			this.butAdd.Size = new System.Drawing.Size(96, 24);
			this.butAdd.TabIndex = 2;
			this.butAdd.Text = "&Přidat";
			this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
			// 
			// butRemove
			// 
			this.butRemove.Location = new System.Drawing.Point(216, 84);
			this.butRemove.Name = "butRemove";
			this.butRemove.Size = new System.Drawing.Size(96, 24);
			this.butRemove.TabIndex = 3;
			this.butRemove.Text = "&Odebrat";
			this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
			// 
			// butGenerate
			// 
			this.butGenerate.Location = new System.Drawing.Point(216, 120);
			this.butGenerate.Name = "butGenerate";
			this.butGenerate.Size = new System.Drawing.Size(96, 36);
			this.butGenerate.TabIndex = 4;
			this.butGenerate.Text = "&Generovat od min. do max.";
			this.butGenerate.Click += new System.EventHandler(this.butGenerate_Click);
			// 
			// labTrianglKoef, labCountOfNeightbor, labIzolineWidth
			// 
			this.labTrianglKoef.Location = new System.Drawing.Point(8, 267);
			this.labTrianglKoef.Name = "labTrianglKoef";
			this.labTrianglKoef.Size = new System.Drawing.Size(200, 16);
			this.labTrianglKoef.Text = "Koeficient &triangulace:";
			this.labCountOfNeightbor.Location = new System.Drawing.Point(8, 293);
			this.labCountOfNeightbor.Name = "labCountOfNeightbor";
			this.labCountOfNeightbor.Size = new System.Drawing.Size(200, 16);
			this.labCountOfNeightbor.Text = "Počet &sousedních bodů:";
			this.labIzolineWidth.Location = new System.Drawing.Point(8, 319);
			this.labIzolineWidth.Name = "labIzolineWidth";
			this.labIzolineWidth.Size = new System.Drawing.Size(200, 16);
			this.labIzolineWidth.Text = "Šířka čáry [&px]:";
			// 
			// texTrianglKoef, texCountOfNeightbor, texIzolineWidth
			// 
			this.texTrianglKoef.DataType = typeof(int);
			this.texTrianglKoef.Location = new System.Drawing.Point(216, 264);
			this.texTrianglKoef.Name = "texTrianglKoef";
			this.texTrianglKoef.PostValidation.AllowDbNull = false;
			this.texTrianglKoef.Size = new System.Drawing.Size(96, 20);
			this.texTrianglKoef.TabIndex = 5;
			this.texTrianglKoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texCountOfNeightbor.DataType = typeof(int);
			this.texCountOfNeightbor.Location = new System.Drawing.Point(216, 290);
			this.texCountOfNeightbor.Name = "texCountOfNeightbor";
			this.texCountOfNeightbor.PostValidation.AllowDbNull = false;
			this.texCountOfNeightbor.Size = new System.Drawing.Size(96, 20);
			this.texCountOfNeightbor.TabIndex = 6;
			this.texCountOfNeightbor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texIzolineWidth.DataType = typeof(int);
			this.texIzolineWidth.Location = new System.Drawing.Point(216, 316);
			this.texIzolineWidth.Name = "texIzolineWidth";
			this.texIzolineWidth.PostValidation.AllowDbNull = false;
			this.texIzolineWidth.Size = new System.Drawing.Size(96, 20);
			this.texIzolineWidth.TabIndex = 7;
			this.texIzolineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(160, 348);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 8;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(240, 348);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 9;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// frmIzolinesEdit
			// 
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(320, 380);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labValueColumn, this.cmbValueColumn, this.labItemColl,
				this.lisItemColl, this.butAdd, this.butRemove, this.butGenerate, this.labTrianglKoef, this.texTrianglKoef,
				this.labCountOfNeightbor, this.texCountOfNeightbor, this.labIzolineWidth, this.texIzolineWidth, this.butOk, this.butCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmIzolinesEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nastavení izolinií";
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texTrianglKoef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texCountOfNeightbor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texIzolineWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
