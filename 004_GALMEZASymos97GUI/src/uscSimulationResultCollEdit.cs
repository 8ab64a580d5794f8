/*
 * Shows a project's simulation results in a grid and lets the user open, save, draw isolines from,
 * copy or delete them. Setting Project or calling RefreshData clicks RefreshDataCmd, which reloads
 * the results stored in the project file's folder. Each grid row keeps its SimulationResult in
 * UserData, and GetCurrentItem reads it back for every action. ShowButtons runs after reloads,
 * selection changes and removals, so Remove and Isolines are enabled only while the current row
 * holds a result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using GALMEZA.Symos97.Base;

using C1.Win.C1FlexGrid;
using C1.Win.C1Command;

using C2Extenders;

namespace GALMEZA.Symos97.GUI
{
    public class uscSimulationResultCollEdit : System.Windows.Forms.UserControl, IProjectEdit
    {
        /// <summary>
        /// Project whose file's folder is the source of the listed results; while it is null or has
        /// an empty file name, the whole control stays disabled.
        /// </summary>
        private Project _Project = null;
        private System.Windows.Forms.Label labItemColl;
        /// <summary>
        /// Results grid; row 0 is the only row kept on reload, and every other row carries its
        /// SimulationResult in UserData.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1Command SimulationResultRemove;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1Command ViewItem;
        private C1.Win.C1Command.C1Command RefreshDataCmd;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1Command SimulationResultSave;
        /// <summary>
        /// Icons for the first grid column: index 0 marks gas components, 1 dust and 2 effluvial
        /// ones.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private ToolTip toolTip1;
        private ContextMenuStrip mnuFlexGridCopy;
        private ToolStripMenuItem Copy;
        private ToolStripMenuItem CopyAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem SelectAll;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1Command Izolines;
        private System.ComponentModel.IContainer components;

        public uscSimulationResultCollEdit()
        {
            InitializeComponent();
            this.lisItemColl.BeginInit();

            // Removes the designer-defined columns so that only the four columns added below
            // exist.
            this.lisItemColl.Cols.Count = 0;
            this.lisItemColl.Rows.Count = 1;

            this.lisItemColl.AllowSorting = AllowSortingEnum.SingleColumn;
            this.lisItemColl.AllowDragging = AllowDraggingEnum.None;
            this.lisItemColl.AllowMerging = AllowMergingEnum.None;

            this.lisItemColl.KeyActionEnter = KeyActionEnum.None;

            this.lisItemColl.SelectionMode = SelectionModeEnum.RowRange;
            this.lisItemColl.ShowButtons = ShowButtonsEnum.Always;

            this.lisItemColl.ExtendLastCol = true;

            this.lisItemColl.Styles.Focus.Border.Width = 2;
            this.lisItemColl.Styles.Focus.Border.Color = Color.Red;
            this.lisItemColl.Styles.Focus.Border.Direction = BorderDirEnum.Horizontal;
            this.lisItemColl.Styles.Focus.BackColor = SystemColors.Highlight;
            this.lisItemColl.Styles.Focus.ForeColor = SystemColors.HighlightText;

            this.lisItemColl.Styles.EmptyArea.BackColor = SystemColors.Window;

            // Row style for results whose IsOnlyNotation flag is set: blue italic text on white,
            // based on the Normal style.
            CellStyle cs = this.lisItemColl.Styles.Add("OnlyNotation", this.lisItemColl.Styles.Normal);
            cs.ForeColor = Color.Blue;
            cs.BackColor = Color.White;
            cs.Font = new Font(this.lisItemColl.Styles.Normal.Font, FontStyle.Italic);

            C1.Win.C1FlexGrid.Column column;

            // Column component
            column = this.lisItemColl.Cols.Add();
            column.Name = "component";
            column.Caption = "Škodlivina";
            column.DataType = typeof(System.String);
            column.Width = 90;
            column.AllowEditing = false;

            // Column simulationEngine
            column = this.lisItemColl.Cols.Add();
            column.Name = "simulationEngine";
            column.Caption = "Výpočet";
            column.DataType = typeof(System.String);
            column.Width = 110;
            column.AllowEditing = false;

            // Column endTime
            column = this.lisItemColl.Cols.Add();
            column.Name = "endTime";
            column.Caption = "Ukončení výpočtu";
            column.DataType = typeof(System.DateTime);
            column.Width = 110;
            column.AllowEditing = false;
            column.Format = "yyyy-MM-dd HH:mm:ss";

            // Column fileName
            column = this.lisItemColl.Cols.Add();
            column.Name = "fileName";
            column.Caption = "Soubor";
            column.DataType = typeof(System.String);
            column.Width = 10;
            // The "..." combo list draws an ellipsis button in this column; clicking it raises
            // CellButtonClick, which opens the result detail.
            column.ComboList = "...";
            column.AllowEditing = true;

            this.lisItemColl.EndInit();
            this.lisItemColl.Refresh();

            // No row is current yet, so this disables Remove and Isolines until data is loaded.
            this.ShowButtons();
        }


        #region Vlastnosti a metody pro správu dat

        public Project Project
        {
            get { return _Project; }
            set
            {
                // Every assignment reloads the grid, even when the same project is set again.
                this._Project = value;

                // Aktualizace dat
                this.RefreshDataCmd.PerformClick();
            }
        }

        public void RefreshData()
        {
            // Goes through the command rather than calling the handler directly, so reloads from
            // code take the same path as F5 and the toolbar.
            this.RefreshDataCmd.PerformClick();
        }

        /// <summary>
        /// Zobrazí dialogové okno pro tvorbu izolinií.
        /// Při volání metody se předpokladá, že izolinie se vytvářejí z dat
        /// aktivního řádku v seznamu.
        /// </summary>
        private void Izolines_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Isolines is enabled only while the current row holds a result (see ShowButtons), so
            // the form normally receives a non-null item here.
            this.Cursor = Cursors.WaitCursor;

            frmIzolines frm = new frmIzolines(this._Project, GetCurrentItem());
            frm.ShowDialog();

            this.Cursor = Cursors.Default;
        }

        private void RefreshDataCmd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            this.lisItemColl.BeginInit();
            // Drops all data rows and keeps row 0, so results from an earlier project never stay
            // in the list.
            this.lisItemColl.Rows.Count = 1;

            if (this._Project != null && this._Project.FileName.Length > 0)
            {
                this.toolTip1.SetToolTip(this.labItemColl, Path.GetDirectoryName(this._Project.FileName));

                // Results are read from the directory that contains the project file, not from the
                // file itself.
                SimulationResultColl coll = SimulationResultColl.Load(Path.GetDirectoryName(this._Project.FileName));

                foreach (SimulationResult result in coll)
                {
                    this.AddItem(result);
                }

                // Povolení seznamu (ten po načtení nového projektu je prázdný)
                this.Enabled = true;

                // Srovnej řádky podle endTime:
                this.lisItemColl.Sort(SortFlags.Descending, this.lisItemColl.Cols["endTime"].Index);
            }
            else
            {
                this.toolTip1.SetToolTip(this.labItemColl, string.Empty);

                // Zakázání celého seznamu
                this.Enabled = false;
            }

            this.lisItemColl.EndInit();
            this.lisItemColl.Refresh();

            this.ShowButtons();

            this.Cursor = Cursors.Default;
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            lisItemColl.SelectAllRows();
        }

        private void CopyAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Pokud dojde k nekteré chybě, bude volána funkce Clipboard.Clear() -
                // vrací se prázdný řetězec
                string str = lisItemColl.CopyAllDataDisplay(false);

                // A null or empty string clears the clipboard, so old content cannot be pasted as
                // if it were grid data.
                if (string.IsNullOrEmpty(str))
                {
                    Clipboard.Clear();
                }
                else
                {
                    // Zkopírování dat do 'systémového schránky'
                    Clipboard.SetText(str, TextDataFormat.UnicodeText);
                }
            }
            catch (Exception ex)
            {
                // Clipboard or copy failures are shown to the user and not passed on.
                MessageBox.Show(ex.Message, "Chyba", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            try
            {
                // Pokud dojde k nekteré chybě, bude volána funkce Clipboard.Clear() -
                // vrací se prázdný řetězec
                string str = lisItemColl.CopyDataDisplay();

                if (string.IsNullOrEmpty(str))
                {
                    Clipboard.Clear();
                }
                else
                {
                    // Zkopírování dat do 'systémového schránky'
                    Clipboard.SetText(str, TextDataFormat.UnicodeText);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Chyba", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void AddItem(SimulationResult item)
        {
            // Rows are added only when the call comes on the grid's own thread; a call from
            // another thread adds nothing.
            if (!this.InvokeRequired)
            {
                // The values go in at row 1, starting at column 0, so a new result appears
                // directly below row 0 whatever order it arrives in.
                Row row = lisItemColl.AddItem(
                    new object[] {
                    item.EmissionComponent == null ? "?" : item.EmissionComponent.Abbrev,
                    item.SimulationEngineName,
                    item.EndTime,
                    Path.GetFileName(item.FileName)
                    }, 1, 0);
                // This link from row to result is how GetCurrentItem, RemoveItem and removal find
                // the result again.
                row.UserData = item;

                if (item.IsOnlyNotation)
                {
                    row.Style = this.lisItemColl.Styles["OnlyNotation"];
                }

                // A component that is none of the three known types, or is null (shown as "?"),
                // gets no icon.
                if (item.EmissionComponent is EmissionComponentGas)
                {
                    lisItemColl.SetCellImage(row.Index, 0, imageList1.Images[0]);
                }
                else if (item.EmissionComponent is EmissionComponentDust)
                {
                    lisItemColl.SetCellImage(row.Index, 0, imageList1.Images[1]);
                }
                else if (item.EmissionComponent is EmissionComponentEffluvial)
                {
                    lisItemColl.SetCellImage(row.Index, 0, imageList1.Images[2]);
                }

                // Makes the new row current, which raises RowColChange and so refreshes the
                // buttons.
                lisItemColl.Row = row.Index;
            }
        }

        private void RemoveItem(SimulationResult item)
        {
            // Je třeba najít odpovídající řádek v mřížce::
            Row row = null;
            // Matches by reference, so only the exact object stored in UserData is found; if no
            // row holds it, nothing is removed.
            foreach (Row r in lisItemColl.Rows)
            {
                if (r.UserData == item)
                {
                    row = r;
                    break;
                }
            }
            if (row != null)
            {
                lisItemColl.Rows.Remove(row);
            }
        }

        private void ShowButtons()
        {
            // Odstranit:
            SimulationResultRemove.Enabled = GetCurrentItem() != null;

            // Izolinie:
            Izolines.Enabled = GetCurrentItem() != null;
        }

        private SimulationResult GetCurrentItem()
        {
            SimulationResult simres = null;

            // Row 0 holds no SimulationResult, so the "as" cast gives null there, as it does for
            // any row without a result.
            if (lisItemColl.Row >= 0)
            {
                simres = lisItemColl.Rows[lisItemColl.Row].UserData as SimulationResult;
            }

            return simres;
        }

        private void SimulationResultColl_OnSimulationResultAdd(object sender, SimulationResult simulationResult)
        {
            this.AddItem(simulationResult);
            this.ShowButtons();
        }

        private void SimulationResultColl_OnSimulationResultRemove(object sender, SimulationResult simulationResult)
        {
            this.RemoveItem(simulationResult);
            this.ShowButtons();
        }

        private void SimulationResultRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            
            // Smazu položky ze seznamu - ale nikoliv nutně jen pro aktivní řádek, ale i pro řádky, které
            // uživatel vybral:
            if (this.lisItemColl.Selection.IsValid)
            {
                // Ends any active cell edit before rows are counted and removed.
                lisItemColl.FinishEditing(false);

                string str;
                if (lisItemColl.Selection.IsSingleCell)
                {
                    str = "Opravdu chcete odstranit vybraný\nvýsledek výpočtu znečištění?";
                }
                else
                {
                    // The count spans the whole selected block: with TopRow 2 and BottomRow 4 the
                    // message reports 2 − 4... rather 4 − 2 + 1 = 3 results.
                    str = string.Format(
                              "Opravdu chcete odstranit vybrané\nvýsledky výpočtu znečištění?\n\nPočet vybraných výsledků: {0}",
                              this.lisItemColl.Selection.BottomRow - this.lisItemColl.Selection.TopRow + 1);
                }
                string caption = lisItemColl.Selection.IsSingleCell ? "Zrušit výsledek výpočtu znečištění" : "Zrušit výsledky výpočtu znečištění";
                if (MessageBox.Show(this, str, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;

                    // POZOR!!!
                    // nejdříve si musím zkopírovat pole řádků, které se budou mazat do pomocného (dočasného) pole!!!
                    ArrayList arr = new ArrayList();
                    // Kept so the cursor can go back to where the deleted block began.
                    int toprow = lisItemColl.Selection.TopRow;
                    // Row objects are collected first because each removal shifts the indices of
                    // later rows; deleting by index inside this loop would skip rows or hit the
                    // wrong ones.
                    for (int i = lisItemColl.Selection.TopRow; i <= lisItemColl.Selection.BottomRow; i++)
                    {
                        arr.Add(lisItemColl.Rows[i]);
                    }

                    lisItemColl.BeginInit();
                    foreach (Row row in arr)
                    {
                        SimulationResult simres = row.UserData as SimulationResult;
                        // Rows without a result, such as row 0 if it was selected, are left in
                        // place.
                        if (simres != null)
                        {
                            // Deletes the result through its own Remove before its row leaves the
                            // grid.
                            simres.Remove();
                            lisItemColl.Rows.Remove(row);
                        }
                    }
                    lisItemColl.Refresh();
                    lisItemColl.EndInit();
                    // TopRow may now be past the last row; the call is left to deal with that
                    // index.
                    this.lisItemColl.SetRowSafe(toprow);

                    this.ShowButtons();

                    this.Cursor = Cursors.Default;
                }
            }
        }

        #endregion

        #region Události ovládacího prvku

        private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None)
            {
                switch (e.KeyCode)
                {
                    // Enter with no modifier opens the current result's detail, except in the
                    // "..." column, where the grid raises CellButtonClick itself.
                    case Keys.Return:
                        // Pokud jsem v buňce s ComboListem '...', spouštěla se životního cyklu v podstatě 2x
                        // - poprvé událost KeyDown, podruhé událost CellButtonClicked
                        // - pokud jsem uživatel stisknul v tuto chvíli ESC, začala se (podruhé) spouštět životního
                        //   cyklu (i když třeba nestisknul OK) a editovaný soubor se poškodil.
                        if (this.lisItemColl.Cols[this.lisItemColl.Col].ComboList != "...")
                        {
                            this.lisItemColl_CellButtonClick(null, null);
                        }
                        break;
                    case Keys.Delete:
                        // Delete follows the same enabled state as the toolbar button, so it does
                        // nothing when the current row has no result.
                        if (this.SimulationResultRemove.Enabled)
                        {
                            this.SimulationResultRemove.PerformClick();
                        };
                        break;
                }
            }
            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.A:
                        // Ctrl+A selects every row, so that Remove can then act on all results.
                        this.lisItemColl.SelectAllRows();
                        break;
                }
            }            
        }

        private void lisItemColl_RowColChange(object sender, EventArgs e)
        {
            this.ShowButtons();
        }

        private void lisItemColl_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Sender and arguments are not read, which lets KeyDown call this with nulls.
            this.ShowDetail(this.GetCurrentItem());
        }

        private void lisItemColl_DoubleClick(object sender, EventArgs e)
        {
            this.ShowDetail(this.GetCurrentItem());
        }

        private void SimulationResultSave_Click(object sender, ClickEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Saves whichever result is current; the form receives null when no row holds a
            // result.
            frmSimulationResultSave frm = new frmSimulationResultSave(this.GetCurrentItem());
            frm.ShowDialog();

            this.Cursor = Cursors.Default;
        }

        #endregion

        #region Ostatní

        private void ShowDetail(SimulationResult item)
        {
            // A null item, meaning no result in the current row, is ignored.
            if (item != null)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Loads the result's data from its own file before the viewer opens, so the
                    // viewer shows the file's contents at this moment.
                    item.Import(item.FileName);
                    this.Cursor = Cursors.Default;
                    frmSimulationResultView frm = new frmSimulationResultView(this._Project, item);
                    frm.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Import or view failures are reported in a message box, and the list stays as
                    // it was.
                    MessageBox.Show(ex.Message, "Chyba", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        private void lisItemColl_AfterSelChange(object sender, RangeEventArgs e)
        {
            // Selection changes can move the current row without a RowColChange, so buttons are
            // refreshed here as well.
            this.ShowButtons();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components in the container, such as the context menu, image list and tooltip, are
            // disposed only on an explicit Dispose and not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vygenerováno automaticky

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscSimulationResultCollEdit));
            this.labItemColl = new System.Windows.Forms.Label();
            this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.SimulationResultRemove = new C1.Win.C1Command.C1Command();
            this.ViewItem = new C1.Win.C1Command.C1Command();
            this.RefreshDataCmd = new C1.Win.C1Command.C1Command();
            this.SimulationResultSave = new C1.Win.C1Command.C1Command();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.Izolines = new C1.Win.C1Command.C1Command();
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
            this.mnuFlexGridCopy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labItemColl
            // 
            this.labItemColl.AutoSize = true;
            this.labItemColl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labItemColl.Location = new System.Drawing.Point(8, 8);
            this.labItemColl.Name = "labItemColl";
            this.labItemColl.Size = new System.Drawing.Size(186, 13);
            this.labItemColl.TabIndex = 1;
            this.labItemColl.Text = "&Seznam výsledků výpočtu znečištění:";
            // 
            // lisItemColl
            // 
            this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.lisItemColl.ColumnInfo = "1,0,0,0,0,85,Columns:";
            this.lisItemColl.ContextMenuStrip = this.mnuFlexGridCopy;
            this.lisItemColl.ExtendLastCol = true;
            this.lisItemColl.Location = new System.Drawing.Point(8, 24);
            this.lisItemColl.Name = "lisItemColl";
            this.lisItemColl.Rows.Count = 2;
            this.lisItemColl.Rows.DefaultSize = 17;
            this.lisItemColl.Size = new System.Drawing.Size(184, 56);
            this.lisItemColl.TabIndex = 2;
            this.lisItemColl.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.lisItemColl_AfterSelChange);
            this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
            this.lisItemColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_CellButtonClick);
            this.lisItemColl.DoubleClick += new System.EventHandler(this.lisItemColl_DoubleClick);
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
            this.mnuFlexGridCopy.Size = new System.Drawing.Size(187, 76);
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // SelectAll
            // 
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.SelectAll.Size = new System.Drawing.Size(186, 22);
            this.SelectAll.Text = "Vybr&at vše";
            this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.SimulationResultRemove);
            this.c1CommandHolder1.Commands.Add(this.ViewItem);
            this.c1CommandHolder1.Commands.Add(this.RefreshDataCmd);
            this.c1CommandHolder1.Commands.Add(this.SimulationResultSave);
            this.c1CommandHolder1.Commands.Add(this.Izolines);
            this.c1CommandHolder1.Owner = this;
            // 
            // SimulationResultRemove
            // 
            this.SimulationResultRemove.Icon = ((System.Drawing.Icon)(resources.GetObject("SimulationResultRemove.Icon")));
            this.SimulationResultRemove.Name = "SimulationResultRemove";
            this.SimulationResultRemove.Text = "Odstranit výsledek výpočtu…";
            this.SimulationResultRemove.ToolTipText = "Odstranit výsledek výpočtu znečištění (Delete)";
            this.SimulationResultRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.SimulationResultRemove_Click);
            // 
            // ViewItem
            // 
            this.ViewItem.Name = "ViewItem";
            this.ViewItem.Text = "Zobrazit";
            this.ViewItem.ToolTipText = "Zobrazit výsledek výpočtu znečištění";
            // 
            // RefreshDataCmd
            // 
            this.RefreshDataCmd.Icon = ((System.Drawing.Icon)(resources.GetObject("RefreshDataCmd.Icon")));
            this.RefreshDataCmd.Name = "RefreshDataCmd";
            this.RefreshDataCmd.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.RefreshDataCmd.Text = "Aktualizovat";
            this.RefreshDataCmd.Click += new C1.Win.C1Command.ClickEventHandler(this.RefreshDataCmd_Click);
            // 
            // SimulationResultSave
            // 
            this.SimulationResultSave.Icon = ((System.Drawing.Icon)(resources.GetObject("SimulationResultSave.Icon")));
            this.SimulationResultSave.Name = "SimulationResultSave";
            this.SimulationResultSave.Text = "Uložit výsledek simulace...";
            this.SimulationResultSave.Click += new C1.Win.C1Command.ClickEventHandler(this.SimulationResultSave_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.c1ToolBar1);
            this.panel2.Location = new System.Drawing.Point(92, 83);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 24);
            this.panel2.TabIndex = 3;
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.CommandHolder = null;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink4,
            this.c1CommandLink1,
            this.c1CommandLink2,
            this.c1CommandLink3});
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(96, 24);
            this.c1ToolBar1.Text = "c1ToolBar1";
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.Command = this.SimulationResultSave;
            this.c1CommandLink1.SortOrder = 1;
            this.c1CommandLink1.ToolTipText = "Uložit výsledek simulace...";
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.RefreshDataCmd;
            this.c1CommandLink2.SortOrder = 2;
            this.c1CommandLink2.ToolTipText = "Aktualizovat";
            // 
            // c1CommandLink3
            // 
            this.c1CommandLink3.Command = this.SimulationResultRemove;
            this.c1CommandLink3.SortOrder = 3;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // c1CommandLink4
            // 
            this.c1CommandLink4.Command = this.Izolines;
            // 
            // Izolines
            // 
            this.Izolines.Icon = ((System.Drawing.Icon)(resources.GetObject("Izolines.Icon")));
            this.Izolines.Name = "Izolines";
            this.Izolines.Text = "Izolinie";
            this.Izolines.ToolTipText = "Vytvoření izolinií z vypočtených hodnot.";
            this.Izolines.Click += new C1.Win.C1Command.ClickEventHandler(this.Izolines_Click);
            // 
            // uscSimulationResultCollEdit
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lisItemColl);
            this.Controls.Add(this.labItemColl);
            this.Name = "uscSimulationResultCollEdit";
            this.Size = new System.Drawing.Size(200, 112);
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
            this.mnuFlexGridCopy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
