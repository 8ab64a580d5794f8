/*
 * A Windows Forms user control that shows a project's emission components in a flex grid and lets
 * the user add, remove, edit, save and import them. Setting the Project property pulls the
 * component and wind rose collections from the project and rebuilds the grid through RefreshData,
 * which writes one row per component via ShowItemInList and keeps the component in the row's
 * UserData. Edits in the grid flow back to the components in lisItemColl_AfterEdit, and a new row
 * gets its component only once a type is chosen in the type cell. The toolbar commands, the
 * Insert/Delete keys and the cell button act on the component of the current row, and ShowButtons
 * keeps the commands' enabled state in step with the data and the cursor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;   // Flex Grid
using C2Extenders;  // Extenders

using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.Common;
using GALMEZA.Symos97.GUI.Properties;

namespace GALMEZA.Symos97.GUI
{
  /// <summary>
  /// Zobrazení a editace komponent emisí.
  /// </summary>
  public class uscEmissionComponentCollEdit : System.Windows.Forms.UserControl , IProjectEdit
  {
    /// <summary>
    /// Type text given to the next row added by ComponentAdd_Click; lisItemColl_AfterEdit updates
    /// it to the type last chosen for a new row, so consecutive additions default to the same type.
    /// </summary>
    string m_LastNewText = "Plyn";

    /// <summary>
    /// These three fields are assigned only in the Project setter; while the collection is null,
    /// RefreshData disables the whole control.
    /// </summary>
    Project m_Project = null;
    WindRoseColl m_WindRoseColl = null;
    EmissionComponentColl m_EmissionComponentColl = null;

    private System.Windows.Forms.Label label1;
    private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
    private System.Windows.Forms.Panel panel2;
    private C1.Win.C1Command.C1ToolBar c1ToolBar1;
    private C1.Win.C1Command.C1CommandLink c1CommandLink4;
    private C1.Win.C1Command.C1CommandLink c1CommandLink3;
    private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
    private C1.Win.C1Command.C1Command ComponentAdd;
    private C1.Win.C1Command.C1Command ComponentRemove;
    private C1.Win.C1Command.C1CommandLink c1CommandLink1;
    private C1.Win.C1Command.C1Command EmissionComponentSave;
    private C1.Win.C1Command.C1CommandLink c1CommandLink2;
    private C1.Win.C1Command.C1Command EmissionComponentLoad;
    private System.Windows.Forms.ImageList imageList1;
    private ContextMenuStrip mnuFlexGridCopy;
    private ToolStripMenuItem Copy;
    private ToolStripMenuItem CopyAll;
    private System.ComponentModel.IContainer components;

    //** Konstruktor *************************************************************
    //****************************************************************************

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public uscEmissionComponentCollEdit()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      //
      // Nastavíme sloupce a řádky.
      //
      lisItemColl.Cols.Count = 0;
      // Removing every column and keeping a single row leaves just the fixed header row, so the
      // columns added below are the only ones. Their order matters: index 0 is "enabled" and index
      // 1 is "type", and StartEditing and SetCellImage elsewhere address those columns by number.
      lisItemColl.Rows.Count = 1;
      lisItemColl.AllowSorting = AllowSortingEnum.SingleColumn;
      lisItemColl.AllowDragging = AllowDraggingEnum.None;
      lisItemColl.KeyActionEnter = KeyActionEnum.MoveAcross;
      lisItemColl.SelectionMode = SelectionModeEnum.Row;
      // Buttons are shown on every row, not just the current one, so the ellipsis button of the
      // description column is always visible.
      lisItemColl.ShowButtons = ShowButtonsEnum.Always;      
      lisItemColl.Styles.Focus.Border.Width = 2;
      lisItemColl.Styles.Focus.Border.Color = Color.Red;
      lisItemColl.Styles.Focus.Border.Direction = BorderDirEnum.Horizontal;
      lisItemColl.Styles.Focus.BackColor = SystemColors.Highlight;
      lisItemColl.Styles.Focus.ForeColor = SystemColors.HighlightText;
      lisItemColl.Styles.EmptyArea.BackColor = SystemColors.Window;

      // přidáme úvodní sloupec
      Column col = lisItemColl.Cols.Add();
      col.Name = "enabled";
      col.Caption = "Zap.";
      col.DataType = typeof(Boolean);
      col.Width = 30;

      col = lisItemColl.Cols.Add();
      col.Name = "type";
      col.Caption = "Typ";
      col.ComboList = "Plyn|Prach";
      // The cell still shows a drop-down of the two type values; new rows open this cell through
      // StartEditing, and the text picked there decides which kind of component
      // lisItemColl_AfterEdit creates.
      col.AllowEditing = false;
      col.DataType = typeof(String);
      col.Width = 50;

      col = lisItemColl.Cols.Add();
      col.Name = "abbrev";
      col.Caption = "Zkratka";
      col.DataType = typeof(String);
      col.Width = 50;

      col = lisItemColl.Cols.Add();
      col.Name = "name";
      col.Caption = "Název";
      col.DataType = typeof(String);
      col.Width = 100;

      col = lisItemColl.Cols.Add();
      col.Name = "windRose";
      col.Caption = "Větrná růžice";
      col.DataType = typeof(String);
      col.Width = 150;

      col = lisItemColl.Cols.Add();
      col.Name = "windRoseStep";
      col.Caption = "Krok výpočtu";
      col.DataType = typeof(double);
      // Format "0.#0" shows at least one integer digit and two decimals, e.g. 5 is shown as 5.00.
      col.Format = "0.#0";
      col.Width = 50;

      col = lisItemColl.Cols.Add();
      col.Name = "description";
      col.Caption = "Poznámka";
      col.DataType = typeof(String);

      // Při změnách volat delegáta.
      col.ComboList = "...";

      //
      // Naplnění dat.
      //
      RefreshData();
    }

    //** Destructor **************************************************************
    //****************************************************************************

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only on explicit disposal are the designer-created components released; base.Dispose
      // always runs.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscEmissionComponentCollEdit));
      this.label1 = new System.Windows.Forms.Label();
      this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.mnuFlexGridCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.Copy = new System.Windows.Forms.ToolStripMenuItem();
      this.CopyAll = new System.Windows.Forms.ToolStripMenuItem();
      this.panel2 = new System.Windows.Forms.Panel();
      this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
      this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
      this.EmissionComponentLoad = new C1.Win.C1Command.C1Command();
      this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
      this.EmissionComponentSave = new C1.Win.C1Command.C1Command();
      this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
      this.ComponentAdd = new C1.Win.C1Command.C1Command();
      this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
      this.ComponentRemove = new C1.Win.C1Command.C1Command();
      this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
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
      this.label1.Size = new System.Drawing.Size(81, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "&Seznam veličin:";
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
      this.lisItemColl.Size = new System.Drawing.Size(136, 59);
      this.lisItemColl.TabIndex = 1;
      this.lisItemColl.RowColChange += new System.EventHandler(this.lisItemColl_RowColChange);
      this.lisItemColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_AfterEdit);
      this.lisItemColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_CellButtonClick);
      this.lisItemColl.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.lisItemColl_KeyDownEdit);
      this.lisItemColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisItemColl_KeyDown);
      // 
      // mnuFlexGridCopy
      // 
      this.mnuFlexGridCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy,
            this.CopyAll});
      this.mnuFlexGridCopy.Name = "mnuFlexGridCopy";
      this.mnuFlexGridCopy.Size = new System.Drawing.Size(190, 48);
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
      // panel2
      // 
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
                  | System.Windows.Forms.AnchorStyles.None)));
      this.panel2.Controls.Add(this.c1ToolBar1);
      this.panel2.Location = new System.Drawing.Point(45, 86);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(104, 24);
      this.panel2.TabIndex = 2;
      // 
      // c1ToolBar1
      // 
      this.c1ToolBar1.CommandHolder = null;
      this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink2,
            this.c1CommandLink1,
            this.c1CommandLink4,
            this.c1CommandLink3});
      this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
      this.c1ToolBar1.Movable = false;
      this.c1ToolBar1.Name = "c1ToolBar1";
      this.c1ToolBar1.Size = new System.Drawing.Size(99, 24);
      this.c1ToolBar1.Text = "c1ToolBar1";
      this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office12Mixed;
      // 
      // c1CommandLink2
      // 
      this.c1CommandLink2.Command = this.EmissionComponentLoad;
      // 
      // EmissionComponentLoad
      // 
      this.EmissionComponentLoad.Icon = ((System.Drawing.Icon)(resources.GetObject("EmissionComponentLoad.Icon")));
      this.EmissionComponentLoad.Name = "EmissionComponentLoad";
      this.EmissionComponentLoad.Text = "Otevřít a přidat veličinu…";
      this.EmissionComponentLoad.Click += new C1.Win.C1Command.ClickEventHandler(this.EmissionComponentLoad_Click);
      // 
      // c1CommandLink1
      // 
      this.c1CommandLink1.Command = this.EmissionComponentSave;
      // 
      // EmissionComponentSave
      // 
      this.EmissionComponentSave.Icon = ((System.Drawing.Icon)(resources.GetObject("EmissionComponentSave.Icon")));
      this.EmissionComponentSave.Name = "EmissionComponentSave";
      this.EmissionComponentSave.Text = "Uložit veličinu…";
      this.EmissionComponentSave.Click += new C1.Win.C1Command.ClickEventHandler(this.EmissionComponentSave_Click);
      // 
      // c1CommandLink4
      // 
      this.c1CommandLink4.Command = this.ComponentAdd;
      this.c1CommandLink4.Delimiter = true;
      // 
      // ComponentAdd
      // 
      this.ComponentAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("ComponentAdd.Icon")));
      this.ComponentAdd.Name = "ComponentAdd";
      this.ComponentAdd.Text = "Přidat novou veličinu (Insert)";
      this.ComponentAdd.Click += new C1.Win.C1Command.ClickEventHandler(this.ComponentAdd_Click);
      // 
      // c1CommandLink3
      // 
      this.c1CommandLink3.Command = this.ComponentRemove;
      // 
      // ComponentRemove
      // 
      this.ComponentRemove.Icon = ((System.Drawing.Icon)(resources.GetObject("ComponentRemove.Icon")));
      this.ComponentRemove.Name = "ComponentRemove";
      this.ComponentRemove.Text = "Odstranit veličinu… (Delete)";
      this.ComponentRemove.Click += new C1.Win.C1Command.ClickEventHandler(this.ComponentRemove_Click);
      // 
      // c1CommandHolder1
      // 
      this.c1CommandHolder1.Commands.Add(this.ComponentAdd);
      this.c1CommandHolder1.Commands.Add(this.ComponentRemove);
      this.c1CommandHolder1.Commands.Add(this.EmissionComponentSave);
      this.c1CommandHolder1.Commands.Add(this.EmissionComponentLoad);
      this.c1CommandHolder1.Owner = this;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      // 
      // uscEmissionComponentCollEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.AutoScrollMinSize = new System.Drawing.Size(152, 112);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.lisItemColl);
      this.Name = "uscEmissionComponentCollEdit";
      this.Size = new System.Drawing.Size(152, 115);
      ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
      this.mnuFlexGridCopy.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    
    //** Akce na tlačítko Add ****************************************************
    //****************************************************************************

    /// <summary>
    /// Akce na tlačítko Add.
    /// </summary>
    private void ComponentAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
      // Předpoklad.
      lisItemColl.AfterEdit -= new RowColEventHandler(lisItemColl_AfterEdit);
      // Both handlers are detached while the row is added, so filling its cells neither counts as
      // a user edit nor triggers a button update.
      lisItemColl.RowColChange -= new System.EventHandler(lisItemColl_RowColChange);

      // The new row has no UserData yet; it stays a placeholder until a type is chosen, and
      // pressing Escape in the type editor removes it again.
      Row row = lisItemColl.AddItem(new object[]{true, m_LastNewText, null, null, null, null});
      
      lisItemColl.AfterEdit += new RowColEventHandler(lisItemColl_AfterEdit);
      lisItemColl.RowColChange += new System.EventHandler(lisItemColl_RowColChange);    

      // Opens the editor on the type column (index 1) of the new row so the user picks the
      // component type first.
      lisItemColl.StartEditing(row.Index, 1);
    }

    //** Akce na tlačítko Remove *************************************************
    //****************************************************************************

    /// <summary>
    /// Akce na tlačítko Remove.
    /// </summary>
    private void ComponentRemove_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
      // The header row carries no component, so when the cursor is on it the item is null and
      // nothing is removed.
      EmissionComponent item = GetCurrentItem();

      // Je vybrané data k odstranění?
      if (item != null)
      {
        // Je OK?
        if (MessageBox.Show(this, "Opravdu chcete odstranit vybranou\nveličinu?", "Zrušit veličinu", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
        {
          // Any open cell editor is closed first, so AfterEdit does not run against the row that
          // is about to be removed.
          lisItemColl.FinishEditing(false);
          
          // Odstranit data z kolekce.
          m_Project.Remove(item);
          
          // Odstranit řádek
          lisItemColl.Rows.Remove(GetRowForItem(item));
        }
      }
    }

    //** Akce na tlačítko EmissionComponentSave **********************************
    //****************************************************************************

    /// <summary>
    /// Uloží aktuální veličinu.
    /// </summary>
    private void EmissionComponentSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
      EmissionComponent emissionComponent = GetCurrentItem();

      // Je vybraná veličina k uložení?
      if (emissionComponent != null )
      {
        // Dlg.
        System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
        dlg.Filter = "Veličina (*.ec)|*.ec";
        dlg.DefaultExt = "ec";
        dlg.FilterIndex = 0;
        // Suggested file name is the abbreviation, or the name when the abbreviation is empty.
        dlg.FileName = emissionComponent.Abbrev.Length == 0 ? emissionComponent.Name : emissionComponent.Abbrev;
        dlg.OverwritePrompt = true;
        dlg.CheckPathExists = true;
        dlg.RestoreDirectory = false;
        dlg.ValidateNames = true;

        // ShowDialog
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          this.Cursor = Cursors.WaitCursor;

          try
          {
            emissionComponent.Save(dlg.FileName);
          }
          catch(Exception Ex)
          {
            MessageBox.Show(this, Ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          
          this.Cursor = Cursors.Default;
        }
      }      
    }

    //** Akce na tlačítko EmissionComponentLoad **********************************
    //****************************************************************************

    /// <summary>
    /// Načte veličinu.
    /// </summary>
    private void EmissionComponentLoad_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
      // Dlg.
      System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
      dlg.Filter = "Veličina (*.ec)|*.ec";
      dlg.DefaultExt = "ec";
      dlg.FilterIndex = 0;
      dlg.CheckPathExists = true;
      dlg.RestoreDirectory = false;
      dlg.ValidateNames = true;

      // ShowDialog
      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        this.Cursor = Cursors.WaitCursor;
        // Repaints right away so the wait cursor appears before the import blocks the UI thread.
        this.Refresh();

        try
        {
          // The import adds to the existing collection and gets the wind rose collection with it.
          // The grid is then rebuilt in full and the item returned by GetLast is rendered again
          // without moving the cursor.
          m_EmissionComponentColl.Import(dlg.FileName, m_WindRoseColl);
          RefreshData();
          ShowButtons();
          ShowItemInList(m_EmissionComponentColl.GetLast(), false);
        }
        catch (Exception Ex)
        {
          MessageBox.Show(this, Ex.Message, "Otevřít a přidat veličinu", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        this.Cursor = Cursors.Default;
      }
    }

    //** Akce na kopírování aktuálních dat ***************************************
    //****************************************************************************

    private void CopyAll_Click(object sender, EventArgs e)
    {
      try
      {
        // CopyAllDataDisplay copies the whole grid and CopyDataDisplay below only the selection.
        // An empty result clears the clipboard instead, since Clipboard.SetText rejects null or
        // empty text.
        string txt = lisItemColl.CopyAllDataDisplay(false);

        if (string.IsNullOrEmpty(txt))
        {
          Clipboard.Clear();
        }
        else
        {
          Clipboard.SetText(txt, TextDataFormat.UnicodeText);
        }
      }
      catch (Exception Ex)
      {
        MessageBox.Show(Ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void Copy_Click(object sender, EventArgs e)
    {
      try
      {
        string txt = lisItemColl.CopyDataDisplay();

        if (string.IsNullOrEmpty(txt))
        {
          Clipboard.Clear();
        }
        else
        {
          Clipboard.SetText(txt, TextDataFormat.UnicodeText);
        }
      }
      catch (Exception Ex)
      {
        MessageBox.Show(Ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    //** Získání dat z aktuálního řádku ******************************************
    //****************************************************************************

    /// <summary>
    /// Nastaví tlačítka.
    /// </summary>
    private void ShowButtons()
    {
      // Loading and adding need only a collection, saving needs at least one component, and
      // removing needs the cursor on a row below the fixed header (Rows.Fixed is 1 here).
      EmissionComponentLoad.Enabled = m_EmissionComponentColl != null;
      EmissionComponentSave.Enabled = m_EmissionComponentColl != null && m_EmissionComponentColl.Count > 0;
      ComponentAdd.Enabled = m_EmissionComponentColl != null;
      ComponentRemove.Enabled = lisItemColl.Row >= lisItemColl.Rows.Fixed;
    }

    /// <summary>
    /// Získá objekt k aktuálnímu řádku.
    /// </summary>
    private EmissionComponent GetCurrentItem()
    {      
      EmissionComponent ret = null;
      // Row is -1 when nothing is selected. Row 0 passes this check, but as the header it has no
      // EmissionComponent in UserData and yields null.
      if (lisItemColl.Row >= 0)
      {
        ret = lisItemColl.Rows[lisItemColl.Row].UserData as EmissionComponent;
      }
      return ret;
    }

    /// <summary>
    /// Vyhledá řádek pro daný objekt.
    /// </summary>
    private C1.Win.C1FlexGrid.Row GetRowForItem(EmissionComponent item)
    {
      EmissionComponent ec;
      // Linear scan over all rows, header included; the header's UserData is not an
      // EmissionComponent and is skipped. Returns null when no row holds the item.
      foreach(C1.Win.C1FlexGrid.Row row in lisItemColl.Rows)
      {
        ec = row.UserData as EmissionComponent;
        if (ec != null && ec == item)
        {
          return row;
        }
      }

      return null;
    }

    /// <summary>
    /// Zobrazí v seznamu zadanou veličinu (pokud item=null, tak nedělá nic).
    /// </summary>
    private void ShowItemInList(EmissionComponent item, bool moveCursor)
    {
      if (item != null)
      {
        Row row = null;

        // Vyhledáme řádek
        row = GetRowForItem(item);
  
        // Pokud se v gridu nenachází, tak jej přidáme.
        if (row == null)
        {                    
          // The row is added with placeholder values, which are all overwritten below.
          row = lisItemColl.AddItem(new object[]{true, null, null, null, -1, null});
          row.UserData = item;
        }

        // AfterEdit is detached while the cells are filled, so these writes are not copied back
        // into the component through the AfterEdit handler.
        lisItemColl.AfterEdit -= new RowColEventHandler(lisItemColl_AfterEdit);
        row["enabled"]     = item.Enabled;
        row["type"]        = item.TypeAsString;
        row["abbrev"]      = item.Abbrev;
        row["name"]        = item.Name;
        row["windRose"]    = item.WindRose;
        row["windRoseStep"]= item.WindRoseStep;
        // The description cell shows the component's ToString() text rather than a stored note.
        row["description"] = item.ToString();

        // Ikona
        if (item is EmissionComponentGas)
        {
          // Icon on the type column by runtime class: images 0, 1 and 2 for gas, dust and the
          // effluvial kind. A class matching none of these keeps whatever image the cell had.
          lisItemColl.SetCellImage(row.Index, 1, imageList1.Images[0]);
        }
        else if (item is EmissionComponentDust)
        {
          lisItemColl.SetCellImage(row.Index, 1, imageList1.Images[1]);
        }        
        else if (item is EmissionComponentEffluvial)
        {
          lisItemColl.SetCellImage(row.Index, 1, imageList1.Images[2]);
        }
        
        lisItemColl.AfterEdit += new RowColEventHandler(lisItemColl_AfterEdit);

        if (moveCursor)
        {
          // Starts editing column 0 when the caller asks for it; RefreshData and the import pass
          // false.
          lisItemColl.StartEditing(row.Index, 0);
        }
      }
    }

    /// <summary>
    /// Refreshne se comboboc.
    /// </summary>
    private void ShowWindRoseColl()
    {
      // DataMap turns the stored wind rose values into display text from the collection's
      // dictionary; without a collection the raw values are shown.
      if (m_WindRoseColl != null)
        lisItemColl.Cols["windRose"].DataMap = m_WindRoseColl.GetAsDictionary();
      else
        lisItemColl.Cols["windRose"].DataMap = null;
    }

    //** Pomocné metody **********************************************************
    //****************************************************************************

    /// <summary>
    /// Kolekce větrnych růžic.
    /// </summary>
    public WindRoseColl WindRoseColl {get{return m_WindRoseColl;}}

    /// <summary>
    /// Kolekce emisních komponent.
    /// </summary>
    public EmissionComponentColl EmissionComponentColl {get{return m_EmissionComponentColl;}}
    
    /// <summary>
    /// Naplní seznam z aktuálních dat.
    /// </summary>
    public void RefreshData()
    {      
      // The wind rose map is set before any row is written, so the rows display with it from the
      // start.
      ShowWindRoseColl();

      if (m_EmissionComponentColl == null)
      {
        this.Enabled = false;
      }
      else
      {
        // Drops every data row and keeps only the header; the grid is then refilled in collection
        // order.
        lisItemColl.Rows.Count = 1;

        foreach(EmissionComponent item in m_EmissionComponentColl)
        {
          ShowItemInList(item, false);
        }
        
        if (m_EmissionComponentColl.Count > 0)
        {
          // Puts the cursor on the first data row so the commands that act on the current item
          // have a target.
          lisItemColl.Row = 1; // První řádek
        }
      }

      ShowButtons();
    }

    //** AfterEdit ***************************************************************
    //****************************************************************************

    private void lisItemColl_AfterEdit(object sender, RowColEventArgs e)
    {
      // Column names are upper-cased, so the comparisons below do not depend on the case of the
      // names set in the constructor.
      string colName = lisItemColl.Cols[e.Col].Name.ToUpper();
      EmissionComponent ec = lisItemColl.Rows[e.Row].UserData as EmissionComponent;
      
      // A row without a component can only be a placeholder from ComponentAdd_Click; choosing its
      // type creates the real component.
      if (colName == "TYPE" && ec == null)
      {
        m_LastNewText = lisItemColl.Rows[e.Row][e.Col].ToString();
        
        // The first two letters of the chosen text pick the class: "PL" gas, "PA" effluvial, "PR"
        // dust. Any other prefix falls to the default label and creates a gas component. For
        // example, "Prach" gives "PR" and a dust component.
        switch(m_LastNewText.ToUpper().Substring(0,2))
        {
          default: 
          case "PL":
            ec = m_EmissionComponentColl.AddGas();
            break;

          case "PA":
            ec = m_EmissionComponentColl.AddEffluvial();
            break;

          case "PR":
            ec = m_EmissionComponentColl.AddDust();
            break;
        }

        // Attaching the component to the row lets later edits on the row reach it, and
        // ShowItemInList fills the rest of the cells and the icon from the new object's values.
        lisItemColl.Rows[e.Row].UserData = ec;
        ShowItemInList(ec, false);
      }
      else if (colName == "ENABLED" && ec != null)
      {
        ec.Enabled = Convert.ToBoolean(lisItemColl.Rows[e.Row][e.Col]);
      }
      else if (colName == "ABBREV" && ec != null)
      {
        ec.Abbrev = Convert.ToString(lisItemColl.Rows[e.Row][e.Col]);
      }
      else if (colName == "NAME" && ec != null)
      {
        ec.Name = Convert.ToString(lisItemColl.Rows[e.Row][e.Col]);
      }
      else if (colName == "WINDROSESTEP" && ec != null)
      {
        // The new step is kept even when the check below warns that it does not suit the chosen
        // wind rose.
        ec.WindRoseStep = Convert.ToDouble(lisItemColl.Rows[e.Row][e.Col]);

        // Warning!
        RecalculateWindRoseException windRoseException = RecalculateWindRose.GetRecalculateWindRoseException(ec.WindRose, ec.WindRoseStep);
        if (windRoseException != null)
        {
          MessageBox.Show(windRoseException.Message, "Kontrola kroku výpočtu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      else if (colName == "WINDROSE" && ec != null)
      {
        // The cell value is converted to a string and used as the key into the wind rose
        // collection.
        ec.WindRose = m_WindRoseColl[Convert.ToString(lisItemColl.Rows[e.Row][e.Col])];
      }
    }

    //** KeyDownEdit *************************************************************
    //****************************************************************************

    private void lisItemColl_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
    {
      string colName = lisItemColl.Cols[e.Col].Name.ToUpper();

      // Escape in the type editor discards the row, so a placeholder row from ComponentAdd_Click
      // never stays without a component. The index is saved before FinishEditing(true) cancels the
      // edit.
      if (colName == "TYPE" && e.KeyCode == Keys.Escape)
      {
        int index = e.Row;
        lisItemColl.FinishEditing(true);
        lisItemColl.Rows.Remove(index);
      }
    }

    //** Zaznamenání posunu *******************************************************
    //*****************************************************************************

    /// <summary>
    /// Zaznamenání posunu.
    /// </summary>
    private void lisItemColl_RowColChange(object sender, EventArgs e)
    {
      // Called on every cursor move, so the Remove command follows whether a data row is selected.
      ShowButtons();
    }

    //** Akce na některé klávesy ***************************************************
    //*****************************************************************************
    
    /// <summary>
    /// Reakce na klávesy.
    /// </summary>
    private void lisItemColl_KeyDown(object sender, KeyEventArgs e)
    {      
      // Insert and Delete act only without modifier keys and go through the same handlers as the
      // toolbar commands.
      switch(e.Modifiers)
      {
        case Keys.None:
          switch(e.KeyCode)
          {
            case Keys.Insert:
              ComponentAdd.PerformClick();
              break;

            case Keys.Delete:
              ComponentRemove.PerformClick();
              break;
          }
          break;
      }
    }

    /// <summary>
    /// Klik na tlačítko v buňce.
    /// </summary>
    private void lisItemColl_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // The dialog is picked by the runtime class of the current row's component, not by the row
      // of the clicked button. When the current row has no component, no dialog opens.
      EmissionComponent item = GetCurrentItem();
      Form frm = null;
      if (item is EmissionComponentGas)
      {
        frm = new frmEmissionComponentGasEdit(item as EmissionComponentGas, m_WindRoseColl);
      }
      else if (item is EmissionComponentDust)
      {
        frm = new frmEmissionComponentDustEdit(item as EmissionComponentDust, m_WindRoseColl);
      }
      else if (item is EmissionComponentEffluvial)
      {
        frm = new frmEmissionComponentEffluvialEdit(item as EmissionComponentEffluvial, m_WindRoseColl);
      }

      if (frm != null)
      {
        frm.FormBorderStyle = FormBorderStyle.FixedDialog;
        frm.StartPosition = FormStartPosition.CenterParent;

        // Only when the dialog ends with OK is the row rewritten from the edited component.
        if (frm.ShowDialog() == DialogResult.OK)
        {
          ShowItemInList(item, false);
        }
      }
    }

    //** Objekt se změnil ********************************************************
    //*****************************************************************************

    private void windRoseColl_OnObjectChanged(object sender)
    {
      // Keeps the wind rose drop-down mapping in step with changes to the wind rose collection.
      ShowWindRoseColl();
    }

    //** Properties **************************************************************
    //*****************************************************************************

    public Project Project
    {
      get
      {
        return m_Project;
      }
      set
      {        
        // Nastavení projektu.
        m_Project = value;

        // With a null project the old collections stay in the fields, and RefreshData below still
        // runs on them.
        if (m_Project != null)
        {
          m_EmissionComponentColl = m_Project.EmissionComponentColl;
          m_WindRoseColl = m_Project.WindRoseColl;

          if (m_WindRoseColl != null)
          {
            // The handler is attached each time a project with a wind rose collection is set.
            m_WindRoseColl.OnObjectChanged += new MutableObjects.ObjectChangedCallBack(windRoseColl_OnObjectChanged);
          }
        }
        
        // The grid and the buttons are rebuilt from the newly assigned collections.
        RefreshData();
      }
    }
  }
}
