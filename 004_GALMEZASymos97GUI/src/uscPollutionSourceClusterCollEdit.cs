/*
 * Shows a project's pollution source clusters in a C1FlexGrid, one row per cluster, and lets the
 * user add, edit, delete, import and copy them. Setting Project takes the cluster collection from
 * the project and calls RefreshData, which rebuilds the rows. RefreshData ties each row to its
 * cluster through Row.UserData and then updates the count label and the toolbar buttons. A new row
 * starts with no cluster: the first edit of its type cell creates a linear or irregular cluster
 * and stores it in UserData, and later edits write value and description back to that cluster and
 * report it to the project. Code that fills rows detaches AfterEdit and RowColChange first, so its
 * own cell writes are not handled as user edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using C2Extenders;

using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for uscPollutionSourceClusterCollEdit.
	/// </summary>
	public class uscPollutionSourceClusterCollEdit : System.Windows.Forms.UserControl, IProjectEdit
	{
		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.Panel panel2;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink3;
		private C1.Win.C1Command.C1Command PollutionSourceClusterRemove;
		private C1.Win.C1Command.C1CommandLink c1CommandLink4;
		private C1.Win.C1Command.C1Command PollutionSourceClusterAdd;
		/// <summary>
		/// Project being edited. It is null until the Project setter runs, and while it is null
		/// ShowCount reports a total of 0.
		/// </summary>
		private GALMEZA.Symos97.Base.Project				m_Project=null;
		/// <summary>
		/// Cluster collection of m_Project, kept in step by the Project setter. When it is null,
		/// RefreshData disables the whole control and ShowButtons disables Add and Remove.
		/// </summary>
		private GALMEZA.Symos97.Base.PollutionSourceClusterColl m_PollutionSourceClusterColl = null;
		private System.Windows.Forms.ImageList imageList1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1Command PollutionSourceClusterCollImport;
		private System.Windows.Forms.Label labCount;
		private System.Windows.Forms.ContextMenuStrip mnuFlexGridCopy;
		private System.Windows.Forms.ToolStripMenuItem Copy;
		private System.Windows.Forms.ToolStripMenuItem CopyAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem SelectAll;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Type text for the next new row. The constructor builds the type combo list from it and
		/// Add_Click writes it into the new row. Each type choice on a new row overwrites it, so
		/// the last chosen type is offered again.
		/// </summary>
		private string m_LastNewText = "Nepravidelný";

		public uscPollutionSourceClusterCollEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Redraw stays off while the columns are built, so the grid repaints once after all
			// three exist.
			lisItemColl.Redraw = false;
			// Drops the designer's columns and keeps only the fixed header row, so data rows start
			// at index 1.
			lisItemColl.Cols.Count = 0;
			lisItemColl.Rows.Count = 1;
			lisItemColl.AllowSorting = AllowSortingEnum.None;
			lisItemColl.AllowDragging = AllowDraggingEnum.None;
			lisItemColl.KeyActionEnter = KeyActionEnum.MoveAcross;				// Enterem překládáme doprava
			// With RowRange selection, Selection.TopRow to BottomRow is the block of whole rows
			// that Remove, Copy and ShowCount work on.
			lisItemColl.SelectionMode = SelectionModeEnum.RowRange;
			lisItemColl.Styles.Focus.Border.Width = 2;
			lisItemColl.Styles.Focus.Border.Color = System.Drawing.Color.Red;
			lisItemColl.Styles.Focus.Border.Direction = BorderDirEnum.Horizontal;
			lisItemColl.Styles.Focus.BackColor = System.Drawing.SystemColors.Highlight;
			lisItemColl.Styles.Focus.ForeColor= System.Drawing.SystemColors.HighlightText;
			lisItemColl.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;
			

			// Podrobnosti o položce
			Column col = lisItemColl.Cols.Add();
			// Columns are found by these names in two places. ShowPollutionSourceClusterInList
			// writes row["type"], row["value"] and row["description"], and AfterEdit compares the
			// upper-cased names TYPE, VALUE and DESCRIPTION, so renaming a column means changing
			// both.
			col.Name = "type";
			col.Caption = "Typ";
			col.DataType = typeof(string);
			col.AllowEditing = false;
			// Two combo entries; AfterEdit chooses the cluster kind from the first letter of the
			// chosen entry.
			col.ComboList = m_LastNewText + "|Řadový";
			col.Width = 90;
			
			col = lisItemColl.Cols.Add();
			col.Name = "value";
			col.Caption = "Lg/DelX [m]";
			// Holds Lg for irregular clusters and DelX for linear ones, depending on the kind of
			// cluster on the row.
			col.DataType = typeof(double);

			col = lisItemColl.Cols.Add();
			col.Name = "description";
			col.Caption = "Popis";
			col.DataType = typeof(string);

			lisItemColl.Redraw = true;
			

			// Runs before any Project is set, so the collection is null and the control starts out
			// disabled.
			RefreshData();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscPollutionSourceClusterCollEdit));
			this.label1 = new System.Windows.Forms.Label();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.PollutionSourceClusterCollImport = new C1.Win.C1Command.C1Command();
			this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
			this.PollutionSourceClusterAdd = new C1.Win.C1Command.C1Command();
			this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
			this.PollutionSourceClusterRemove = new C1.Win.C1Command.C1Command();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.labCount = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			this.mnuFlexGridCopy.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(162, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Seznam shluků zdrojů znečištění";
			// 
			// lisItemColl
			// 
			this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.lisItemColl.BorderStyle = ((C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum)(3));
			this.lisItemColl.ColumnInfo = "1,0,0,0,0,85,Columns:";
			this.lisItemColl.ContextMenuStrip = this.mnuFlexGridCopy;
			this.lisItemColl.ExtendLastCol = true;
			this.lisItemColl.Location = new System.Drawing.Point(8, 24);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.Count = 2;
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.Size = new System.Drawing.Size(200, 56);
			this.lisItemColl.TabIndex = 3;
			this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
			this.lisItemColl.SelChange += new System.EventHandler(this.lisItemColl_SelChange);
			this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
			// 
			// mnuFlexGridCopy
			// 
			this.mnuFlexGridCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Copy, this.CopyAll, this.toolStripSeparator1, this.SelectAll });
			this.mnuFlexGridCopy.Name = "mnuFlexGridCopy";
			this.mnuFlexGridCopy.Size = new System.Drawing.Size(190, 76);
			// 
			// Copy
			// 
			this.Copy.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Copy;
			this.Copy.ImageTransparentColor = System.Drawing.Color.Black;
			this.Copy.Name = "Copy";
			this.Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.Copy.Size = new System.Drawing.Size(189, 22);
			this.Copy.Text = "&Kopírovat";
			this.Copy.Click += new System.EventHandler(this.Copy_Click);
			// 
			// CopyAll
			// 
			this.CopyAll.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.CopyAll;
			this.CopyAll.ImageTransparentColor = System.Drawing.Color.Black;
			this.CopyAll.Name = "CopyAll";
			this.CopyAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.CopyAll.Size = new System.Drawing.Size(189, 22);
			this.CopyAll.Text = "Kopírovat &vše";
			this.CopyAll.Click += new System.EventHandler(this.CopyAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
			// 
			// SelectAll
			// 
			this.SelectAll.Name = "SelectAll";
			this.SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.SelectAll.Size = new System.Drawing.Size(189, 22);
			this.SelectAll.Text = "Vybr&at vše";
			this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.c1ToolBar1);
			this.panel2.Location = new System.Drawing.Point(136, 83);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(80, 24);
			this.panel2.TabIndex = 4;
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = null;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink1,
            this.c1CommandLink4,
            this.c1CommandLink3});
			this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.Size = new System.Drawing.Size(75, 24);
			this.c1ToolBar1.Text = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = ((C1.Win.C1Command.VisualStyle)(11));
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Command = this.PollutionSourceClusterCollImport;
			// 
			// PollutionSourceClusterCollImport
			// 
			this.PollutionSourceClusterCollImport.Icon = ((System.Drawing.Icon)(resources.GetObject("PollutionSourceClusterCollImport.Icon")));
			this.PollutionSourceClusterCollImport.Name = "PollutionSourceClusterCollImport";
			this.PollutionSourceClusterCollImport.Text = "Import";
			this.PollutionSourceClusterCollImport.Click += new C1.Win.C1Command.ClickEventHandler(this.PollutionSourceClusterCollImport_Click);
			// 
			// c1CommandLink4
			// 
			this.c1CommandLink4.Command = this.PollutionSourceClusterAdd;
			this.c1CommandLink4.Delimiter = true;
			this.c1CommandLink4.SortOrder = 1;
			// 
			// PollutionSourceClusterAdd
			// 
			this.PollutionSourceClusterAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("PollutionSourceClusterAdd.Icon")));
			this.PollutionSourceClusterAdd.Name = "PollutionSourceClusterAdd";
			this.PollutionSourceClusterAdd.Text = "Přidat nový shluk zdrojů znečištění (Insert)";
			this.PollutionSourceClusterAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.PollutionSourceClusterAdd_Click);
			// 
			// c1CommandLink3
			// 
			this.c1CommandLink3.Command = this.PollutionSourceClusterRemove;
			this.c1CommandLink3.SortOrder = 2;
			// 
			// PollutionSourceClusterRemove
			// 
			this.PollutionSourceClusterRemove.Icon = ((System.Drawing.Icon)(resources.GetObject("PollutionSourceClusterRemove.Icon")));
			this.PollutionSourceClusterRemove.Name = "PollutionSourceClusterRemove";
			this.PollutionSourceClusterRemove.Text = "Odstranit shluk zdrojů znečištění… (Delete)";
			this.PollutionSourceClusterRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.PollutionSourceClusterRemove_Click);
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.PollutionSourceClusterAdd);
			this.c1CommandHolder1.Commands.Add(this.PollutionSourceClusterRemove);
			this.c1CommandHolder1.Commands.Add(this.PollutionSourceClusterCollImport);
			this.c1CommandHolder1.Owner = this;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// labCount
			// 
			this.labCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labCount.AutoSize = true;
			this.labCount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.labCount.Location = new System.Drawing.Point(5, 82);
			this.labCount.Name = "labCount";
			this.labCount.Size = new System.Drawing.Size(47, 13);
			this.labCount.TabIndex = 5;
			this.labCount.Text = "Počet: 0";
			// 
			// uscPollutionSourceClusterCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(200, 112);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.labCount);
			this.Name = "uscPollutionSourceClusterCollEdit";
			this.Size = new System.Drawing.Size(216, 112);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			this.mnuFlexGridCopy.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	
		#region Vlastní členy
			/// <summary>
		/// Vymazání zvolených shluků zdrojů znečištění
		/// </summary>
		private void PollutionSourceClusterRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Nothing happens without a valid selection.
			if (this.lisItemColl.Selection.IsValid)
			{
				// Closes any open cell editor before its row can be removed.
				this.lisItemColl.FinishEditing(false);
				// The count shown is BottomRow - TopRow + 1; for example, rows 2 to 4 selected
				// gives 3.
				string message = (this.lisItemColl.Selection.IsSingleCell) ? "Opravdu chcete odstranit vybraný\nshluk zdrojů znečištění?" : 
					string.Format("Opravdu chcete odstranit vybrané\nshluky zdrojů znečištění?\n\nPočet vybraných shluků: {0}", 
					this.lisItemColl.Selection.BottomRow - this.lisItemColl.Selection.TopRow + 1);
				string caption = (this.lisItemColl.Selection.IsSingleCell) ? "Zrušit shluk zdrojů znečištění" : "Zrušit shluky zdrojů znečištění";
				if (System.Windows.Forms.MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.Cursor = Cursors.WaitCursor;
					// Uložíme si akci do paměti
					ArrayList rowsForRemove = new ArrayList();
					// TopRow is kept so that the cursor can return to the same position, which
					// then holds the row that followed the deleted block.
					int FocusRow = this.lisItemColl.Selection.TopRow;
                    // Row objects, not indexes, are collected first, because removing a row shifts
                    // the indexes of the rows below it.
                    for (int j = this.lisItemColl.Selection.TopRow; j <= this.lisItemColl.Selection.BottomRow; j++)
					{
						// Zjistíme všechny vybrané položky
						rowsForRemove.Add(this.lisItemColl.Rows[j]);
					}

					this.lisItemColl.BeginInit();
					foreach (Row row in rowsForRemove)
					{
						PollutionSourceCluster pollutionSourceCluster = row.UserData as PollutionSourceCluster;
						// A row whose type was never chosen has no cluster in UserData, so it is
						// only removed from the grid and not from the project.
						if (pollutionSourceCluster != null)
						{
							m_Project.Remove(pollutionSourceCluster);
						}
						this.lisItemColl.Rows.Remove(row);
					}
					this.lisItemColl.Refresh();
					this.lisItemColl.EndInit();
					this.lisItemColl.SetRowSafe(FocusRow);
					// The selection and current row have changed, so the count label and the
					// Remove button are updated.
					ShowCount();
					ShowButtons();
					this.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Přidání nového shluku zdrojů znečištění
		/// </summary>
		private void PollutionSourceClusterAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The handlers are detached while the row is added, so filling it cannot reach
			// AfterEdit or RowColChange.
			this.lisItemColl.AfterEdit -= new RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange -= new EventHandler(this.lisItemColl_RowColChange);
			// The new row gets the last used type text, a value of 0.1 and an empty description,
			// but no UserData. Its cluster is created only when AfterEdit handles this row's type
			// cell.
			Row row = this.lisItemColl.AddItem(new object[] { m_LastNewText, 0.100, string.Empty });
			this.lisItemColl.AfterEdit += new RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange += new EventHandler(this.lisItemColl_RowColChange);
			// Editing starts in the type column, so the user's choice there leads AfterEdit to
			// create the cluster.
			this.lisItemColl.StartEditing(row.Index, 0);
		}

		/// <summary>
		/// Import shluků zdrojů znečištění ze souboru
		/// </summary>
		private void PollutionSourceClusterCollImport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter="Soubor ve formátu Symos'97 v.2003 (*.*)|*.*";
			dlg.DefaultExt="txt";
			dlg.FilterIndex=0;
			dlg.CheckPathExists=true;
			dlg.RestoreDirectory=false;
			dlg.ValidateNames=true;
			dlg.Multiselect=false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				this.Refresh();				// Kvůli pomalému zobrazení
				try
				{
					// LoadV2003 fills the existing collection, and RefreshData then shows it. If
					// loading throws, the message is shown and the grid is left as it was.
					m_PollutionSourceClusterColl.LoadV2003(dlg.FileName);
					RefreshData();
					ShowButtons();
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Importovat shluky zdrojů znečištění",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Reached after both success and error, because the catch does not rethrow.
				this.Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// Vybrání všech položek
		/// </summary>
		private void SelectAll_Click(object sender, System.EventArgs e)
		{
			this.lisItemColl.SelectAllRows();
		}

		/// <summary>
		/// Kopírování všech položek
		/// </summary>
		private void CopyAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A null or empty result clears the clipboard instead, because Clipboard.SetText
				// throws on a null or empty string.
				string res = this.lisItemColl.CopyAllDataDisplay(false);
				if (string.IsNullOrEmpty(res))
				{
					Clipboard.Clear();
				}
				else
				{
					Clipboard.SetText(res, TextDataFormat.UnicodeText);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Chyba",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}


		/// <summary>
		/// Kopírování označených položek
		/// </summary>
		private void Copy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same clipboard handling as CopyAll_Click, but only for the current selection.
				string res = this.lisItemColl.CopyDataDisplay();
				if (string.IsNullOrEmpty(res))
				{
					Clipboard.Clear();
				}
				else
				{
					Clipboard.SetText(res, TextDataFormat.UnicodeText);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Chyba",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		


		/// <summary>
		/// Zobrazení položek do seznamu
		/// </summary>
		public void RefreshData()
		{
			// A null collection disables the control and leaves the existing grid rows in place.
			if (m_PollutionSourceClusterColl == null)
			{
				this.Enabled = false;
			}
			else 
			{
				this.Enabled = true;

				this.lisItemColl.Redraw = false;
				// Shrinks the grid to the header row. Every cluster is then appended again,
				// because GetRowForPollutionSourceCluster finds no matching row.
				this.lisItemColl.Rows.Count = 1;
                foreach (GALMEZA.Symos97.Base.PollutionSourceCluster pollutionSourceCluster in m_PollutionSourceClusterColl)
				{
					// moveCursor is false, so no cell editor opens while the list is being
					// rebuilt.
					ShowPollutionSourceClusterInList(pollutionSourceCluster, false);
				}
				// Row 1 is the first data row, and it is selected only when one exists.
				if (m_PollutionSourceClusterColl.Count > 0) this.lisItemColl.Row = 1;
				this.lisItemColl.Redraw = true;
			}
			ShowCount();
			ShowButtons();

		}

		/// <summary>
		/// Zobrazení (aktualizace) počtu objektů a vybraných objektů
		/// </summary>
		private void ShowCount()
		{
			string Format = string.Empty;
			// A single selected cell, or a grid with only fixed rows, shows just the total.
			// Otherwise the selected row count is added; for example, rows 3 to 5 of a list of 10
			// shows a total of 10 and 3 selected.
			if (this.lisItemColl.Selection.IsSingleCell || this.lisItemColl.Rows.Count <= this.lisItemColl.Rows.Fixed)
			{
				Format = "Počet: {0}";
			}
			else
			{
				Format = "Počet: {0}; Vybráno: {1}";
			}

			// The total comes from the project's collection, not from the grid, so new rows whose
			// type is not yet chosen are not counted.
			this.labCount.Text = string.Format(Format, (m_Project==null)?0:m_Project.PollutionSourceClusterColl.Count,
				  this.lisItemColl.Selection.BottomRow - this.lisItemColl.Selection.TopRow + 1);
		}

		/// <summary>
		/// Zobrazení aktivních buttonů
		/// </summary>
		private void ShowButtons()
		{
			this.PollutionSourceClusterAdd.Enabled = m_PollutionSourceClusterColl!=null;
			// Remove is enabled only when the current row carries a cluster. The header row, or a
			// fresh row without a chosen type, leaves it disabled.
			this.PollutionSourceClusterRemove.Enabled = m_PollutionSourceClusterColl!=null && GetCurrentPollutionSourceCluster()!=null;
		}

		/// <summary>
		/// Zobrazení jedné položky do seznamu
		/// </summary>
        /// <param name="pollutionSourceCluster">Shluk zdrojů znečištění, který se zobrazuje</param>
        private void ShowPollutionSourceClusterInList(GALMEZA.Symos97.Base.PollutionSourceCluster pollutionSourceCluster, bool moveCursor)
		{
			Row row = null;
            

			this.lisItemColl.AfterEdit -= new RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange -= new EventHandler(this.lisItemColl_RowColChange);
            // A row already showing a cluster with the same Id is reused, so calling this again
            // for a shown cluster updates its cells instead of adding a duplicate.
            row = this.GetRowForPollutionSourceCluster(pollutionSourceCluster);
			if (row == null)
			{
				row = this.lisItemColl.AddItem(string.Empty);
				row.UserData = pollutionSourceCluster;
			}

            // The cluster kind decides which property fills the value column and which image the
            // type cell gets. A cluster of neither kind leaves the value and the image unset.
            GALMEZA.Symos97.Base.PollutionSourceClusterIrregular pollutionSourceClusterIrregular = pollutionSourceCluster as GALMEZA.Symos97.Base.PollutionSourceClusterIrregular;
            GALMEZA.Symos97.Base.PollutionSourceClusterLinear    pollutionSourceClusterLinear = pollutionSourceCluster as GALMEZA.Symos97.Base.PollutionSourceClusterLinear; 
			row["type"]=pollutionSourceCluster.TypAsString();
			row["description"]=pollutionSourceCluster.Description;
            if (pollutionSourceClusterIrregular != null)
			{
				row["value"]= pollutionSourceClusterIrregular.Lg;
				this.lisItemColl.SetCellImage(row.Index, 0, imageList1.Images[1] );				// Nepravidelný shluk
			}
            else if (pollutionSourceClusterLinear != null)
			{
				row["value"]= pollutionSourceClusterLinear.DelX;
				this.lisItemColl.SetCellImage(row.Index, 0, imageList1.Images[0] );				// Řadový shluk
			}

			this.lisItemColl.AfterEdit += new RowColEventHandler(this.lisItemColl_AfterEdit);
			this.lisItemColl.RowColChange += new EventHandler(this.lisItemColl_RowColChange);

			// Posuneme kurzor
			if (moveCursor) this.lisItemColl.StartEditing(row.Index, 1);
		}

		
		/// <summary>
		/// Získá přiřazený řádek ve FlexGrid pro konkrétní shluk
		/// </summary>
        /// <param name="pollutionSourceCluster">Shluk zdrojů znečištění</param>
        private C1.Win.C1FlexGrid.Row GetRowForPollutionSourceCluster(PollutionSourceCluster pollutionSourceCluster)
		{
			// Linear scan that matches on Id, not on reference. Rows without a cluster in
			// UserData, such as the header, are skipped.
			foreach (Row row in this.lisItemColl.Rows)
			{
				GALMEZA.Symos97.Base.PollutionSourceCluster item = row.UserData as GALMEZA.Symos97.Base.PollutionSourceCluster;
				if (item != null && item.Id == pollutionSourceCluster.Id)
				{
					return row;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Získá aktivuní prvek
		/// </summary>
        private GALMEZA.Symos97.Base.PollutionSourceCluster GetCurrentPollutionSourceCluster()
		{
            GALMEZA.Symos97.Base.PollutionSourceCluster pollutionSourceCluster = null;
            // Row is -1 when there is no current row. The header row at index 0 carries no
            // UserData, so it also yields null.
            if (this.lisItemColl.Row >= 0)
			{
				pollutionSourceCluster = this.lisItemColl.Rows[this.lisItemColl.Row].UserData as GALMEZA.Symos97.Base.PollutionSourceCluster;
			}
            return pollutionSourceCluster;
		}


		/// <summary>
		/// Po ukončení editace uložíme typ, hodnotu, popis
		/// </summary>
		private void lisItemColl_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Upper-cased before the comparisons below, which use the column names given in the
			// constructor.
			string	ColName = this.lisItemColl.Cols[e.Col].Name.ToUpper();
            GALMEZA.Symos97.Base.PollutionSourceCluster pollutionSourceCluster = this.lisItemColl.Rows[e.Row].UserData as GALMEZA.Symos97.Base.PollutionSourceCluster;
            GALMEZA.Symos97.Base.PollutionSourceClusterIrregular pollutionSourceClusterIrregular = pollutionSourceCluster as GALMEZA.Symos97.Base.PollutionSourceClusterIrregular;
            GALMEZA.Symos97.Base.PollutionSourceClusterLinear pollutionSourceClusterLinear = pollutionSourceCluster as GALMEZA.Symos97.Base.PollutionSourceClusterLinear;
			// Only a row without a cluster reacts to a type edit. The chosen text is kept in
			// m_LastNewText, and its upper-cased first letter picks AddLinear or AddIrregular; any
			// other letter falls through to the linear default.
			if (ColName == "TYPE" && pollutionSourceCluster == null)
			{
				m_LastNewText = this.lisItemColl.Rows[e.Row][e.Col].ToString();
				switch (m_LastNewText.ToUpper().Substring(0,1))			// Test,zda jde o nepravidelný shluk
				{
					case "Ř":			// Řadový shluk
						pollutionSourceCluster = m_PollutionSourceClusterColl.AddLinear();
						this.lisItemColl.SetCellImage(e.Row, 0, imageList1.Images[0] );
						break;
					case "N":			// Nepravidelný shluk
						pollutionSourceCluster = m_PollutionSourceClusterColl.AddIrregular();
						this.lisItemColl.SetCellImage(e.Row, 0, imageList1.Images[1] );
						break;
					default:
						pollutionSourceCluster = m_PollutionSourceClusterColl.AddLinear();
						this.lisItemColl.SetCellImage(e.Row, 0, imageList1.Images[0] );
						break;
				}
				// Binding the cluster to the row here is what later value and description edits,
				// Remove and GetCurrentPollutionSourceCluster depend on.
				this.lisItemColl.Rows[e.Row].UserData = pollutionSourceCluster;
			}
            else if (ColName == "DESCRIPTION" && pollutionSourceCluster != null)
			{
				pollutionSourceCluster.Description =Convert.ToString(this.lisItemColl.Rows[e.Row][e.Col]);
			}
			else if (ColName == "VALUE")
			{
				try
				{
					double Val = Convert.ToDouble(this.lisItemColl.Rows[e.Row][e.Col]);

                    if (pollutionSourceClusterIrregular != null)
					{
                        pollutionSourceClusterIrregular.Lg = Val;
					}
                    else if (pollutionSourceClusterLinear != null)
					{
                        pollutionSourceClusterLinear.DelX = Val;
					}
				}
				catch (Exception ex)
				{
					// Provedeme defaultní hodnotu
					this.lisItemColl.Rows[e.Row][e.Col]= 0.1000;
					
					System.Windows.Forms.MessageBox.Show(ex.Message, "Chyba",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

            // Runs after every branch, so the project is told about the cluster even when nothing
            // on it changed, for example after a type edit on a row that already has a cluster.
            m_Project.AddOrChangedData(pollutionSourceCluster);
			ShowCount();
		}

		/// <summary>
		/// Po změně pozice aktualizujeme tlačítka
		/// </summary>
		private void lisItemColl_RowColChange(object sender, System.EventArgs e)
		{
			ShowButtons();	
		}

		/// <summary>
		/// Po zmáčknutí Delete, Insert a Ctrl+A provedeme akci
		/// </summary>
		private void lisItemColl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete and Insert with no modifier go through the commands' PerformClick, so the
			// keys get the same confirmation and row setup as the toolbar buttons.
			if (e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Delete:
						this.PollutionSourceClusterRemove.PerformClick();
						break;
					case Keys.Insert:
						this.PollutionSourceClusterAdd.PerformClick();
						break;
				}
			}
			else if (e.Modifiers == Keys.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.A:				// Označit vše
						this.lisItemColl.SelectAllRows();
						break;
				}
			}
		}

		/// <summary>
		/// Změna výběru - aktualizace počtu
		/// </summary>
		private void lisItemColl_SelChange(object sender, System.EventArgs e)
		{
			ShowCount();
		}
        #endregion

        #region IProjectEdit Members

        /// <summary>
        /// Setting the project switches to the project's own collection and rebuilds the grid.
        /// Setting null clears the collection, and RefreshData then disables the control.
        /// </summary>
        public GALMEZA.Symos97.Base.Project	Project
		{
			get
			{
				return m_Project;
			}
			set 
			{
				m_Project=value;
				if (m_Project != null)
				{
					m_PollutionSourceClusterColl = m_Project.PollutionSourceClusterColl;
				}				
				else
				{
					m_PollutionSourceClusterColl = null;
				}
				RefreshData();
			}
		}

		#endregion
	}
}
