/*
 * Shows one grid row for each emission component of a project, for one selected pollution source,
 * so the user can link a component to that source, set its quantity and open a detail dialog for
 * the link. Setting Project clears the source and rebuilds the grid. Setting PollutionSource
 * rebuilds it only when the reference changes, and RefreshData also runs when visibility changes
 * or the project reports a dust group change. User edits go through lisItemColl_AfterEdit, which
 * adds, updates or removes the link in the project's PollutionSourceWithComponentColl.
 * ShowItemInList then rewrites the row, and each row's UserData maps it back to its
 * EmissionComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;
using C2Extenders;


namespace GALMEZA.Symos97.GUI
{
    public class uscPollutionSourceEmissionComponentCollEdit : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// Supplies the component list and the link collection that every edit writes to;
        /// RefreshData reads it only when a pollution source is set.
        /// </summary>
        private Project m_Project;
        /// <summary>
        /// Source whose component links are displayed; when it is null, RefreshData disables the
        /// whole control.
        /// </summary>
        private PollutionSource m_PollutionSource;
        /// <summary>
        /// Copy of the Normal style with gray text, put on rows whose component is not Enabled; it
        /// only changes the color, so those rows can still be edited.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle m_StyleDisabled;
        private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
        /// <summary>
        /// Images 0, 1 and 2 are the row icons RefreshData gives to gas, dust and effluvial
        /// components.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip mnuFlexGridCopy;
        private System.Windows.Forms.ToolStripMenuItem Copy;
        private System.Windows.Forms.ToolStripMenuItem CopyAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem SelectAll;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        public uscPollutionSourceEmissionComponentCollEdit()
        {
            InitializeComponent();

            // Nastavime zakladni parametry pro kontrolu.

            this.lisItemColl.BeginInit();
            // Drops any designer columns and keeps only the header row, so data rows start at
            // index 1.
            this.lisItemColl.Cols.Count = 0;
            this.lisItemColl.Rows.Count = 1;

            this.lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.SingleColumn;
            this.lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this.lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.lisItemColl.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.Always;
            this.lisItemColl.ExtendLastCol = true;

            this.lisItemColl.Styles.Focus.Border.Width = 2;
            this.lisItemColl.Styles.Focus.Border.Color = Color.Red;
            this.lisItemColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
            this.lisItemColl.Styles.Focus.BackColor = SystemColors.Highlight;
            this.lisItemColl.Styles.Focus.ForeColor = SystemColors.HighlightText;
            this.lisItemColl.Styles.EmptyArea.BackColor = SystemColors.Window;

            // Styles.Add with Normal as its base copies Normal's settings, so only the text color
            // differs.
            this.m_StyleDisabled = this.lisItemColl.Styles.Add("Disabled", this.lisItemColl.Styles.Normal);
            this.m_StyleDisabled.ForeColor = SystemColors.GrayText;

            // AddColumn
            C1.Win.C1FlexGrid.Column column;

            // Column order matters: AddItem in RefreshData passes values positionally, and
            // SetCellImage addresses the component column as index 1; the rest of the code uses
            // the column names.
            column = this.lisItemColl.Cols.Add();
            column.Name = "enabled";
            column.Caption = "Zap.";
            column.DataType = typeof(bool);
            column.Width = 30;

            column = this.lisItemColl.Cols.Add();
            column.Name = "component";
            column.Caption = "Veličina";
            column.DataType = typeof(string);
            column.Width = 90;
            column.AllowEditing = false;

            column = this.lisItemColl.Cols.Add();
            column.Name = "quantity";
            column.Caption = "Množství";
            column.DataType = typeof(double);
            // Shows up to 15 decimals without trailing zeros, for example 2.50 as "2.5" and 0 as
            // "0".
            column.Format = "##0.###############";
            column.Width = 80;

            column = this.lisItemColl.Cols.Add();
            column.Name = "toString";
            column.Caption = "Poznámka";
            column.DataType = typeof(string);
            // The "..." combo list gives the cell an ellipsis button, visible on every row because
            // ShowButtons is Always; clicking it raises CellButtonClick, which opens the detail
            // dialog.
            column.ComboList = "...";

            this.lisItemColl.EndInit();

            this.lisItemColl.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscPollutionSourceEmissionComponentCollEdit));
            this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
            this.mnuFlexGridCopy.SuspendLayout();
            this.SuspendLayout();
            // 
            // lisItemColl
            // 
            this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.lisItemColl.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.lisItemColl.ContextMenuStrip = this.mnuFlexGridCopy;
            this.lisItemColl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lisItemColl.Location = new System.Drawing.Point(0, 0);
            this.lisItemColl.Name = "lisItemColl";
            this.lisItemColl.Rows.DefaultSize = 17;
            this.lisItemColl.Size = new System.Drawing.Size(448, 150);
            this.lisItemColl.TabIndex = 0;
            this.lisItemColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_CellButtonClick);
            this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
            // 
            // mnuFlexGridCopy
            // 
            this.mnuFlexGridCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy,
            this.CopyAll,
            this.toolStripSeparator1,
            this.SelectAll});
            this.mnuFlexGridCopy.Name = "mnuFlexGridCopy";
            this.mnuFlexGridCopy.Size = new System.Drawing.Size(190, 98);
            this.mnuFlexGridCopy.Opening += new System.ComponentModel.CancelEventHandler(this.mnuFlexGridCopy_Opening);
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // uscPollutionSourceEmissionComponentCollEdit
            // 
            this.Controls.Add(this.lisItemColl);
            this.Name = "uscPollutionSourceEmissionComponentCollEdit";
            this.Size = new System.Drawing.Size(448, 150);
            this.VisibleChanged += new System.EventHandler(this.uscPollutionSourceEmissionComponentCollEdit_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
            this.mnuFlexGridCopy.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Rebuilds all rows from scratch. For example, with three project components and the
        /// source linked only to the second, rows 1 to 3 appear, and only row 2 is checked with its
        /// quantity and text; the others show false, 0 and an empty note.
        /// </summary>
        public void RefreshData()
        {
            this.lisItemColl.BeginInit();
            // Removes every previous data row, so repeated calls never duplicate rows.
            this.lisItemColl.Rows.Count = 1;

            if (m_PollutionSource != null)
            {
                bool enabled;
                double quantity;
                string toString;
                PollutionSourceWithComponent item;
                C1.Win.C1FlexGrid.Row rowCurrent;

                foreach (EmissionComponent emissionComponent in m_Project.EmissionComponentColl)
                {
                    enabled = false;
                    quantity = 0;
                    toString = string.Empty;

                    // A null result means the source has no link to this component, and the row
                    // keeps its unchecked, zero defaults.
                    item = m_Project.PollutionSourceWithComponentColl.GetFor(m_PollutionSource, emissionComponent);
                    if (item != null)
                    {
                        enabled = true;
                        quantity = item.Quantity;
                        toString = item.ToString();
                    }

                    // Values follow the column order: enabled, component, quantity, toString.
                    rowCurrent = this.lisItemColl.AddItem(enabled, emissionComponent.Abbrev, quantity, toString);
                    // Later handlers read the component back from here to find the matching link.
                    rowCurrent.UserData = emissionComponent;

                    if(!emissionComponent.Enabled) rowCurrent.Style = m_StyleDisabled;

                    // A component that is none of the three checked types gets no icon.
                    if (emissionComponent is EmissionComponentGas)
                    {
                        this.lisItemColl.SetCellImage(rowCurrent.Index, 1, imageList1.Images[0]);
                    }
                    else if (emissionComponent is EmissionComponentDust)
                    {
                        this.lisItemColl.SetCellImage(rowCurrent.Index, 1, imageList1.Images[1]);
                    }
                    else if (emissionComponent is EmissionComponentEffluvial)
                    {
                        this.lisItemColl.SetCellImage(rowCurrent.Index, 1, imageList1.Images[2]);
                    }
                }

                // The control's enabled state depends only on whether a pollution source is set.
                this.Enabled = true;
            }
            else
            {
                this.Enabled = false;
            }

            this.lisItemColl.EndInit();

            this.lisItemColl.Refresh();
        }



        #region Properties

        /// <summary>
        /// Subscribes to dust group changes so the grid refreshes with the project. It also resets
        /// the source, which leaves the grid empty and disabled until a source is assigned.
        /// </summary>
        public Project Project
        {
            get { return m_Project; }
            set
            {
                m_Project = value;

                if (m_Project != null)
                {
                    m_Project.OnDustGroupCollChanged += new Project.DustGroupCollChangedCallBack(m_Project_OnDustGroupCollChanged);
                }

                m_PollutionSource = null;
                RefreshData();
            }
        }

        public PollutionSource PollutionSource
        {
            get { return m_PollutionSource; }
            set
            {
                // Assigning the same reference again skips the rebuild and keeps the grid's
                // current state.
                if (m_PollutionSource != value)
                {
                    m_PollutionSource = value;
                    RefreshData();
                }
            }
        }

        #endregion
        #region EventHandlers


        private void SelectAll_Click(object sender, EventArgs e)
        {
            lisItemColl.SelectAllRows();
        }

        /// <summary>
        /// Any exception from copying or the clipboard is shown in an error box instead of
        /// propagating.
        /// </summary>
        private void CopyAll_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(lisItemColl.CopyAllDataDisplay(false), TextDataFormat.UnicodeText);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void Copy_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(lisItemColl.CopyDataDisplay(), TextDataFormat.UnicodeText);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuFlexGridCopy_Opening(object sender, CancelEventArgs e)
        {
            // Turns off the menu while the grid has only fixed rows, for example before a source
            // is set.
            mnuFlexGridCopy.Enabled = lisItemColl.Rows.Count > lisItemColl.Rows.Fixed;
        }

        /// <summary>
        /// Uses the grid's cursor row, not an event row, and returns null when that row's component
        /// is not linked to the source.
        /// </summary>
        private PollutionSourceWithComponent GetCurrentItem()
        {
            // Najiti slozky pro aktualni radek.
            EmissionComponent emissionComponentCurrent = this.lisItemColl.Rows[this.lisItemColl.Row].UserData as EmissionComponent;

            // Najiti zdroje pro aktualni radek.
            return m_Project.PollutionSourceWithComponentColl.GetFor(m_PollutionSource, emissionComponentCurrent);
        }

        /// <summary>
        /// A null link displays as unchecked with quantity 0 and an empty note. AfterEdit is
        /// detached while writing so that these cell writes are not handled as user edits.
        /// </summary>
        private void ShowItemInList(PollutionSourceWithComponent pollutionSourceWithComponent, int row)
        {
            // Zobrazeni udaju ve flexigridu.
            this.lisItemColl.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
            this.lisItemColl.Rows[row]["enabled"] = (pollutionSourceWithComponent != null);
            this.lisItemColl.Rows[row]["quantity"] = (pollutionSourceWithComponent == null ? 0 : pollutionSourceWithComponent.Quantity);
            this.lisItemColl.Rows[row]["toString"] = (pollutionSourceWithComponent == null ? string.Empty : pollutionSourceWithComponent.ToString());
            this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
        }

        /// <summary>
        /// Has three outcomes. Unchecking "enabled" on a linked row removes the link. Any edit on
        /// an unlinked row creates a link with the row's quantity; for example, typing 12.5 into an
        /// unchecked row adds a link with 12.5 and the row becomes checked. Any other edit on a
        /// linked row copies the quantity cell into the link. Every path finishes by redrawing the
        /// row from the resulting link.
        /// </summary>
        private void lisItemColl_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Update hodnot

            // Prevzeti indexu datoveho sloupce.
            string colName = this.lisItemColl.Cols[e.Col].Name.ToUpper();

            // Prevzeti slozky z aktualniho radku.
            EmissionComponent emissionComponentCurrent = this.lisItemColl.Rows[e.Row].UserData as EmissionComponent;

            // Hledani zdroje pro aktualni radek.
            PollutionSourceWithComponent pollutionSourceWithComponent =
                m_Project.PollutionSourceWithComponentColl.GetFor(m_PollutionSource, emissionComponentCurrent);

            // Nacteni hodnoty ke zdroji
            double quantity = Convert.ToDouble(this.lisItemColl.Rows[e.Row]["quantity"]);

            // Zjisteni zda se ma pouzivat
            bool enabled = Convert.ToBoolean(this.lisItemColl.Rows[e.Row]["enabled"]);

            // The column name was upper-cased above, so these comparisons use upper-case names.
            if ((colName == "ENABLED") && (pollutionSourceWithComponent != null) && (!enabled))
            {
                m_Project.PollutionSourceWithComponentColl.Remove(pollutionSourceWithComponent);
                pollutionSourceWithComponent = null;
                ShowItemInList(pollutionSourceWithComponent, e.Row);
            }
            else
            {
                // Pokud nebyl udan vstup, pak jsou nastavene defaultni hodnoty, pri dalsim editovani.
                if (pollutionSourceWithComponent == null)
                {
                    pollutionSourceWithComponent = m_Project.PollutionSourceWithComponentColl.Add(m_PollutionSource, emissionComponentCurrent, quantity);
                    // An edit in the note column that creates a link also opens the detail dialog
                    // at once, by calling the button handler with the same row arguments.
                    if (colName == "TOSTRING")
                    {
                        ShowItemInList(pollutionSourceWithComponent, e.Row);
                        lisItemColl_CellButtonClick(null, e);
                    }
                    else
                    {
                        ShowItemInList(pollutionSourceWithComponent, e.Row);
                    }
                }
                else
                {
                    // Ulozeni zmen.
                    if (pollutionSourceWithComponent != null)
                    {
                        // Runs for both a quantity edit and re-checking "enabled"; either way the
                        // link takes the quantity shown in the row.
                        pollutionSourceWithComponent.Quantity = quantity;

                        ShowItemInList(pollutionSourceWithComponent, e.Row);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the dialog by the link's runtime type, testing dust, then effluvial, then gas.
        /// An unlinked row or another subtype opens nothing, so the button does nothing until the
        /// row is linked.
        /// </summary>
        private void lisItemColl_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Zobrazeni formulare pro editovani podrobnosti.
            Form frmCurrent = null;

            PollutionSourceWithComponent pollutionSourceWithComponent = this.GetCurrentItem();

            // Pokud je vyplneno mnozstvi kontrolujeme zda je mozno otevrit podrobnosti.
            if (pollutionSourceWithComponent != null)
            {
                if (pollutionSourceWithComponent is PollutionSourceWithComponentDust)
                {
                    frmCurrent = new frmPollutionSourceComponentDustEdit(m_Project, (pollutionSourceWithComponent as PollutionSourceWithComponentDust));
                }
                else if (pollutionSourceWithComponent is PollutionSourceWithComponentEffluvial)
                {
                    frmCurrent = new frmPollutionSourceComponentEffluvialEdit(m_Project, (pollutionSourceWithComponent as PollutionSourceWithComponentEffluvial));
                }
                else if (pollutionSourceWithComponent is PollutionSourceWithComponentGas)
                {
                    frmCurrent = new frmPollutionSourceComponentGasEdit(m_Project, (pollutionSourceWithComponent as PollutionSourceWithComponentGas));
                }
            }

            if (frmCurrent != null)
            {
                frmCurrent.FormBorderStyle = FormBorderStyle.FixedDialog;
                frmCurrent.StartPosition = FormStartPosition.CenterParent;

                // The row is redrawn only after OK; cancelling leaves it as it was.
                if (frmCurrent.ShowDialog() == DialogResult.OK)
                {
                    ShowItemInList(pollutionSourceWithComponent, e.Row);
                }
            }
        }

        /// <summary>
        /// Fires on both showing and hiding, and either way rebuilds the grid from the current
        /// project data.
        /// </summary>
        private void uscPollutionSourceEmissionComponentCollEdit_VisibleChanged(object sender, EventArgs e)
        {
            this.RefreshData();
        }

        /// <summary>
        /// Any dust group change rebuilds the whole grid; the passed collection is not used.
        /// </summary>
        private void m_Project_OnDustGroupCollChanged(object sender, DustGroupColl dustGroupColl)
        {
            this.RefreshData();
        }

        #endregion
    }
}
