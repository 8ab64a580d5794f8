/*
 * Shows a project's dust groups in a flex grid and lets the user edit them. Each data row stores
 * its DustGroup in UserData, and every lookup from row to group (and back, by reference) depends
 * on that link. Toolbar commands and the Insert and Delete keys load, save, add and remove groups.
 * The name can be edited in the cell, while the "..." button opens a dialog for the group's
 * elements. Setting Project binds the collection and subscribes to its change event, which
 * rebuilds the grid through RefreshData.
 */
namespace GALMEZA.Symos97.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for uscDustGroupCollEdit.
	/// </summary>
	public class uscDustGroupCollEdit : System.Windows.Forms.UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Set through Project; removals go through it rather than through the collection, and its
		/// change event triggers a refresh.
		/// </summary>
		private GALMEZA.Symos97.Base.Project				m_Project;
		/// <summary>
		/// Taken from the project; while null, RefreshData disables the whole control and
		/// ShowButtons disables load, save and add.
		/// </summary>
		private GALMEZA.Symos97.Base.DustGroupColl			m_DustGroupColl;

		private System.Windows.Forms.Label label1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink2;
		private C1.Win.C1Command.C1Command DustGroupCollLoad;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1Command DustGroupCollSave;
		private C1.Win.C1Command.C1CommandLink c1CommandLink3;
		private C1.Win.C1Command.C1Command DustGroupAdd;
		private C1.Win.C1Command.C1CommandLink c1CommandLink4;
		private C1.Win.C1Command.C1Command DustGroupRemove;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1FlexGrid.C1FlexGrid lisDustGroupColl;
		private System.Windows.Forms.ContextMenuStrip mnuFlexGridCopy;
		private System.Windows.Forms.ToolStripMenuItem Copy;
		private System.Windows.Forms.ToolStripMenuItem CopyAll;
		private System.ComponentModel.IContainer components;

		#endregion Private

		#region Public

		/// <summary>
		/// Konstrukrtor
		/// </summary>
		public uscDustGroupCollEdit()
		{
			InitializeComponent();
			
			// Clears the designer's columns so that the two added below become columns 0 (name)
			// and 1 (description), and keeps only the header row, so data rows start at index 1.
			lisDustGroupColl.Cols.Count = 0;
			lisDustGroupColl.Rows.Count =1;

			lisDustGroupColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			lisDustGroupColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			lisDustGroupColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			lisDustGroupColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			lisDustGroupColl.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.Always;

			lisDustGroupColl.Styles.Focus.Border.Width = 2;
			lisDustGroupColl.Styles.Focus.Border.Color = System.Drawing.Color.Red;
			lisDustGroupColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
			lisDustGroupColl.Styles.Focus.BackColor = SystemColors.Highlight;
			lisDustGroupColl.Styles.Focus.ForeColor = SystemColors.HighlightText;

			//Prazdne misto grid nastavim na tu barvu jako dlazdice
			lisDustGroupColl.Styles.EmptyArea.BackColor = SystemColors.Window;

			C1.Win.C1FlexGrid.Column flxCol;
			flxCol = lisDustGroupColl.Cols.Add();
			// The names "name" and "description" are used by ShowItemInList to fill cells, and
			// AfterEdit compares the upper-cased name with "NAME".
			flxCol.Name = "name";
			flxCol.Caption = "Název";
			flxCol.DataType = typeof(string);
	
			flxCol = lisDustGroupColl.Cols.Add();
			flxCol.Name = "description";
			flxCol.Caption = "Prachové elementy [Průměr [mm]; Zastoupení [%/100]]";
			flxCol.DataType = typeof(string);
			// ComboList "..." together with ShowButtons Always gives every description cell a
			// button, whose click raises CellButtonClick to open the edit dialog.
			flxCol.ComboList = "...";

			// At this point m_DustGroupColl is still null, so this call disables the control until
			// Project is set.
			RefreshData();
		}
		#endregion Public
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscDustGroupCollEdit));
			this.label1 = new System.Windows.Forms.Label();
			this.lisDustGroupColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.DustGroupCollLoad = new C1.Win.C1Command.C1Command();
			this.DustGroupCollSave = new C1.Win.C1Command.C1Command();
			this.DustGroupAdd = new C1.Win.C1Command.C1Command();
			this.DustGroupRemove = new C1.Win.C1Command.C1Command();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
			this.panel2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.lisDustGroupColl)).BeginInit();
			this.mnuFlexGridCopy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(138, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Seznam prachových skupin";
			// 
			// lisDustGroupColl
			// 
			this.lisDustGroupColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisDustGroupColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisDustGroupColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lisDustGroupColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisDustGroupColl.ColumnInfo = "1,0,0,0,0,85,Columns:";
			this.lisDustGroupColl.ContextMenuStrip = this.mnuFlexGridCopy;
			this.lisDustGroupColl.ExtendLastCol = true;
			this.lisDustGroupColl.Location = new System.Drawing.Point(8, 24);
			this.lisDustGroupColl.Name = "lisDustGroupColl";
			this.lisDustGroupColl.Rows.DefaultSize = 17;
			this.lisDustGroupColl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.lisDustGroupColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.lisDustGroupColl.Size = new System.Drawing.Size(352, 104);
			this.lisDustGroupColl.StyleInfo = resources.GetString("lisDustGroupColl.StyleInfo");
			this.lisDustGroupColl.TabIndex = 1;
			this.lisDustGroupColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisDustGroupColl_AfterEdit);
			this.lisDustGroupColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisDustGroupColl_CellButtonClick);
			this.lisDustGroupColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisDustGroupColl_KeyDown);
			// 
			// mnuFlexGridCopy
			// 
			this.mnuFlexGridCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy,
            this.CopyAll});
			this.mnuFlexGridCopy.Name = "mnuFlexGridCopy";
			this.mnuFlexGridCopy.Size = new System.Drawing.Size(187, 48);
			this.mnuFlexGridCopy.Opening += new System.ComponentModel.CancelEventHandler(this.mnuFlexGridCopy_Opening);
			// 
			// Copy
			// 
			this.Copy.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Copy;
			this.Copy.ImageTransparentColor = System.Drawing.Color.Black;
			this.Copy.Name = "Copy";
			this.Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.Copy.Size = new System.Drawing.Size(186, 22);
			this.Copy.Text = "&Kopírovat";
			this.Copy.Click += new System.EventHandler(this.Copy_Click);
			// 
			// CopyAll
			// 
			this.CopyAll.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.CopyAll;
			this.CopyAll.ImageTransparentColor = System.Drawing.Color.Black;
			this.CopyAll.Name = "CopyAll";
			this.CopyAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.CopyAll.Size = new System.Drawing.Size(186, 22);
			this.CopyAll.Text = "Kopírovat &vše";
			this.CopyAll.Click += new System.EventHandler(this.CopyAll_Click);
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.DustGroupCollLoad);
			this.c1CommandHolder1.Commands.Add(this.DustGroupCollSave);
			this.c1CommandHolder1.Commands.Add(this.DustGroupAdd);
			this.c1CommandHolder1.Commands.Add(this.DustGroupRemove);
			this.c1CommandHolder1.Owner = this;
			// 
			// DustGroupCollLoad
			// 
			this.DustGroupCollLoad.Icon = ((System.Drawing.Icon)(resources.GetObject("DustGroupCollLoad.Icon")));
			this.DustGroupCollLoad.Name = "DustGroupCollLoad";
			this.DustGroupCollLoad.Text = "Otevřít seznam prachových skupin…";
			this.DustGroupCollLoad.Click += new C1.Win.C1Command.ClickEventHandler(this.DustGroupCollLoad_Click);
			// 
			// DustGroupCollSave
			// 
			this.DustGroupCollSave.Icon = ((System.Drawing.Icon)(resources.GetObject("DustGroupCollSave.Icon")));
			this.DustGroupCollSave.Name = "DustGroupCollSave";
			this.DustGroupCollSave.Text = "Uložit seznam prachových skupin…";
			this.DustGroupCollSave.Click += new C1.Win.C1Command.ClickEventHandler(this.DustGroupCollSave_Click);
			// 
			// DustGroupAdd
			// 
			this.DustGroupAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("DustGroupAdd.Icon")));
			this.DustGroupAdd.Name = "DustGroupAdd";
			this.DustGroupAdd.Text = "Přidat novou prachovou skupinu (Insert)";
			this.DustGroupAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.DustGroupAdd_Click);
			// 
			// DustGroupRemove
			// 
			this.DustGroupRemove.Icon = ((System.Drawing.Icon)(resources.GetObject("DustGroupRemove.Icon")));
			this.DustGroupRemove.Name = "DustGroupRemove";
			this.DustGroupRemove.Text = "Odstranit prachovou skupinu… (Delete)";
			this.DustGroupRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.DustGroupRemove_Click);
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.AutoSize = false;
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink2,
            this.c1CommandLink1,
            this.c1CommandLink3,
            this.c1CommandLink4});
			this.c1ToolBar1.Cursor = System.Windows.Forms.Cursors.Default;
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.Size = new System.Drawing.Size(104, 24);
			this.c1ToolBar1.Text = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1CommandLink2
			// 
			this.c1CommandLink2.Command = this.DustGroupCollLoad;
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Command = this.DustGroupCollSave;
			// 
			// c1CommandLink3
			// 
			this.c1CommandLink3.Command = this.DustGroupAdd;
			this.c1CommandLink3.Delimiter = true;
			// 
			// c1CommandLink4
			// 
			this.c1CommandLink4.Command = this.DustGroupRemove;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(261, 131);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(104, 24);
			this.panel2.TabIndex = 2;
			// 
			// uscDustGroupCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(360, 144);
			this.Controls.Add(this.lisDustGroupColl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label1);
			this.Name = "uscDustGroupCollEdit";
			this.Size = new System.Drawing.Size(368, 160);
			((System.ComponentModel.ISupportInitialize)(this.lisDustGroupColl)).EndInit();
			this.mnuFlexGridCopy.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Nacteni seznamu skupin
		/// </summary>
		private void DustGroupCollLoad_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			// The second filter accepts any extension, so files in the older format can also be
			// picked.
			dlgOpen.Filter = "Prachové skupiny (*.dgc)|*.dgc|Soubor ve formátu Symos'97 v.2003 (*.*)|*.*";
			dlgOpen.DefaultExt = "dgc";
			dlgOpen.FilterIndex = 0;
			dlgOpen.CheckPathExists = true;
			dlgOpen.RestoreDirectory = false;
			dlgOpen.ValidateNames = true;

			if (dlgOpen.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;

				try
				{
					// Loads into the existing collection object; the grid keeps referring to the
					// same collection.
					m_DustGroupColl.Load(dlgOpen.FileName);
				}
				catch(Exception ex)
				{
					// The error is shown and execution continues, so the grid is still refreshed
					// from whatever the collection holds afterwards.
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				this.RefreshData();
				this.ShowButtons();
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Ulozeni seznamu skupin
		/// </summary>
		private void DustGroupCollSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			SaveFileDialog dlgSave = new SaveFileDialog();
			dlgSave.Filter = "Prachové skupiny (*.dgc)|*.dgc";
			dlgSave.DefaultExt = "dgc";
			dlgSave.FilterIndex = 0;
			dlgSave.OverwritePrompt = true;
			dlgSave.CheckPathExists = true;
			dlgSave.RestoreDirectory = false;
			dlgSave.ValidateNames = true;

			if (dlgSave.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// The Save command is enabled only while the collection has at least one group
					// (see ShowButtons).
					m_DustGroupColl.Save(dlgSave.FileName);
				}
				catch(Exception ex)
				{
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Pridani skupiny
		/// </summary>
		private void DustGroupAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The collection creates the group; passing moveCursor true appends its row and starts
			// editing its name cell at once.
			GALMEZA.Symos97.Base.DustGroup item = m_DustGroupColl.Add();
			ShowItemInList(item, true);
			ShowButtons();
		}

		/// <summary>
		/// Odstraneni skupiny
		/// </summary>
		private void DustGroupRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			GALMEZA.Symos97.Base.DustGroup item = this.GetCurrentItem();
			if (item != null)
			{
				//Pokud skupina nema element, pak se to ani nepta
				if (item.Count==0 || MessageBox.Show(this, "Opravdu chcete odstranit vybranou prachovou skupinu?", "Zrušit prachovou skupinu",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Ends any cell edit before its row is removed.
					lisDustGroupColl.FinishEditing(false);
					m_Project.Remove(item);
					// The row is found again by reference because its index is not kept.
					lisDustGroupColl.Rows.Remove(GetRowForItem(item));
					ShowButtons();
				}
			}
		}

		#region Zkopírování hodnot do clipboardu
		private void CopyAll_Click(object sender, EventArgs e)
		{
			//Zkopírují se všechny řádky gridu do clipboardu pomocí události gridu
			try
			{
				//Zkopírují se všechny řádky gridu do clipboardu pomocí události gridu
				string strData = C2Extenders.C1FlxGridExtender.CopyAllDataDisplay(this.lisDustGroupColl, false);

				// An empty or null result clears the clipboard instead of leaving its previous
				// content there.
				if (string.IsNullOrEmpty(strData))
				{
					//Data nezkopírovány, clipboard vyčištěn, nebo byla chyba
					Clipboard.Clear();					
				}
				else
				{
					Clipboard.SetText(strData, TextDataFormat.UnicodeText);
				}
			}
			catch(Exception Error)
			{
				MessageBox.Show(Error.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			//Zkopírují se vybrané řádky gridu do clipboardu pomocí události gridu
			try
			{
				//Zkopírují se vybrané řádky gridu do clipboardu pomocí události gridu
				string strData = C2Extenders.C1FlxGridExtender.CopyDataDisplay(this.lisDustGroupColl);

				if (string.IsNullOrEmpty(strData))
				{
					//Data nezkopírovány, clipboard vyčištěn, nebo byla chyba
					Clipboard.Clear();					
				}
				else
				{
					Clipboard.SetText(strData, TextDataFormat.UnicodeText);
				}
			}
			catch(Exception Error)
			{
				MessageBox.Show(Error.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mnuFlexGridCopy_Opening(object sender, CancelEventArgs e)
		{
			//Volba pro kopírování je povolena, pokud jsou v gridu nějaké řádky
			mnuFlexGridCopy.Enabled = (this.lisDustGroupColl.Rows.Count > this.lisDustGroupColl.Rows.Fixed);
		}
		#endregion

		#region Aktualizace listu a toolbar
		/// <summary>
		/// refresh listu
		/// </summary>
		public void RefreshData()
		{
			// A null collection disables the whole control; the buttons are still updated below.
			if (this.m_DustGroupColl == null)
			{
				this.Enabled = false;
			}
			else
			{
				this.Enabled = true;
				lisDustGroupColl.BeginInit();
				// Drops all data rows, so GetRowForItem finds nothing and each group below gets a
				// new row, in collection order.
				lisDustGroupColl.Rows.Count = 1;
				foreach(GALMEZA.Symos97.Base.DustGroup item in m_DustGroupColl)
				{
					ShowItemInList(item, false);
				}
				// Sizes the name column to its content, with 10 as extra space.
				lisDustGroupColl.AutoSizeCol(0, 10);
				lisDustGroupColl.EndInit();

				lisDustGroupColl.Refresh();
			}
			ShowButtons();
		}

		/// <summary>
		/// aktualizuje stavy tlacitek
		/// </summary>
		private void ShowButtons()
		{
			this.DustGroupCollLoad.Enabled = (m_DustGroupColl != null);
			// Saving an empty collection is not offered.
			this.DustGroupCollSave.Enabled = (m_DustGroupColl != null) && (m_DustGroupColl.Count > 0);
			this.DustGroupAdd.Enabled  = (m_DustGroupColl != null);
			// Enabled only when the cursor is on a data row; it does not check m_DustGroupColl.
			this.DustGroupRemove.Enabled = (lisDustGroupColl.Row >= lisDustGroupColl.Rows.Fixed);

		}
		#endregion

		#region Pomocné metody
		/// <summary>
		/// Vrati skupinu na aktualnim radku listu
		/// </summary>
		private GALMEZA.Symos97.Base.DustGroup GetCurrentItem()
		{
			GALMEZA.Symos97.Base.DustGroup retVal = null;

			// Row is -1 when nothing is selected; the header row has no UserData, so the cast
			// yields null there too.
			if (lisDustGroupColl.Row >= 0)
			{
				retVal = lisDustGroupColl.Rows[lisDustGroupColl.Row].UserData as GALMEZA.Symos97.Base.DustGroup;
			}
			return retVal;
		}

		/// <summary>
		/// Najde odpovidajici zaznam v list pro danou skupinu
		/// </summary>
		private C1.Win.C1FlexGrid.Row GetRowForItem(GALMEZA.Symos97.Base.DustGroup item)
		{
			// Linear search by reference over all rows, header included; rows without a DustGroup
			// are skipped.
			foreach(C1.Win.C1FlexGrid.Row r in lisDustGroupColl.Rows)
			{
				GALMEZA.Symos97.Base.DustGroup dustGroup = r.UserData as GALMEZA.Symos97.Base.DustGroup;
				if (dustGroup != null && dustGroup == item)
				{
					return r;
				}
			}

			return null;
		}

		/// <summary>
		/// Zobrazi danou skupinu v listu
		/// </summary>
		private void ShowItemInList(GALMEZA.Symos97.Base.DustGroup item, bool moveCursor)
		{
			C1.Win.C1FlexGrid.Row gridRow = null;

			//Pokud existuje, najde se
			gridRow = GetRowForItem(item);

			//Pokud neexistuje, pridam novy radek
			if (gridRow == null)
			{
				// Appends a row with empty name and description cells; the UserData link set next
				// is what the other helpers rely on.
				gridRow = lisDustGroupColl.AddItem(string.Empty,string.Empty);
				gridRow.UserData = item;
			}
			//aktualizace dat o dane skupine v gridu.
			gridRow["name"] = item.Name;
			// The description shown is the group's ToString text; it is refreshed here but never
			// written back from the grid.
			gridRow["description"] = item.ToString();

			//A presunu kurzor na danou skupinu v listu
			if (moveCursor)
			{
				// Column 0 is the name column, so a newly added group opens with its name ready
				// for typing.
				lisDustGroupColl.StartEditing(gridRow.Index,0);	//Name
			}
		}
		#endregion

		#region Manipulace z grideme
		/// <summary>
		/// lisDustGroupColl - zachytavam keydown, Insert pridava a Delete odstranuje skupinu
		/// </summary>
		private void lisDustGroupColl_KeyDown(object sender, KeyEventArgs e)
		{
			//Jen pokud neni rozsireni klavesove - jinaka nedelam nic
			if (e.Modifiers == 0)
			{
				// Insert and Delete are routed through the command objects, so they follow the
				// same handlers as the toolbar buttons.
				switch (e.KeyCode)
				{
					case Keys.Insert:
						this.DustGroupAdd.PerformClick();
						break;
					case Keys.Delete:
						this.DustGroupRemove.PerformClick();
						break;
				}
			}
		}

		/// <summary>
		/// Provadim update hodnot v grid na base
		/// </summary>
		private void lisDustGroupColl_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Only edits in the name column are written back to the group.
			string colName = lisDustGroupColl.Cols[e.Col].Name.ToUpper();

			if (colName == "NAME")
			{
				GALMEZA.Symos97.Base.DustGroup item;
				item = lisDustGroupColl.Rows[e.Row].UserData as GALMEZA.Symos97.Base.DustGroup;

				if (item != null)
				{
					// Convert.ToString turns a null cell value into an empty string, so the name
					// becomes empty rather than null.
					item.Name = Convert.ToString(lisDustGroupColl.Rows[e.Row]["name"]);
				}
			}			
		}

		/// <summary>
		/// Klik na tlacitko v sloupci "..." - otevironi frm pro editaci
		/// </summary>
		private void lisDustGroupColl_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Uses the cursor row rather than e.Row; a row with no DustGroup does nothing.
			GALMEZA.Symos97.Base.DustGroup item = this.GetCurrentItem();
			if (item != null)
			{
				frmDustGroupEdit frm = new frmDustGroupEdit(item);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					// After OK, only this row is redrawn so that its description shows the edited
					// elements.
					ShowItemInList(item, false);
				}
			}
		}
		#endregion

		#region IProjectEdit Members

		/// <summary>
		/// Nastavi projekt
		/// </summary>
		public GALMEZA.Symos97.Base.Project Project
		{
			set
			{
				// A null project sets the collection to null, and the following RefreshData then
				// disables the control.
				m_Project = value;

				if (m_Project != null)
				{
					m_DustGroupColl = m_Project.DustGroupColl;
					// Each non-null assignment adds a handler to the new project's event.
					m_Project.OnDustGroupCollChanged += new GALMEZA.Symos97.Base.Project.DustGroupCollChangedCallBack(m_Project_OnDustGroupCollChanged);
				}
				else
				{
					m_DustGroupColl = null;
				}
				this.RefreshData();
			}
			get
			{
				return m_Project;
			}
		}

		private void m_Project_OnDustGroupCollChanged(object sender, GALMEZA.Symos97.Base.DustGroupColl dustGroupColl)
		{
			// Rebuilds the grid from m_DustGroupColl; the collection argument is not read.
			this.RefreshData();
		}
		#endregion
	}
}
