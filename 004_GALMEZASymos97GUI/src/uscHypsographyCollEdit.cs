/*
 * Shows a project's list of height models in a grid and lets the user import, convert, attach,
 * export, remove and reorder them. The Project setter binds the control to the project's
 * collection. Every command runs through Run, which shows a wait cursor and turns any exception
 * into an error box. After each change RefreshData rebuilds the grid from the collection, and the
 * handlers then reselect the affected item. Each grid row is tied to its item through UserData,
 * which lets GetCurrentItem and GetRowForItem map between rows and items.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Seznam výškopisů projektu (interní matice výšek a výškopisy v binárních souborech): import,
	/// převod textového souboru do binárního, připojení, export, odstranění a pořadí při hledání výšky.
	/// </summary>
	public class uscHypsographyCollEdit : UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Null until Project is set; a null project also leaves m_HypsographyBaseColl null, which
		/// disables the whole control in RefreshData.
		/// </summary>
		private Project m_Project;
		private HypsographyBaseColl m_HypsographyBaseColl;

		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1Command HypsographyImport;
		private C1.Win.C1Command.C1Command HypsographyFileConvert;
		private C1.Win.C1Command.C1Command HypsographyFileAttach;
		private C1.Win.C1Command.C1Command HypsographyExport;
		private C1.Win.C1Command.C1Command HypsographyRemove;
		private C1.Win.C1Command.C1Command HypsographyUp;
		private C1.Win.C1Command.C1Command HypsographyDown;
		private System.ComponentModel.IContainer components = null;

		#endregion Private

		/// <summary>
		/// Konstruktor
		/// </summary>
		public uscHypsographyCollEdit()
		{
			InitializeComponent();

			// Clears any designer columns and keeps just the fixed header row, so that the column
			// names used in ShowItemInList and lisItemColl_AfterEdit exist exactly once.
			lisItemColl.Cols.Count = 0;
			lisItemColl.Rows.Count = 1;
			AddColumn("order", "Pořadí", typeof(int), 50, false);
			AddColumn("name", "Název", typeof(string), 200, true);
			AddColumn("type", "Uložení", typeof(string), 70, false);
			Column col = AddColumn("hypsographyType", "Druh", typeof(HypsographyTypeEnum), 80, true);
			// The grid stores the enum value in the cell and shows the mapped Czech text, so
			// lisItemColl_AfterEdit receives a HypsographyTypeEnum value rather than a string.
			ListDictionary map = new ListDictionary();
			map.Add(HypsographyTypeEnum.Normal, "Normální");
			map.Add(HypsographyTypeEnum.Addition, "Přičítací");
			col.DataMap = map;
			AddColumn("enabled", "Použít", typeof(bool), 50, true);
			AddColumn("bounds", "Rozsah [m]", typeof(string), 260, false);
			AddColumn("detail", "Podrobnosti", typeof(string), 200, false);

			RefreshData();
		}

		private Column AddColumn(string name, string caption, Type dataType, int width, bool allowEditing)
		{
			Column col = lisItemColl.Cols.Add();
			col.Name = name;
			col.Caption = caption;
			col.DataType = dataType;
			col.Width = width;
			col.AllowEditing = allowEditing;
			return col;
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
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.HypsographyImport = new C1.Win.C1Command.C1Command();
			this.HypsographyFileConvert = new C1.Win.C1Command.C1Command();
			this.HypsographyFileAttach = new C1.Win.C1Command.C1Command();
			this.HypsographyExport = new C1.Win.C1Command.C1Command();
			this.HypsographyRemove = new C1.Win.C1Command.C1Command();
			this.HypsographyUp = new C1.Win.C1Command.C1Command();
			this.HypsographyDown = new C1.Win.C1Command.C1Command();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Text = "Seznam výškopisů (výška se hledá ve výškopisech podle pořadí)";
			// 
			// lisItemColl
			// 
			this.lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisItemColl.ExtendLastCol = true;
			this.lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.lisItemColl.Location = new System.Drawing.Point(8, 24);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.lisItemColl.Size = new System.Drawing.Size(560, 200);
			this.lisItemColl.TabIndex = 1;
			this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
			this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(8, 227);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(560, 25);
			this.panel2.TabIndex = 2;
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.HypsographyImport),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyFileConvert),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyFileAttach),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyExport),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyRemove) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.HypsographyUp) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.HypsographyDown)});
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.HypsographyImport),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyFileConvert),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyFileAttach),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyExport),
            new C1.Win.C1Command.C1CommandLink(this.HypsographyRemove) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.HypsographyUp) { Delimiter = true },
            new C1.Win.C1Command.C1CommandLink(this.HypsographyDown)});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.HypsographyImport);
			this.c1CommandHolder1.Commands.Add(this.HypsographyFileConvert);
			this.c1CommandHolder1.Commands.Add(this.HypsographyFileAttach);
			this.c1CommandHolder1.Commands.Add(this.HypsographyExport);
			this.c1CommandHolder1.Commands.Add(this.HypsographyRemove);
			this.c1CommandHolder1.Commands.Add(this.HypsographyUp);
			this.c1CommandHolder1.Commands.Add(this.HypsographyDown);
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisItemColl, this.c1ContextMenu1);
			// 
			// HypsographyImport
			// 
			this.HypsographyImport.Name = "HypsographyImport";
			this.HypsographyImport.Text = "Import…";
			this.HypsographyImport.ToolTipText = "Importovat výškopis (*.hg) nebo textovou matici výšek (Esri, Surfer) jako interní výškopis";
			this.HypsographyImport.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyImport_Click);
			// 
			// HypsographyFileConvert
			// 
			this.HypsographyFileConvert.Name = "HypsographyFileConvert";
			this.HypsographyFileConvert.Text = "Převést…";
			this.HypsographyFileConvert.ToolTipText = "Převést textovou matici výšek do binárního souboru a připojit ji jako výškopis v souboru";
			this.HypsographyFileConvert.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyFileConvert_Click);
			// 
			// HypsographyFileAttach
			// 
			this.HypsographyFileAttach.Name = "HypsographyFileAttach";
			this.HypsographyFileAttach.Text = "Připojit…";
			this.HypsographyFileAttach.ToolTipText = "Připojit binární soubor s výškopisem (*.bin)";
			this.HypsographyFileAttach.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyFileAttach_Click);
			// 
			// HypsographyExport
			// 
			this.HypsographyExport.Name = "HypsographyExport";
			this.HypsographyExport.Text = "Uložit…";
			this.HypsographyExport.ToolTipText = "Uložit vybraný výškopis do souboru (*.hg)";
			this.HypsographyExport.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyExport_Click);
			// 
			// HypsographyRemove
			// 
			this.HypsographyRemove.Name = "HypsographyRemove";
			this.HypsographyRemove.Text = "Odstranit…";
			this.HypsographyRemove.ToolTipText = "Odstranit vybraný výškopis (Delete)";
			this.HypsographyRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyRemove_Click);
			// 
			// HypsographyUp
			// 
			this.HypsographyUp.Name = "HypsographyUp";
			this.HypsographyUp.Text = "Nahoru";
			this.HypsographyUp.ToolTipText = "Posunout vybraný výškopis v pořadí výš";
			this.HypsographyUp.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyUp_Click);
			// 
			// HypsographyDown
			// 
			this.HypsographyDown.Name = "HypsographyDown";
			this.HypsographyDown.Text = "Dolů";
			this.HypsographyDown.ToolTipText = "Posunout vybraný výškopis v pořadí níž";
			this.HypsographyDown.Click += new C1.Win.C1Command.ClickEventHandler(this.HypsographyDown_Click);
			// 
			// uscHypsographyCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 256);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.panel2);
			this.Name = "uscHypsographyCollEdit";
			this.Size = new System.Drawing.Size(576, 256);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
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
				// Caches the collection so a null project and a project without a collection both
				// end up disabling the control.
				m_HypsographyBaseColl = (m_Project != null) ? m_Project.HypsographyBaseColl : null;
				this.RefreshData();
			}
		}

		#endregion

		#region Příkazy

		/// <summary>
		/// Import výškopisu ze souboru .hg nebo z textové matice výšek (Esri, Surfer)
		/// </summary>
		private void HypsographyImport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = HypsographyBase.FileFilter + "|Textová matice výšek Esri, Surfer (*.txt, *.asc, *.grd)|*.txt;*.asc;*.grd|Všechny soubory (*.*)|*.*";
			dlg.DefaultExt = HypsographyBase.FileExt;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = false;
			dlg.ValidateNames = true;
			// The import itself runs inside Run, so a file without a supported model, which makes
			// Import throw, only produces a message box.
			if (dlg.ShowDialog(this) == DialogResult.OK)
				Run("Import výškopisu", delegate { Import(dlg.FileName); });
		}

		/// <summary>
		/// Převod textové matice výšek do binárního souboru (frmHypsographyFileImport) a jeho připojení
		/// </summary>
		private void HypsographyFileConvert_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			frmHypsographyFileImport frm = new frmHypsographyFileImport();
			frm.ShowDialog(this);
			// Formulář nastaví jméno binárního souboru jen po úspěšném převodu
			if (frm.binFileName.Length > 0)
				Run("Připojení výškopisu v souboru", delegate { AttachFile(frm.binFileName); });
		}

		/// <summary>
		/// Připojení existujícího binárního souboru s výškopisem
		/// </summary>
		private void HypsographyFileAttach_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Binární soubor ve formátu Symos'97 v.2003 (*.bin)|*.bin|Všechny soubory (*.*)|*.*";
			dlg.CheckFileExists = true;
			dlg.RestoreDirectory = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				Run("Připojení výškopisu v souboru", delegate { AttachFile(dlg.FileName); });
		}

		/// <summary>
		/// Uložení vybraného výškopisu do souboru .hg
		/// </summary>
		private void HypsographyExport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			HypsographyBase item = GetCurrentItem();
			if (item == null)
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = HypsographyBase.FileFilter;
			dlg.DefaultExt = HypsographyBase.FileExt;
			dlg.OverwritePrompt = true;
			dlg.RestoreDirectory = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				Run("Uložení výškopisu", delegate { item.Save(dlg.FileName); });
		}

		/// <summary>
		/// Odstranění vybraného výškopisu z projektu
		/// </summary>
		private void HypsographyRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			HypsographyBase item = GetCurrentItem();
			if (item != null && MessageBox.Show(this, "Opravdu chcete odstranit vybraný výškopis?", "Zrušit výškopis",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Ends any cell edit in progress before the item is removed and the rows are
				// rebuilt.
				lisItemColl.FinishEditing(true);
				m_Project.Remove(item);
				RefreshData();
			}
		}

		private void HypsographyUp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			Move(GetCurrentItem(), -1);
		}

		private void HypsographyDown_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			Move(GetCurrentItem(), 1);
		}

		#endregion

		#region Práce s výškopisy

		/// <summary>
		/// Importuje výškopis ze souboru .hg, nebo textovou matici výšek (Esri, Surfer) jako interní
		/// výškopis, zařadí ho na konec pořadí a vybere ho v seznamu
		/// </summary>
		/// <param name="fileName">Jméno souboru</param>
		/// <returns>Importovaný výškopis</returns>
		public HypsographyBase Import(string fileName)
		{
			// The collection's Import gives no result, so success is detected by the count
			// growing; the new item is then taken to be the last one.
			int count = m_HypsographyBaseColl.Count;
			m_HypsographyBaseColl.Import(fileName);
			if (m_HypsographyBaseColl.Count == count)
				throw new InvalidOperationException("Soubor neobsahuje výškopis v podporovaném formátu.");
			HypsographyBase item = m_HypsographyBaseColl.GetLast();
			ShowNewItem(item);
			return item;
		}

		/// <summary>
		/// Připojí binární soubor s výškopisem; rozsah, velikost buňky a hodnotu chybějící výšky
		/// převezme z hlavičky souboru (typ buněk, počet sloupců a řádků, levý dolní roh, velikost buňky, hodnota bez dat)
		/// </summary>
		private void AttachFile(string fileName)
		{
			HypsographyFile item = new HypsographyFile();
			item.FileName = fileName;
			item.Name = Path.GetFileNameWithoutExtension(fileName);
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				// The header is read in a fixed order: an Int16 cell type, two Int32 counts, then
				// three doubles. The stored no-data value is an Int16 when the cell type is 0, an
				// Int32 when it is 1, and a double for any other cell type.
				short cellType = reader.ReadInt16();
				int nCols = reader.ReadInt32();
				int nRows = reader.ReadInt32();
				float xLeftLow = (float)reader.ReadDouble();
				float yLeftLow = (float)reader.ReadDouble();
				float cellSize = (float)reader.ReadDouble();
				item.MissingAltitude = (cellType == 0) ? reader.ReadInt16() : (cellType == 1) ? reader.ReadInt32() : (float)reader.ReadDouble();
				// Stejně jako u interních výškopisů: Top je horní okraj, výška je záporná
				item.Bounds = new RectangleF(xLeftLow, yLeftLow + nRows * cellSize, nCols * cellSize, -nRows * cellSize);
				item.CellSize = new RectangleF(0, 0, cellSize, cellSize);
			}
			m_HypsographyBaseColl.Add(item);
			ShowNewItem(item);
		}

		/// <summary>
		/// Nový výškopis dostane pořadí za všemi ostatními a vybere se v seznamu
		/// </summary>
		private void ShowNewItem(HypsographyBase item)
		{
			// Takes the highest Order among the other items, so orders 1 and 3 give the new item
			// 4, and an item that is alone gets 1. Items are compared by reference, so the item's
			// own old Order is ignored.
			int order = 0;
			for (int i = 0; i < m_HypsographyBaseColl.Count; i++)
			{
				if (m_HypsographyBaseColl[i] != item)
					order = Math.Max(order, m_HypsographyBaseColl[i].Order);
			}
			item.Order = order + 1;
			RefreshData();
			// The grid was just rebuilt, so the row is looked up again to move the selection onto
			// the item.
			lisItemColl.Row = GetRowForItem(item).Index;
		}

		/// <summary>
		/// Posune výškopis v pořadí o step míst (kolekce je po zobrazení seřazená podle pořadí)
		/// </summary>
		private void Move(HypsographyBase item, int step)
		{
			// Only the sign of step is used. When PositionUp or PositionDown reports that nothing
			// moved, for example at either end of the list, the grid is left untouched.
			if (!(step < 0 ? m_HypsographyBaseColl.PositionUp(item) : m_HypsographyBaseColl.PositionDown(item)))
				return;
			RefreshData();
			lisItemColl.Row = GetRowForItem(item).Index;
		}

		/// <summary>
		/// Provede akci s čekacím kurzorem; chybu oznámí
		/// </summary>
		private void Run(string caption, MethodInvoker action)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// Any exception, including the InvalidOperationException from Import, is shown
				// with the caption, and the cursor is reset on both paths.
				action();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor = Cursors.Default;
		}

		#endregion

		#region Aktualizace seznamu

		/// <summary>
		/// Obnoví zobrazená data; procházení kolekce ji zároveň seřadí podle pořadí
		/// </summary>
		public void RefreshData()
		{
			this.Enabled = (m_HypsographyBaseColl != null);
			// Keeps only the header row; ShowItemInList then adds one row per item in the order
			// the collection enumerates them.
			lisItemColl.Rows.Count = 1;
			if (m_HypsographyBaseColl != null)
			{
				foreach (HypsographyBase item in m_HypsographyBaseColl)
					ShowItemInList(item);
			}
			ShowButtons();
		}

		/// <summary>
		/// Aktualizuje stavy příkazů
		/// </summary>
		private void ShowButtons()
		{
			HypsographyBase item = GetCurrentItem();
			HypsographyImport.Enabled = HypsographyFileConvert.Enabled = HypsographyFileAttach.Enabled = (m_HypsographyBaseColl != null);
			HypsographyExport.Enabled = HypsographyRemove.Enabled = (item != null);
			// The first data row is Rows.Fixed, so it cannot move up; likewise the last row,
			// Rows.Count - 1, cannot move down.
			HypsographyUp.Enabled = (item != null && lisItemColl.Row > lisItemColl.Rows.Fixed);
			HypsographyDown.Enabled = (item != null && lisItemColl.Row < lisItemColl.Rows.Count - 1);
		}

		/// <summary>
		/// Zobrazí výškopis v seznamu (přidá řádek, pokud v seznamu není)
		/// </summary>
		private void ShowItemInList(HypsographyBase item)
		{
			Row gridRow = GetRowForItem(item);
			if (gridRow == null)
			{
				// A new empty row is linked to its item through UserData, which GetRowForItem and
				// GetCurrentItem rely on.
				gridRow = lisItemColl.AddItem(new object[0]);
				gridRow.UserData = item;
			}
			RectangleF bounds = item.Bounds;
			HypsographyFile file = item as HypsographyFile;
			gridRow["order"] = item.Order;
			gridRow["name"] = item.Name;
			gridRow["type"] = item.TypeAsString;
			gridRow["hypsographyType"] = item.HypsographyType;
			gridRow["enabled"] = item.Enabled;
			// Top and Bottom are ordered with Min and Max because attached files store a negative
			// height, which makes Top the greater Y value.
			gridRow["bounds"] = string.Format("X: {0:0.##} – {1:0.##}; Y: {2:0.##} – {3:0.##}; buňka {4:0.##}",
				bounds.Left, bounds.Right, Math.Min(bounds.Top, bounds.Bottom), Math.Max(bounds.Top, bounds.Bottom), item.CellSize.Width);
			gridRow["detail"] = (file != null) ? file.FileName : item.ToString();
		}

		/// <summary>
		/// Vrátí výškopis na aktuálním řádku seznamu
		/// </summary>
		private HypsographyBase GetCurrentItem()
		{
			// Row can be -1 or the header row, and neither one holds an item.
			if (lisItemColl.Row >= lisItemColl.Rows.Fixed && lisItemColl.Row < lisItemColl.Rows.Count)
				return lisItemColl.Rows[lisItemColl.Row].UserData as HypsographyBase;
			return null;
		}

		/// <summary>
		/// Najde řádek seznamu pro daný výškopis
		/// </summary>
		private Row GetRowForItem(HypsographyBase item)
		{
			// Scans rows linearly and compares by reference; the header row's UserData is null, so
			// it never matches an item.
			foreach (Row r in lisItemColl.Rows)
			{
				if (r.UserData == item)
					return r;
			}
			return null;
		}

		#endregion

		#region Manipulace s gridem

		/// <summary>
		/// Zápis názvu, druhu (normální / přičítací) a použití výškopisu ze seznamu
		/// </summary>
		private void lisItemColl_AfterEdit(object sender, RowColEventArgs e)
		{
			// Rows without an item, such as the header row, are ignored.
			HypsographyBase item = lisItemColl.Rows[e.Row].UserData as HypsographyBase;
			if (item == null)
				return;
			object value = lisItemColl.Rows[e.Row][e.Col];
			switch (lisItemColl.Cols[e.Col].Name)
			{
				// Only the editable columns are handled. A value of the wrong type leaves the type
				// unchanged, while a non-bool in the "enabled" column sets Enabled to false.
				case "name": item.Name = Convert.ToString(value); break;
				case "hypsographyType": if (value is HypsographyTypeEnum) item.HypsographyType = (HypsographyTypeEnum)value; break;
				case "enabled": item.Enabled = (value is bool) && (bool)value; break;
			}
			// Rewrites the whole row from the item so the grid shows what the item actually holds
			// after its setters ran.
			ShowItemInList(item);
		}

		private void lisItemColl_RowColChange(object sender, EventArgs e)
		{
			ShowButtons();
		}

		/// <summary>
		/// Delete odstraňuje vybraný výškopis
		/// </summary>
		private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == 0 && e.KeyCode == Keys.Delete)
				HypsographyRemove.PerformClick();
		}

		#endregion
	}
}
