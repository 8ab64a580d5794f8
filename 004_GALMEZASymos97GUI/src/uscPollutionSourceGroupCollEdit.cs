/*
 * A grid editor for the project's pollution source groups, with one row per group and the group
 * object stored in the row's UserData, which is how rows and groups are matched. Setting Project
 * picks up the project's group collection and RefreshData rebuilds every row from it. The Add and
 * Remove commands work from the toolbar, the context menu and the Insert and Delete keys; each
 * change goes through the collection or the project, then ShowItemInList and ShowButtons update
 * the rows, command states and count. Cell edits are written back to the group in AfterEdit, where
 * an identifier is checked for uniqueness before it is accepted.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Seznam skupin zdrojů znečištění projektu: přidání, odstranění a přejmenování (označení a popis) v seznamu
	/// </summary>
	public class uscPollutionSourceGroupCollEdit : UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Project whose groups are shown; null leaves the control disabled.
		/// </summary>
		private Project m_Project;
		/// <summary>
		/// Cached group collection of m_Project, kept null whenever m_Project is null; every
		/// command and ShowButtons test this field rather than the project.
		/// </summary>
		private PollutionSourceGroupColl m_PollutionSourceGroupColl;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labCount;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1Command PollutionSourceGroupAdd;
		private C1.Win.C1Command.C1Command PollutionSourceGroupRemove;
		private System.ComponentModel.IContainer components = null;

		#endregion Private

		/// <summary>
		/// Konstruktor
		/// </summary>
		public uscPollutionSourceGroupCollEdit()
		{
			InitializeComponent();

			// Drops the designer's columns and leaves a single row, the header, which
			// GetCurrentItem excludes through Rows.Fixed.
			lisItemColl.Cols.Count = 0;
			lisItemColl.Rows.Count = 1;
			Column col = lisItemColl.Cols.Add();
			// The column names "id" and "description" are looked up by ShowItemInList and
			// lisItemColl_AfterEdit, so renaming one means changing them too.
			col.Name = "id";
			col.Caption = "Označení";
			col.DataType = typeof(string);
			col.Width = 80;
			col = lisItemColl.Cols.Add();
			col.Name = "description";
			col.Caption = "Popis";
			col.DataType = typeof(string);

			// With no project yet this disables the control and shows a count of 0.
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
			this.labCount = new System.Windows.Forms.Label();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.PollutionSourceGroupAdd = new C1.Win.C1Command.C1Command();
			this.PollutionSourceGroupRemove = new C1.Win.C1Command.C1Command();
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
			this.label1.Text = "Seznam skupin zdrojů znečištění";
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
			this.lisItemColl.Size = new System.Drawing.Size(200, 56);
			this.lisItemColl.TabIndex = 1;
			this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
			this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(56, 83);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(152, 25);
			this.panel2.TabIndex = 2;
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.PollutionSourceGroupAdd),
            new C1.Win.C1Command.C1CommandLink(this.PollutionSourceGroupRemove)});
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.PollutionSourceGroupAdd),
            new C1.Win.C1Command.C1CommandLink(this.PollutionSourceGroupRemove)});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.PollutionSourceGroupAdd);
			this.c1CommandHolder1.Commands.Add(this.PollutionSourceGroupRemove);
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisItemColl, this.c1ContextMenu1);
			// 
			// PollutionSourceGroupAdd
			// 
			this.PollutionSourceGroupAdd.Name = "PollutionSourceGroupAdd";
			this.PollutionSourceGroupAdd.Text = "Přidat";
			this.PollutionSourceGroupAdd.ToolTipText = "Přidat novou skupinu zdrojů znečištění (Insert)";
			this.PollutionSourceGroupAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.PollutionSourceGroupAdd_Click);
			// 
			// PollutionSourceGroupRemove
			// 
			this.PollutionSourceGroupRemove.Name = "PollutionSourceGroupRemove";
			this.PollutionSourceGroupRemove.Text = "Odstranit…";
			this.PollutionSourceGroupRemove.ToolTipText = "Odstranit vybranou skupinu zdrojů znečištění (Delete)";
			this.PollutionSourceGroupRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.PollutionSourceGroupRemove_Click);
			// 
			// labCount
			// 
			this.labCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labCount.AutoSize = true;
			this.labCount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.labCount.Location = new System.Drawing.Point(5, 88);
			this.labCount.Name = "labCount";
			this.labCount.Text = "Počet: 0";
			// 
			// uscPollutionSourceGroupCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(200, 112);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.labCount);
			this.Name = "uscPollutionSourceGroupCollEdit";
			this.Size = new System.Drawing.Size(216, 112);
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
				// Switching projects replaces the collection before the rebuild, so no row keeps a
				// group from the previous project.
				m_PollutionSourceGroupColl = (m_Project != null) ? m_Project.PollutionSourceGroupColl : null;
				this.RefreshData();
			}
		}

		#endregion

		#region Příkazy

		/// <summary>
		/// Přidání skupiny s nejmenším volným číselným označením; popis se doplní v seznamu
		/// </summary>
		private void PollutionSourceGroupAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Finds the smallest positive integer not used as an identifier, comparing
			// invariant-culture strings through the indexer; for identifiers "1", "2", "4" it
			// probes "1" and "2", finds "3" free and uses it, and non-numeric identifiers such as
			// "A" never match.
			int id = 1;
			while (m_PollutionSourceGroupColl[id.ToString(CultureInfo.InvariantCulture)] != null)
				id++;
			PollutionSourceGroup item = m_PollutionSourceGroupColl.Add(id.ToString(CultureInfo.InvariantCulture), "Nová skupina");
			// Reports the new group to the project as added or changed data.
			m_Project.AddOrChangedData(item);
			// Moves the cursor to the new row so its description can be typed straight away.
			ShowItemInList(item, true);
			// Runs after the cursor moves, so Remove becomes enabled for the new row and the count
			// includes it.
			ShowButtons();
		}

		/// <summary>
		/// Odstranění vybrané skupiny z projektu (zdroje skupiny zůstanou bez skupiny)
		/// </summary>
		private void PollutionSourceGroupRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			PollutionSourceGroup item = GetCurrentItem();
			// No group under the cursor, or an answer other than Yes, leaves everything as it was.
			if (item != null && MessageBox.Show(this, "Opravdu chcete odstranit vybranou skupinu zdrojů znečištění?\nZdroje ve skupině zůstanou bez skupiny.",
				"Zrušit skupinu zdrojů znečištění", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Closes any open cell editor before its row is removed.
				lisItemColl.FinishEditing(true);
				// Projekt odebere skupinu i ze zdrojů a ohlásí OnPollutionSourceGroupRemoved
				m_Project.Remove(item);
				// The row is found by the group reference it still holds in UserData after the
				// project has dropped the group.
				lisItemColl.Rows.Remove(GetRowForItem(item));
				ShowButtons();
			}
		}

		#endregion

		#region Aktualizace seznamu

		/// <summary>
		/// Obnoví zobrazená data
		/// </summary>
		public void RefreshData()
		{
			// Clearing back to the header row means GetRowForItem finds no row in the loop below,
			// so each group gets a fresh row.
			this.Enabled = (m_PollutionSourceGroupColl != null);
			lisItemColl.Rows.Count = 1;
			if (m_PollutionSourceGroupColl != null)
			{
				foreach (PollutionSourceGroup item in m_PollutionSourceGroupColl)
					ShowItemInList(item, false);
			}
			ShowButtons();
		}

		/// <summary>
		/// Aktualizuje stavy příkazů a počet skupin
		/// </summary>
		private void ShowButtons()
		{
			PollutionSourceGroupAdd.Enabled = (m_PollutionSourceGroupColl != null);
			PollutionSourceGroupRemove.Enabled = (GetCurrentItem() != null);
			// The count comes from the collection, not from the number of grid rows.
			labCount.Text = string.Format("Počet: {0}", (m_PollutionSourceGroupColl != null) ? m_PollutionSourceGroupColl.Count : 0);
		}

		/// <summary>
		/// Zobrazí skupinu v seznamu (přidá řádek, pokud v seznamu není)
		/// </summary>
		private void ShowItemInList(PollutionSourceGroup item, bool moveCursor)
		{
			// Reuses the group's row if it has one; otherwise it appends a blank row and tags it
			// with the group.
			Row gridRow = GetRowForItem(item);
			if (gridRow == null)
			{
				gridRow = lisItemColl.AddItem(new object[] { string.Empty, string.Empty });
				gridRow.UserData = item;
			}
			// Cells are always rewritten from the group, so a rejected identifier edit shows the
			// old value again.
			gridRow["id"] = item.Id;
			gridRow["description"] = item.Description;
			if (moveCursor)
				lisItemColl.Row = gridRow.Index;
		}

		/// <summary>
		/// Vrátí skupinu na aktuálním řádku seznamu
		/// </summary>
		private PollutionSourceGroup GetCurrentItem()
		{
			// Row is -1 when nothing is selected and 0 on the header, and both give null.
			if (lisItemColl.Row >= lisItemColl.Rows.Fixed && lisItemColl.Row < lisItemColl.Rows.Count)
				return lisItemColl.Rows[lisItemColl.Row].UserData as PollutionSourceGroup;
			return null;
		}

		/// <summary>
		/// Najde řádek seznamu pro danou skupinu
		/// </summary>
		private Row GetRowForItem(PollutionSourceGroup item)
		{
			// Linear search comparing the stored UserData reference with the group.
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
		/// Zápis označení nebo popisu skupiny ze seznamu; prázdné nebo již použité označení se odmítne
		/// </summary>
		private void lisItemColl_AfterEdit(object sender, RowColEventArgs e)
		{
			// Rows without a group in UserData are ignored.
			PollutionSourceGroup item = lisItemColl.Rows[e.Row].UserData as PollutionSourceGroup;
			if (item == null)
				return;
			// A cleared cell gives null, which Convert.ToString turns into an empty string;
			// surrounding spaces are removed.
			string value = Convert.ToString(lisItemColl.Rows[e.Row][e.Col]).Trim();
			if (lisItemColl.Cols[e.Col].Name == "id")
			{
				PollutionSourceGroup other = m_PollutionSourceGroupColl[value];
				// An identifier is refused if it is empty or belongs to another group; with groups
				// "1" and "2", renaming group 1 to "2" is refused, while " 1 " trims to "1", finds
				// group 1 itself and is accepted.
				if (value.Length == 0 || (other != null && other != item))
					MessageBox.Show(this, string.Format("Označení skupiny \"{0}\" je prázdné nebo již použité.", value), "Skupina zdrojů znečištění",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					item.Id = value;
			}
			else
			{
				item.Description = value;
			}
			// Shows the group's actual values again, which also puts back the old identifier after
			// a refusal.
			ShowItemInList(item, false);
			// The project is notified even when the identifier was refused.
			m_Project.AddOrChangedData(item);
		}

		/// <summary>
		/// A cursor move can land on the header or on a group, so the Remove state is recalculated.
		/// </summary>
		private void lisItemColl_RowColChange(object sender, EventArgs e)
		{
			ShowButtons();
		}

		/// <summary>
		/// Insert přidává skupinu, Delete odstraňuje vybranou
		/// </summary>
		private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only unmodified keys are handled, and they run through the same command handlers as
			// the toolbar.
			if (e.Modifiers == 0 && e.KeyCode == Keys.Insert)
				PollutionSourceGroupAdd.PerformClick();
			else if (e.Modifiers == 0 && e.KeyCode == Keys.Delete)
				PollutionSourceGroupRemove.PerformClick();
		}

		#endregion
	}
}
