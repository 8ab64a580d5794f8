/*
 * Shows a project's pollution sources in a grid that is filtered by group and cluster, and shows
 * the emissions of the current row in the embedded emission editor below it. Setting Project
 * stores the project and its source collection, passes the project to the emission editor and
 * calls RefreshData. RefreshData refills both filter combos, rebuilds the rows sorted by number,
 * and then calls ShowCurrentItem, which updates the emission editor, the count label and which
 * commands are enabled. Each grid row keeps its PollutionSource in UserData, and every lookup from
 * a row back to a source reads it from there. The toolbar, context menu and keyboard commands add,
 * edit, remove, bulk-change, load, save, import and export sources, then redraw the affected rows
 * or the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

using C2Extenders;

using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Seznam zdrojů znečištění projektu (bodové, liniové, plošné) s filtrem podle skupiny a shluku
	/// a pod ním emise vybraného zdroje.
	/// </summary>
	public class uscPollutionSourceCollEdit : System.Windows.Forms.UserControl, IProjectEdit
	{
		/// <summary>
		/// First item of each filter combo. It is a string, not a group or cluster, so IsListed
		/// treats it as "no filter".
		/// </summary>
		private const string m_AllText = "(vše)";
		/// <summary>
		/// Open-dialog filter for the three v.2003 imports; it accepts any file name.
		/// </summary>
		private const string m_FileFilterV2003 = "Soubor ve formátu Symos'97 v.2003 (*.*)|*.*";

		/// <summary>
		/// Hromadně nastavitelné vlastnosti: vlastnost třídy PollutionSourceInitializer a popisek
		/// </summary>
		private static readonly string[] m_ChangeItems = {
			"PollutionSourceGroup", "Skupina",
			"PollutionSourceCluster", "Shluk",
			"Name", "Název",
			"Description", "Popis",
			"Altitude", "Nadmořská výška [m]",
			"Alfa", "Alfa",
			"Pd", "Pd [h]",
			"H", "Bodový – výška komína h [m]",
			"Vs", "Bodový – objem spalin Vs [m³∙sˉ¹]",
			"ts", "Bodový – teplota spalin ts [°C]",
			"d", "Bodový – průměr komína d [m]",
			"w0", "Bodový – rychlost spalin w0 [m∙sˉ¹]",
			"X0el", "Liniový – X0el [m]",
			"Z0el", "Liniový – Z0el [m]",
			"HPL", "Plošný – výška h [m]",
			"VsPL", "Plošný – objem spalin Vs [m³∙sˉ¹]",
			"DeltaHPL", "Plošný – vznos vlečky Delta h [m]",
			"TsPL", "Plošný – teplota spalin ts [°C]",
			"DPL", "Plošný – průměr d [m]",
			"W0PL", "Plošný – rychlost spalin w0 [m∙sˉ¹]",
			"Y0PL", "Plošný – vzdálenost elementů Y0 [m]" };

		/// <summary>
		/// Null until Project is set. While it is null, RefreshData disables the whole control,
		/// which also blocks every command handler below.
		/// </summary>
		private Project m_Project = null;
		/// <summary>
		/// Cached from m_Project.PollutionSourceColl by the Project setter. Handlers use it without
		/// a null check because the control is enabled only when it is non-null.
		/// </summary>
		private PollutionSourceColl m_PollutionSourceColl = null;
		/// <summary>
		/// Plnění filtrů nemá obnovovat seznam
		/// </summary>
		private bool m_FilterLock = false;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labGroup;
		private System.Windows.Forms.Label labCluster;
		private System.Windows.Forms.Label labCount;
		private System.Windows.Forms.Label labEmission;
		private System.Windows.Forms.ComboBox cboFilterGroup;
		private System.Windows.Forms.ComboBox cboFilterCluster;
		/// <summary>
		/// Each data row carries its PollutionSource in Row.UserData. Row 0 is the only fixed row
		/// and holds the captions.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid lisPollutionSourceColl;
		/// <summary>
		/// Shows and edits the emissions of whichever source ShowCurrentItem passes to it, or
		/// nothing when that source is null.
		/// </summary>
		private GALMEZA.Symos97.GUI.uscPollutionSourceEmissionComponentCollEdit uscPollutionSourceEmissionComponentCollEdit1;
		private C1.Win.C1Command.C1ToolBar c1ToolBar1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		/// <summary>
		/// InitializeComponent stores the source type in this command's UserData, and
		/// PollutionSourceAdd_Click reads it back. The same applies to the line and square add
		/// commands.
		/// </summary>
		private C1.Win.C1Command.C1Command PollutionSourcePointAdd;
		private C1.Win.C1Command.C1Command PollutionSourceLineAdd;
		private C1.Win.C1Command.C1Command PollutionSourceSquareAdd;
		private C1.Win.C1Command.C1Command PollutionSourceEdit;
		private C1.Win.C1Command.C1Command PollutionSourceRemove;
		private C1.Win.C1Command.C1Command PollutionSourceCollLoad;
		private C1.Win.C1Command.C1Command PollutionSourceCollSave;
		private C1.Win.C1Command.C1Command PollutionSourceCollImport;
		private C1.Win.C1Command.C1Command PollutionSourceComponentImport;
		private C1.Win.C1Command.C1Command PollutionSourceDustImport;
		private C1.Win.C1Command.C1Command PollutionSourceCollExport;
		private C1.Win.C1Command.C1Command PollutionSourceCollChange;
		private C1.Win.C1Command.C1Command DataCopy;
		private C1.Win.C1Command.C1Command AllDataCopy;
		private C1.Win.C1Command.C1Command SelectAll;
		private System.ComponentModel.IContainer components = null;

		public uscPollutionSourceCollEdit()
		{
			InitializeComponent();

			// Redraw stays off while the columns are rebuilt. Clearing Cols first means the grid
			// has only the named columns added below.
			lisPollutionSourceColl.Redraw = false;
			lisPollutionSourceColl.Cols.Count = 0;
			// Zůstane jen záhlaví, řádky přidává RefreshData
			lisPollutionSourceColl.Rows.Count = 1;
			// Sorting and column dragging are off, so the row order stays the by-number order that
			// RefreshData builds.
			lisPollutionSourceColl.AllowSorting = AllowSortingEnum.None;
			lisPollutionSourceColl.AllowDragging = AllowDraggingEnum.None;
			lisPollutionSourceColl.KeyActionEnter = KeyActionEnum.None;			// Enter edituje zdroj
			// RowRange selects blocks of whole rows. GetSelectedItems then reads them from TopRow
			// to BottomRow.
			lisPollutionSourceColl.SelectionMode = SelectionModeEnum.RowRange;
			lisPollutionSourceColl.ExtendLastCol = true;
			lisPollutionSourceColl.Styles.Focus.BackColor = System.Drawing.SystemColors.Highlight;
			lisPollutionSourceColl.Styles.Focus.ForeColor = System.Drawing.SystemColors.HighlightText;
			lisPollutionSourceColl.Styles.EmptyArea.BackColor = System.Drawing.SystemColors.Window;
			// These names are the keys used by ShowItemInList and the AfterEdit handler. AddColumn
			// makes only "enabled" editable.
			AddColumn("enabled", "Zap.", typeof(bool), 30);
			AddColumn("number", "Číslo", typeof(int), 45);
			AddColumn("name", "Název", typeof(string), 90);
			AddColumn("type", "Typ", typeof(string), 55);
			AddColumn("group", "Skupina", typeof(string), 70);
			AddColumn("cluster", "Shluk", typeof(string), 70);
			AddColumn("x", "X [m]", typeof(float), 70);
			AddColumn("y", "Y [m]", typeof(float), 70);
			AddColumn("altitude", "Z [m n. m.]", typeof(float), 60);
			AddColumn("parameters", "Parametry", typeof(string), 200);
			AddColumn("description", "Popis", typeof(string), 100);
			lisPollutionSourceColl.Redraw = true;

			// No project exists yet at this point, so the control starts disabled with an empty
			// list and a count of 0.
			RefreshData();
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The three add commands share one handler that reads the source type from UserData. The
		/// component and dust imports share one handler that tells them apart by sender. The
		/// commands are linked into both the toolbar and the grid's context menu, and the filter
		/// combos, grid events and VisibleChanged are wired to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.labGroup = new System.Windows.Forms.Label();
			this.labCluster = new System.Windows.Forms.Label();
			this.labCount = new System.Windows.Forms.Label();
			this.labEmission = new System.Windows.Forms.Label();
			this.cboFilterGroup = new System.Windows.Forms.ComboBox();
			this.cboFilterCluster = new System.Windows.Forms.ComboBox();
			this.lisPollutionSourceColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.uscPollutionSourceEmissionComponentCollEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceEmissionComponentCollEdit();
			this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.PollutionSourcePointAdd = NewCommand("PollutionSourcePointAdd", "Přidat bodový zdroj znečištění… (Insert)", new ClickEventHandler(this.PollutionSourceAdd_Click));
			this.PollutionSourceLineAdd = NewCommand("PollutionSourceLineAdd", "Přidat liniový zdroj znečištění…", new ClickEventHandler(this.PollutionSourceAdd_Click));
			this.PollutionSourceSquareAdd = NewCommand("PollutionSourceSquareAdd", "Přidat plošný zdroj znečištění…", new ClickEventHandler(this.PollutionSourceAdd_Click));
			this.PollutionSourceEdit = NewCommand("PollutionSourceEdit", "Upravit zdroj znečištění… (Enter)", new ClickEventHandler(this.PollutionSourceEdit_Click));
			this.PollutionSourceRemove = NewCommand("PollutionSourceRemove", "Odstranit zdroje znečištění… (Delete)", new ClickEventHandler(this.PollutionSourceRemove_Click));
			this.PollutionSourceCollLoad = NewCommand("PollutionSourceCollLoad", "Načíst zdroje znečištění ze souboru…", new ClickEventHandler(this.PollutionSourceCollLoad_Click));
			this.PollutionSourceCollSave = NewCommand("PollutionSourceCollSave", "Uložit zdroje znečištění do souboru…", new ClickEventHandler(this.PollutionSourceCollSave_Click));
			this.PollutionSourceCollImport = NewCommand("PollutionSourceCollImport", "Importovat zdroje znečištění (v.2003)…", new ClickEventHandler(this.PollutionSourceCollImport_Click));
			this.PollutionSourceComponentImport = NewCommand("PollutionSourceComponentImport", "Importovat parametry zdrojů a emise veličiny (v.2003)…", new ClickEventHandler(this.PollutionSourceComponentImport_Click));
			this.PollutionSourceDustImport = NewCommand("PollutionSourceDustImport", "Importovat frakce prachu (v.2003)…", new ClickEventHandler(this.PollutionSourceComponentImport_Click));
			this.PollutionSourceCollExport = NewCommand("PollutionSourceCollExport", "Exportovat zdroje znečištění do textového souboru…", new ClickEventHandler(this.PollutionSourceCollExport_Click));
			this.PollutionSourceCollChange = NewCommand("PollutionSourceCollChange", "Hromadná změna vybraných zdrojů znečištění…", new ClickEventHandler(this.PollutionSourceCollChange_Click));
			this.DataCopy = NewCommand("DataCopy", "&Kopírovat", new ClickEventHandler(this.DataCopy_Click));
			this.AllDataCopy = NewCommand("AllDataCopy", "Kopírovat &vše", new ClickEventHandler(this.AllDataCopy_Click));
			this.SelectAll = NewCommand("SelectAll", "Vybr&at vše", new ClickEventHandler(this.SelectAll_Click));
			this.PollutionSourcePointAdd.UserData = typeof(PollutionSourcePoint);
			this.PollutionSourceLineAdd.UserData = typeof(PollutionSourceLine);
			this.PollutionSourceSquareAdd.UserData = typeof(PollutionSourceSquare);
			((System.ComponentModel.ISupportInitialize)(this.lisPollutionSourceColl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.SuspendLayout();
			// 
			// c1ToolBar1
			// 
			this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
			this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
				NewLink(this.PollutionSourcePointAdd, "Bodový", false),
				NewLink(this.PollutionSourceLineAdd, "Liniový", false),
				NewLink(this.PollutionSourceSquareAdd, "Plošný", false),
				NewLink(this.PollutionSourceEdit, "Upravit", true),
				NewLink(this.PollutionSourceRemove, "Odstranit", false),
				NewLink(this.PollutionSourceCollLoad, "Načíst", true),
				NewLink(this.PollutionSourceCollSave, "Uložit", false),
				NewLink(this.PollutionSourceCollExport, "Export", false),
				NewLink(this.PollutionSourceCollImport, "Import zdrojů", true),
				NewLink(this.PollutionSourceComponentImport, "Import emisí", false),
				NewLink(this.PollutionSourceDustImport, "Import prachu", false),
				NewLink(this.PollutionSourceCollChange, "Hromadná změna", true)});
			this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.c1ToolBar1.Movable = false;
			this.c1ToolBar1.Name = "c1ToolBar1";
			this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
				NewLink(this.PollutionSourcePointAdd, null, false),
				NewLink(this.PollutionSourceLineAdd, null, false),
				NewLink(this.PollutionSourceSquareAdd, null, false),
				NewLink(this.PollutionSourceEdit, null, true),
				NewLink(this.PollutionSourceRemove, null, false),
				NewLink(this.PollutionSourceCollChange, null, false),
				NewLink(this.DataCopy, null, true),
				NewLink(this.AllDataCopy, null, false),
				NewLink(this.SelectAll, null, true)});
			// 
			// c1CommandHolder1
			// 
			foreach (C1.Win.C1Command.C1Command command in new C1.Win.C1Command.C1Command[] { this.PollutionSourcePointAdd, this.PollutionSourceLineAdd,
				this.PollutionSourceSquareAdd, this.PollutionSourceEdit, this.PollutionSourceRemove, this.PollutionSourceCollLoad, this.PollutionSourceCollSave,
				this.PollutionSourceCollImport, this.PollutionSourceComponentImport, this.PollutionSourceDustImport, this.PollutionSourceCollExport,
				this.PollutionSourceCollChange, this.DataCopy, this.AllDataCopy, this.SelectAll, this.c1ContextMenu1 })
			{
				this.c1CommandHolder1.Commands.Add(command);
			}
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisPollutionSourceColl, this.c1ContextMenu1);
			// 
			// labGroup, cboFilterGroup, labCluster, cboFilterCluster
			// 
			this.labGroup.AutoSize = true;
			this.labGroup.Location = new System.Drawing.Point(8, 35);
			this.labGroup.Name = "labGroup";
			this.labGroup.Text = "Skupina:";
			this.cboFilterGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilterGroup.Location = new System.Drawing.Point(64, 32);
			this.cboFilterGroup.Name = "cboFilterGroup";
			this.cboFilterGroup.Size = new System.Drawing.Size(150, 21);
			this.cboFilterGroup.TabIndex = 1;
			this.cboFilterGroup.SelectedIndexChanged += new System.EventHandler(this.cboFilter_SelectedIndexChanged);
			this.labCluster.AutoSize = true;
			this.labCluster.Location = new System.Drawing.Point(224, 35);
			this.labCluster.Name = "labCluster";
			this.labCluster.Text = "Shluk:";
			this.cboFilterCluster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilterCluster.Location = new System.Drawing.Point(268, 32);
			this.cboFilterCluster.Name = "cboFilterCluster";
			this.cboFilterCluster.Size = new System.Drawing.Size(150, 21);
			this.cboFilterCluster.TabIndex = 2;
			this.cboFilterCluster.SelectedIndexChanged += new System.EventHandler(this.cboFilter_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 60);
			this.label1.Name = "label1";
			this.label1.Text = "Seznam zdrojů znečištění";
			// 
			// lisPollutionSourceColl
			// 
			this.lisPollutionSourceColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lisPollutionSourceColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisPollutionSourceColl.Location = new System.Drawing.Point(8, 76);
			this.lisPollutionSourceColl.Name = "lisPollutionSourceColl";
			this.lisPollutionSourceColl.Rows.DefaultSize = 17;
			this.lisPollutionSourceColl.Size = new System.Drawing.Size(464, 188);
			this.lisPollutionSourceColl.TabIndex = 3;
			this.lisPollutionSourceColl.RowColChange += new System.EventHandler(this.lisPollutionSourceColl_RowColChange);
			this.lisPollutionSourceColl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisPollutionSourceColl_AfterEdit);
			this.lisPollutionSourceColl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lisPollutionSourceColl_KeyDown);
			this.lisPollutionSourceColl.DoubleClick += new System.EventHandler(this.PollutionSourceEdit_Click);
			// 
			// labCount
			// 
			this.labCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labCount.AutoSize = true;
			this.labCount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.labCount.Location = new System.Drawing.Point(8, 268);
			this.labCount.Name = "labCount";
			this.labCount.Text = "Počet: 0";
			// 
			// labEmission
			// 
			this.labEmission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labEmission.AutoSize = true;
			this.labEmission.Location = new System.Drawing.Point(8, 288);
			this.labEmission.Name = "labEmission";
			this.labEmission.Text = "Emise vybraného zdroje znečištění";
			// 
			// uscPollutionSourceEmissionComponentCollEdit1
			// 
			this.uscPollutionSourceEmissionComponentCollEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.uscPollutionSourceEmissionComponentCollEdit1.Location = new System.Drawing.Point(8, 304);
			this.uscPollutionSourceEmissionComponentCollEdit1.Name = "uscPollutionSourceEmissionComponentCollEdit1";
			this.uscPollutionSourceEmissionComponentCollEdit1.Size = new System.Drawing.Size(464, 128);
			this.uscPollutionSourceEmissionComponentCollEdit1.TabIndex = 4;
			// 
			// uscPollutionSourceCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(420, 360);
			this.Controls.Add(this.lisPollutionSourceColl);
			this.Controls.Add(this.uscPollutionSourceEmissionComponentCollEdit1);
			this.Controls.Add(this.labGroup);
			this.Controls.Add(this.cboFilterGroup);
			this.Controls.Add(this.labCluster);
			this.Controls.Add(this.cboFilterCluster);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labCount);
			this.Controls.Add(this.labEmission);
			this.Controls.Add(this.c1ToolBar1);
			this.Name = "uscPollutionSourceCollEdit";
			this.Size = new System.Drawing.Size(480, 440);
			this.VisibleChanged += new System.EventHandler(this.uscPollutionSourceCollEdit_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.lisPollutionSourceColl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Pomocné metody
		private static C1Command NewCommand(string name, string text, ClickEventHandler click)
		{
			// The same text is used as the caption and the tooltip. A toolbar link can override
			// the caption through NewLink.
			C1Command command = new C1Command();
			command.Name = name;
			command.Text = text;
			command.ToolTipText = text;
			command.Click += click;
			return command;
		}

		/// <summary>
		/// Odkaz na příkaz; bez textu se zobrazí text příkazu
		/// </summary>
		private static C1CommandLink NewLink(C1Command command, string text, bool delimiter)
		{
			C1CommandLink link = new C1CommandLink(command);
			if (text != null) link.Text = text;
			link.Delimiter = delimiter;
			return link;
		}

		/// <summary>
		/// Sloupec seznamu; měnit v seznamu lze jen zapnutí zdroje, ostatní se edituje v dialogu
		/// </summary>
		private void AddColumn(string name, string caption, Type dataType, int width)
		{
			Column col = lisPollutionSourceColl.Cols.Add();
			col.Name = name;
			col.Caption = caption;
			col.DataType = dataType;
			col.Width = width;
			col.AllowEditing = (name == "enabled");
		}

		/// <summary>
		/// Naplní výběr prázdnou položkou a položkami kolekce; výběr se podle možnosti zachová
		/// </summary>
		private static void FillCombo(ComboBox combo, string emptyText, IEnumerable items)
		{
			// The old selection is read before Clear. After the refill, IndexOf finds it again,
			// and Math.Max turns a missing item (-1) into 0, the empty item. Example: group "B" is
			// selected and has been deleted, so the combo falls back to index 0. Setting
			// SelectedIndex raises SelectedIndexChanged, which is why FillFilters sets
			// m_FilterLock around these calls.
			object selected = combo.SelectedItem;
			combo.Items.Clear();
			combo.Items.Add(emptyText);
			if (items != null)
			{
				foreach (object item in items) combo.Items.Add(item);
			}
			combo.SelectedIndex = (selected == null) ? 0 : Math.Max(0, combo.Items.IndexOf(selected));
		}

		private string ShowOpenFileDialog(string filter)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = filter;
			dlg.CheckFileExists = true;
			dlg.RestoreDirectory = false;
			// Returns null when the user cancels, and every caller stops on null.
			return (dlg.ShowDialog(this) == DialogResult.OK) ? dlg.FileName : null;
		}

		private SaveFileDialog ShowSaveFileDialog(string filter, string defaultExt)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = filter;
			dlg.DefaultExt = defaultExt;
			dlg.OverwritePrompt = true;
			dlg.RestoreDirectory = false;
			// Returns the dialog rather than just the name, because the export also needs
			// FilterIndex.
			return (dlg.ShowDialog(this) == DialogResult.OK) ? dlg : null;
		}

		/// <summary>
		/// Provede akci; chybu oznámí uživateli
		/// </summary>
		private void RunAction(string caption, MethodInvoker action)
		{
			// Any exception from the action is shown under the given caption and not rethrown. The
			// caller therefore always goes on to the refresh that follows its RunAction call.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				action();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Po načtení mohly přibýt skupiny a shluky: oznámí se jejich panelům a obnoví se seznam
		/// </summary>
		private void RefreshAfterLoad()
		{
			m_Project.InvokeSourceGroupChanged();
			m_Project.InvokeSourceClusterChanged();
			RefreshData();
		}

		private static void SetClipboard(string text)
		{
			// Prázdný text schránka nepřijme, proto se vymaže
			if (string.IsNullOrEmpty(text)) Clipboard.Clear();
			else Clipboard.SetText(text, TextDataFormat.UnicodeText);
		}
		#endregion

		#region Zobrazení
		/// <summary>
		/// Obnoví filtry a seznam zdrojů znečištění
		/// </summary>
		public void RefreshData()
		{
			// Disabling the whole control also blocks the grid, the filters and the keyboard
			// shortcuts when there is no collection.
			this.Enabled = (m_PollutionSourceColl != null);
			// The filters are refilled first because IsListed reads their current selection.
			FillFilters();

			lisPollutionSourceColl.Redraw = false;
			// Keeps only the caption row; every data row is rebuilt below.
			lisPollutionSourceColl.Rows.Count = 1;
			if (m_PollutionSourceColl != null)
			{
				List<PollutionSource> items = new List<PollutionSource>();
				foreach (PollutionSource item in m_PollutionSourceColl)
				{
					if (IsListed(item)) items.Add(item);
				}
				// Sorts by Number ascending. List.Sort is unstable, so sources with equal numbers
				// have no guaranteed order among themselves.
				items.Sort(delegate(PollutionSource a, PollutionSource b) { return a.Number.CompareTo(b.Number); });
				foreach (PollutionSource item in items)
				{
					// moveCursor is false here because the cursor is placed once below, after all
					// rows exist.
					ShowItemInList(item, false);
				}
				// Puts the cursor on the first data row. With no rows, ShowCurrentItem gets a null
				// source and disables editing, removal and bulk change.
				if (items.Count > 0) lisPollutionSourceColl.Row = 1;
			}
			lisPollutionSourceColl.Redraw = true;
			ShowCurrentItem();
		}

		/// <summary>
		/// Skupina se změnila nebo přibyla: obnoví filtry a řádky jejích zdrojů
		/// </summary>
		public void RefreshData(PollutionSourceGroup pollutionSourceGroup)
		{
			FillFilters();
			// Only rows already in the grid are rewritten. A source that newly matches the current
			// filter appears only after a full RefreshData.
			foreach (Row row in lisPollutionSourceColl.Rows)
			{
				PollutionSource item = row.UserData as PollutionSource;
				if (item != null && item.PollutionSourceGroup == pollutionSourceGroup) ShowItemInList(item, false);
			}
		}

		/// <summary>
		/// Shluk se změnil nebo přibyl: obnoví filtry a řádky jeho zdrojů
		/// </summary>
		public void RefreshData(PollutionSourceCluster pollutionSourceCluster)
		{
			FillFilters();
			// Same as the group overload, but matches rows on the source's cluster.
			foreach (Row row in lisPollutionSourceColl.Rows)
			{
				PollutionSource item = row.UserData as PollutionSource;
				if (item != null && item.PollutionSourceCluster == pollutionSourceCluster) ShowItemInList(item, false);
			}
		}

		private void FillFilters()
		{
			m_FilterLock = true;
			// Without a project, each combo holds only the "(vše)" item.
			FillCombo(cboFilterGroup, m_AllText, (m_Project == null) ? null : m_Project.PollutionSourceGroupColl);
			FillCombo(cboFilterCluster, m_AllText, (m_Project == null) ? null : m_Project.PollutionSourceClusterColl);
			m_FilterLock = false;
		}

		/// <summary>
		/// Zdroj vyhovuje filtru skupiny a shluku
		/// </summary>
		private bool IsListed(PollutionSource item)
		{
			// When "(vše)" is selected, the as cast gives null and that half of the test matches
			// every source.
			PollutionSourceGroup group = cboFilterGroup.SelectedItem as PollutionSourceGroup;
			PollutionSourceCluster cluster = cboFilterCluster.SelectedItem as PollutionSourceCluster;
			// Example: group A is selected and the cluster is "(vše)". A source in A with any
			// cluster is listed; a source in B, or with no group, is not.
			return (group == null || item.PollutionSourceGroup == group) && (cluster == null || item.PollutionSourceCluster == cluster);
		}

		/// <summary>
		/// Zobrazení (aktualizace) jednoho zdroje v seznamu
		/// </summary>
		private void ShowItemInList(PollutionSource item, bool moveCursor)
		{
			// Updates the source's existing row, or appends a new one. The UserData link is set
			// only when the row is created.
			Row row = GetRowForItem(item);
			if (row == null)
			{
				row = lisPollutionSourceColl.AddItem(string.Empty);
				row.UserData = item;
			}
			row["enabled"] = item.Enabled;
			row["number"] = item.Number;
			row["name"] = item.Name;
			row["type"] = item.GetTypeAsString();
			// A missing group or cluster is shown as an empty cell, not as the text of a null.
			row["group"] = (item.PollutionSourceGroup == null) ? string.Empty : item.PollutionSourceGroup.ToString();
			row["cluster"] = (item.PollutionSourceCluster == null) ? string.Empty : item.PollutionSourceCluster.ToString();
			row["x"] = item.Location.X;
			row["y"] = item.Location.Y;
			row["altitude"] = item.Altitude;
			// The parameters column shows the source's ToString text, and the type column shows
			// GetTypeAsString.
			row["parameters"] = item.ToString();
			row["description"] = item.Description;
			// Only adding passes true, so a new source becomes the current row.
			if (moveCursor) lisPollutionSourceColl.SetRowSafe(row.Index);
		}

		private Row GetRowForItem(PollutionSource item)
		{
			// Linear search over all rows, including the caption row, which carries no source in
			// UserData. Each call costs one pass over the grid.
			foreach (Row row in lisPollutionSourceColl.Rows)
			{
				PollutionSource rowItem = row.UserData as PollutionSource;
				// Rows are matched by reference to the source object.
				if (rowItem != null && rowItem == item) return row;
			}
			return null;
		}

		private PollutionSource GetCurrentItem()
		{
			// The as cast gives null when the current row carries no source.
			return lisPollutionSourceColl.GetCurrentUserDataSafe() as PollutionSource;
		}

		/// <summary>
		/// Zdroje ve vybraných řádcích
		/// </summary>
		private List<PollutionSource> GetSelectedItems()
		{
			List<PollutionSource> items = new List<PollutionSource>();
			if (lisPollutionSourceColl.Selection.IsValid)
			{
				// Starts at the first non-fixed row, so a selection that reaches into the caption
				// row skips it. Example: a selection of rows 0..3 yields the sources in rows 1, 2
				// and 3.
				for (int i = Math.Max(lisPollutionSourceColl.Rows.Fixed, lisPollutionSourceColl.Selection.TopRow); i <= lisPollutionSourceColl.Selection.BottomRow; i++)
				{
					PollutionSource item = lisPollutionSourceColl.Rows[i].UserData as PollutionSource;
					if (item != null) items.Add(item);
				}
			}
			return items;
		}

		/// <summary>
		/// Emise aktuálního zdroje, počet a tlačítka
		/// </summary>
		private void ShowCurrentItem()
		{
			PollutionSource item = GetCurrentItem();
			uscPollutionSourceEmissionComponentCollEdit1.PollutionSource = item;
			// Listed rows against the whole collection. Example: "Počet: 3 z 10" when the filters
			// hide 7 sources.
			labCount.Text = string.Format("Počet: {0} z {1}", lisPollutionSourceColl.Rows.Count - lisPollutionSourceColl.Rows.Fixed,
				(m_PollutionSourceColl == null) ? 0 : m_PollutionSourceColl.Count);
			bool isColl = (m_PollutionSourceColl != null);
			foreach (C1Command command in c1CommandHolder1.Commands)
			{
				// First every command follows whether a collection exists. Then edit, remove and
				// bulk change are turned off when no current source exists.
				command.Enabled = isColl;
			}
			PollutionSourceEdit.Enabled = PollutionSourceRemove.Enabled = PollutionSourceCollChange.Enabled = (item != null);
		}
		#endregion

		#region Příkazy
		/// <summary>
		/// Přidá nový zdroj daného typu s výchozími hodnotami, číslem o 1 vyšším než dosud nejvyšší
		/// a se skupinou a shlukem podle filtru, a zobrazí ho v seznamu
		/// </summary>
		/// <param name="pollutionSourceType">PollutionSourcePoint, PollutionSourceLine nebo PollutionSourceSquare</param>
		/// <returns>Nový zdroj znečištění</returns>
		public PollutionSource AddPollutionSource(Type pollutionSourceType)
		{
			PollutionSource item;
			// Any type other than line or square, including null, creates a point source.
			if (pollutionSourceType == typeof(PollutionSourceLine)) item = m_PollutionSourceColl.AddPollutionSourceLine();
			else if (pollutionSourceType == typeof(PollutionSourceSquare)) item = m_PollutionSourceColl.AddPollutionSourceSquare();
			else item = m_PollutionSourceColl.AddPollutionSourcePoint();

			// One above GetMaxNumber's result; for example, a maximum of 7 gives 8.
			item.Number = m_PollutionSourceColl.GetMaxNumber() + 1;
			// An empty name is replaced by the number as text, for example "8".
			if (item.Name.Length == 0) item.Name = item.Number.ToString();
			// The current filter selections become the new source's group and cluster, so the new
			// source matches the filter and stays listed.
			if (cboFilterGroup.SelectedItem is PollutionSourceGroup) item.PollutionSourceGroup = (PollutionSourceGroup)cboFilterGroup.SelectedItem;
			if (cboFilterCluster.SelectedItem is PollutionSourceCluster) item.PollutionSourceCluster = (PollutionSourceCluster)cboFilterCluster.SelectedItem;
			ShowItemInList(item, true);
			ShowCurrentItem();
			return item;
		}

		/// <summary>
		/// Editace zdroje v dialogu (plošný zdroj ve svém dialogu, ostatní v uscPollutionSourceEdit)
		/// </summary>
		/// <returns>Uživatel změny potvrdil</returns>
		private bool EditItem(PollutionSource item)
		{
			// Square sources open their own form; every other type gets the generic dialog built
			// by CreateEditForm.
			Form frm = (item is PollutionSourceSquare) ? new frmPollutionSourceSquareEdit((PollutionSourceSquare)item, m_Project) : CreateEditForm(item);
			// The using block disposes the form once ShowDialog returns, on both OK and Cancel.
			using (frm)
			{
				if (frm.ShowDialog(this) != DialogResult.OK) return false;
			}
			// The row is rewritten only after OK.
			ShowItemInList(item, false);
			return true;
		}

		/// <summary>
		/// Dialog s uscPollutionSourceEdit; OK zapíše hodnoty do zdroje
		/// </summary>
		private Form CreateEditForm(PollutionSource item)
		{
			Form frm = new Form();
			uscPollutionSourceEdit usc = new uscPollutionSourceEdit();
			Button butOk = new Button();
			Button butCancel = new Button();
			usc.Location = new Point(0, 8);
			usc.Init(item, m_Project);
			butOk.Text = "&OK";
			butOk.SetBounds(320, 348, 72, 24);
			// DialogResult is set only after Confirm succeeds. If Confirm throws, its message is
			// shown and the dialog stays open for correction.
			butOk.Click += delegate
			{
				try
				{
					// Zdroj se změní až po potvrzení, takže Storno po odpovědi Ne nic nezapíše.
					if (!(item is PollutionSourcePoint) || usc.IsVsValid() || MessageBox.Show(frm, "Podle zadaných parametrů (d, w0, ts) je hodnota Vs (objem spalin) chybná.\n\nMám hodnoty přesto uložit?",
						"Kontrola parametrů", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						usc.Confirm();
						frm.DialogResult = DialogResult.OK;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(frm, ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			};
			butCancel.Text = "&Storno";
			// Cancel closes the dialog through its DialogResult without calling Confirm, so the
			// source keeps its old values.
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.SetBounds(400, 348, 72, 24);
			frm.Text = item.GetTypeAsString() + " zdroj znečištění";
			frm.ClientSize = new Size(480, 380);
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.MaximizeBox = frm.MinimizeBox = frm.ShowInTaskbar = false;
			frm.StartPosition = FormStartPosition.CenterParent;
			// Enter triggers the OK handler and Esc triggers Storno.
			frm.AcceptButton = butOk;
			frm.CancelButton = butCancel;
			frm.Controls.AddRange(new Control[] { usc, butOk, butCancel });
			return frm;
		}

		/// <summary>
		/// Přidání zdroje daného typu (UserData příkazu) a jeho editace; při Storno se zdroj zase odebere
		/// </summary>
		private void PollutionSourceAdd_Click(object sender, ClickEventArgs e)
		{
			// The source is already in the collection before its dialog opens. On Storno,
			// RemoveItems takes it out of the project and drops its row again.
			PollutionSource item = AddPollutionSource((Type)((C1Command)sender).UserData);
			if (!EditItem(item)) RemoveItems(new List<PollutionSource>(new PollutionSource[] { item }));
		}

		/// <summary>
		/// Editace aktuálního zdroje (příkaz, dvojklik, Enter)
		/// </summary>
		private void PollutionSourceEdit_Click(object sender, EventArgs e)
		{
			PollutionSource item = GetCurrentItem();
			// Serves the command, a double-click and Enter. It does nothing when the cursor is on
			// no source.
			if (item != null) EditItem(item);
		}

		/// <summary>
		/// Odstranění vybraných zdrojů
		/// </summary>
		private void PollutionSourceRemove_Click(object sender, ClickEventArgs e)
		{
			// Ends any cell edit in progress before the selection is read.
			lisPollutionSourceColl.FinishEditing(false);
			List<PollutionSource> items = GetSelectedItems();
			if (items.Count == 0) return;
			string message = (items.Count == 1) ? string.Format("Opravdu chcete odstranit zdroj znečištění '{0}'?", items[0].Name) :
				string.Format("Opravdu chcete odstranit vybrané zdroje znečištění?\n\nPočet vybraných zdrojů: {0}", items.Count);
			if (MessageBox.Show(this, message, "Odstranit zdroje znečištění", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				RemoveItems(items);
			}
		}

		/// <summary>
		/// Odebere zdroje z projektu (i s jejich emisemi) a ze seznamu
		/// </summary>
		private void RemoveItems(List<PollutionSource> items)
		{
			// The cursor row index is remembered. After the rows are removed, the cursor is set
			// back to that index, which now holds the row that moved up into that place.
			int focusRow = lisPollutionSourceColl.Row;
			foreach (PollutionSource item in items)
			{
				// Each source is removed through the project before its grid row is dropped.
				m_Project.Remove(item);
				Row row = GetRowForItem(item);
				if (row != null) lisPollutionSourceColl.Rows.Remove(row);
			}
			lisPollutionSourceColl.SetRowSafe(focusRow);
			ShowCurrentItem();
		}

		private void PollutionSourceCollLoad_Click(object sender, ClickEventArgs e)
		{
			string fileName = ShowOpenFileDialog(PollutionSourceColl.FileFilter);
			if (fileName == null) return;
			// RunAction swallows a load error, so RefreshAfterLoad runs in either case.
			RunAction("Načíst zdroje znečištění", delegate
			{
				m_PollutionSourceColl.Load(fileName, m_Project.PollutionSourceGroupColl, m_Project.PollutionSourceClusterColl);
			});
			RefreshAfterLoad();
		}

		private void PollutionSourceCollSave_Click(object sender, ClickEventArgs e)
		{
			// Returns without saving when the user cancels the dialog.
			SaveFileDialog dlg = ShowSaveFileDialog(PollutionSourceColl.FileFilter, PollutionSourceColl.FileExt);
			// Load čte nekomprimované XML
			if (dlg != null) RunAction("Uložit zdroje znečištění", delegate { m_PollutionSourceColl.Save(dlg.FileName, false); });
		}

		private void PollutionSourceCollExport_Click(object sender, ClickEventArgs e)
		{
			SaveFileDialog dlg = ShowSaveFileDialog("Čísla a souřadnice zdrojů (*.txt)|*.txt|Parametry bodových a plošných zdrojů (*.txt)|*.txt|Parametry liniových zdrojů (*.txt)|*.txt",
				PollutionSourceColl.FileExtTxt);
			if (dlg == null) return;
			RunAction("Exportovat zdroje znečištění", delegate
			{
				// FilterIndex is 1-based. 2 selects point and square parameters, 3 selects line
				// parameters, and 1 falls to the default numbers-and-coordinates export.
				switch (dlg.FilterIndex)
				{
					case 2: m_PollutionSourceColl.SavePointParametersTxt(dlg.FileName); break;
					case 3: m_PollutionSourceColl.SaveLineParametersTxt(dlg.FileName); break;
					default: m_PollutionSourceColl.SaveTxt(dlg.FileName); break;
				}
			});
		}

		/// <summary>
		/// Import zdrojů ze souboru verze 2003 (chybějící skupiny se vytvoří)
		/// </summary>
		private void PollutionSourceCollImport_Click(object sender, ClickEventArgs e)
		{
			// Import errors are shown by RunAction, after which the filters and the list are
			// refreshed as after a load.
			string fileName = ShowOpenFileDialog(m_FileFilterV2003);
			if (fileName == null) return;
			RunAction("Importovat zdroje znečištění", delegate
			{
				m_PollutionSourceColl.LoadV2003Point(fileName, m_Project.PollutionSourceClusterColl, m_Project.PollutionSourceGroupColl);
			});
			RefreshAfterLoad();
		}

		/// <summary>
		/// Import parametrů a emisí zvolené veličiny, nebo frakcí prachu, ze souboru verze 2003
		/// </summary>
		private void PollutionSourceComponentImport_Click(object sender, ClickEventArgs e)
		{
			EmissionComponent component;
			using (frmEmissionComponentSelect frm = new frmEmissionComponentSelect(m_Project.EmissionComponentColl))
			{
				// Closing the selection dialog, or confirming it without a component, stops before
				// the file dialog opens.
				if (frm.ShowDialog(this) != DialogResult.OK || frm.EmissionComponent == null) return;
				component = frm.EmissionComponent;
			}
			string fileName = ShowOpenFileDialog(m_FileFilterV2003);
			if (fileName == null) return;
			// The error caption is the clicked command's text with its trailing ellipsis removed.
			RunAction(((C1Command)sender).Text.TrimEnd('…'), delegate
			{
				// The dust command and the component command share this handler, and the sender
				// decides which loader runs. For the component command, an NOx component uses its
				// own loader.
				if (sender == PollutionSourceDustImport)
					m_PollutionSourceColl.LoadV2003Dust(fileName, m_Project.PollutionSourceWithComponentColl, component, m_Project.DustGroupColl);
				else if (component is EmissionComponentNOx)
					m_PollutionSourceColl.LoadV2003DescriptionNOx(fileName, m_Project.PollutionSourceWithComponentColl, component);
				else
					m_PollutionSourceColl.LoadV2003Description(fileName, m_Project.PollutionSourceWithComponentColl, component);
			});
			RefreshData();
			// After the list is rebuilt, the embedded emission editor is refreshed as well.
			uscPollutionSourceEmissionComponentCollEdit1.RefreshData();
		}

		/// <summary>
		/// Hromadná změna vybraných zdrojů: hodnoty podle PollutionSourceInitializer a přepočet
		/// čísla a souřadnic (konstanta + koeficient × hodnota)
		/// </summary>
		private void PollutionSourceCollChange_Click(object sender, ClickEventArgs e)
		{
			List<PollutionSource> items = GetSelectedItems();
			if (items.Count == 0) return;

			PollutionSourceInitializer initializer = null;
			// Index 0 recalculates the source number, 1 the X coordinate and 2 the Y coordinate.
			// The same order is used for the titles and the edits.
			NumericCalculator[] calculators = new NumericCalculator[3];
			uscNumericCalculatorEdit[] calculatorEdits = new uscNumericCalculatorEdit[3];
			string[] calculatorTitles = { "Přepočet čísla zdroje", "Přepočet souřadnice X", "Přepočet souřadnice Y" };
			// One check box and one input per name/label pair in m_ChangeItems. Its 42 strings
			// give 21 rows.
			CheckBox[] checks = new CheckBox[m_ChangeItems.Length / 2];
			Control[] inputs = new Control[checks.Length];
			using (Form frm = new Form())
			{
				Label label = new Label();
				label.Text = string.Format("Zaškrtnuté vlastnosti se nastaví u všech vybraných zdrojů (počet: {0}).", items.Count);
				label.SetBounds(8, 8, 400, 16);
				Panel panValues = new Panel();
				panValues.AutoScroll = true;
				panValues.BorderStyle = BorderStyle.Fixed3D;
				panValues.SetBounds(8, 28, 464, 220);
				for (int i = 0; i < checks.Length; i++)
				{
					checks[i] = new CheckBox();
					// The odd element of each pair is the label; the even element is the
					// initializer property name.
					checks[i].Text = m_ChangeItems[2 * i + 1];
					// Rows are 24 px apart. 21 rows need about 504 px, more than the 220 px panel,
					// so the panel scrolls.
					checks[i].SetBounds(4, 4 + 24 * i, 250, 20);
					// The first two pairs are group and cluster, so they get combos whose first
					// item is "(žádná)"; the other rows get text boxes.
					if (i < 2)
					{
						ComboBox combo = new ComboBox();
						combo.DropDownStyle = ComboBoxStyle.DropDownList;
						// The cast to IEnumerable gives both branches of the conditional a common
						// type.
						FillCombo(combo, "(žádná)", (i == 0) ? (IEnumerable)m_Project.PollutionSourceGroupColl : m_Project.PollutionSourceClusterColl);
						inputs[i] = combo;
					}
					else
					{
						inputs[i] = new TextBox();
					}
					inputs[i].SetBounds(270, 4 + 24 * i, 160, 20);
					panValues.Controls.Add(checks[i]);
					panValues.Controls.Add(inputs[i]);
				}
				frm.Controls.AddRange(new Control[] { label, panValues });
				for (int i = 0; i < 3; i++)
				{
					calculatorEdits[i] = new uscNumericCalculatorEdit();
					calculatorEdits[i].Title = calculatorTitles[i];
					// The three calculators sit below the panel at y = 256, 308 and 360.
					calculatorEdits[i].SetBounds(8, 256 + 52 * i, 464, 48);
					frm.Controls.Add(calculatorEdits[i]);
				}
				Button butOk = new Button();
				Button butCancel = new Button();
				butOk.Text = "&OK";
				butOk.SetBounds(320, 416, 72, 24);
				// CreateInitializer runs while the dialog is still open. A bad value shows its
				// error and keeps the dialog open for correction.
				butOk.Click += delegate
				{
					try
					{
						initializer = CreateInitializer(checks, inputs);
						frm.DialogResult = DialogResult.OK;
					}
					catch (Exception ex)
					{
						MessageBox.Show(frm, ex.Message, frm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				};
				butCancel.Text = "&Storno";
				butCancel.DialogResult = DialogResult.Cancel;
				butCancel.SetBounds(400, 416, 72, 24);
				frm.Controls.AddRange(new Control[] { butOk, butCancel });
				frm.Text = "Hromadná změna zdrojů znečištění";
				frm.ClientSize = new Size(480, 448);
				frm.FormBorderStyle = FormBorderStyle.FixedDialog;
				frm.MaximizeBox = frm.MinimizeBox = frm.ShowInTaskbar = false;
				frm.StartPosition = FormStartPosition.CenterParent;
				frm.AcceptButton = butOk;
				frm.CancelButton = butCancel;
				// Returning here leaves the using block, which disposes the form, so nothing is
				// changed.
				if (frm.ShowDialog(this) != DialogResult.OK) return;
				for (int i = 0; i < 3; i++)
				{
					// The calculators are read after UpdateChanges and before the form is
					// disposed.
					calculatorEdits[i].UpdateChanges();
					calculators[i] = calculatorEdits[i].NumericCalculator;
				}
			}
			// Changes apply to the list captured before the dialog opened, and the whole list is
			// rebuilt afterwards.
			RunAction("Hromadná změna zdrojů znečištění", delegate { ChangeItems(items, initializer, calculators); });
			RefreshData();
		}

		/// <summary>
		/// Inicializátor se zaškrtnutými vlastnostmi (hodnota se převede na typ vlastnosti)
		/// </summary>
		private static PollutionSourceInitializer CreateInitializer(CheckBox[] checks, Control[] inputs)
		{
			PollutionSourceInitializer initializer = new PollutionSourceInitializer();
			for (int i = 0; i < checks.Length; i++)
			{
				// Unchecked rows leave both the value and its _Change flag untouched.
				if (!checks[i].Checked) continue;
				// m_ChangeItems[2 * i] is looked up by reflection on PollutionSourceInitializer.
				PropertyInfo property = typeof(PollutionSourceInitializer).GetProperty(m_ChangeItems[2 * i]);
				// A combo supplies its selected object; a text box supplies its raw text.
				object value = (inputs[i] is ComboBox) ? ((ComboBox)inputs[i]).SelectedItem : inputs[i].Text;
				if (property.PropertyType.IsValueType)
				{
					try
					{
						// Value types are parsed with the current culture. Example: under a
						// decimal-comma culture, "12,5" becomes 12.5 for a floating-point
						// property, and "abc" raises FormatException.
						value = Convert.ChangeType(value, property.PropertyType, CultureInfo.CurrentCulture);
					}
					catch (FormatException)
					{
						// Only FormatException is rewrapped with the row's label. Other exceptions
						// keep their own message and reach the OK handler's message box unchanged.
						throw new FormatException(string.Format("Nesprávně zadaná hodnota: {0}", checks[i].Text));
					}
				}
				else if (!property.PropertyType.IsInstanceOfType(value))
				{
					value = null;				// "(žádná)" skupina nebo shluk
				}
				property.SetValue(initializer, value, null);
				// Each property that is set is paired with its "<name>_Change" property set to
				// true. This is how the initializer marks which properties were checked.
				typeof(PollutionSourceInitializer).GetProperty(m_ChangeItems[2 * i] + "_Change").SetValue(initializer, true, null);
			}
			return initializer;
		}

		/// <summary>
		/// Nastaví zdrojům hodnoty inicializátoru a přepočte čísla (kalkulátor 0) a souřadnice X, Y
		/// (kalkulátory 1, 2), u liniového zdroje i jeho začátek a konec
		/// </summary>
		private static void ChangeItems(List<PollutionSource> items, PollutionSourceInitializer initializer, NumericCalculator[] calculators)
		{
			foreach (PollutionSource item in items)
			{
				PollutionSourceLine line = item as PollutionSourceLine;
				PollutionSourceSquare square = item as PollutionSourceSquare;
				// The type tests run in order: point, line, volume, square. A source matching none
				// of them gets no initializer values but still has its number and coordinates
				// recalculated.
				if (item is PollutionSourcePoint) initializer.Init((PollutionSourcePoint)item);
				else if (line != null) initializer.Init(line);
				else if (item is PollutionSourceVolume) initializer.Init((PollutionSourceVolume)item);
				else if (square != null) initializer.Init(square);
				// The number is recalculated with calculator 0, even when no property was checked.
				item.Number = calculators[0].Calculate(item.Number);
				// The location is replaced as a whole PointF because X and Y go through separate
				// calculators.
				item.Location = new PointF(calculators[1].Calculate(item.Location.X), calculators[2].Calculate(item.Location.Y));
				if (line != null)
				{
					// A line's start and end points go through the same X and Y calculators as its
					// location, so the whole line moves consistently.
					line.StartPoint = new PointF(calculators[1].Calculate(line.StartPoint.X), calculators[2].Calculate(line.StartPoint.Y));
					line.EndPoint = new PointF(calculators[1].Calculate(line.EndPoint.X), calculators[2].Calculate(line.EndPoint.Y));
				}
			}
		}

		private void DataCopy_Click(object sender, ClickEventArgs e)
		{
			// Copies the selected cells as displayed. An empty result clears the clipboard, as
			// SetClipboard handles.
			SetClipboard(lisPollutionSourceColl.CopyDataDisplay());
		}

		private void AllDataCopy_Click(object sender, ClickEventArgs e)
		{
			// Copies the whole grid as displayed.
			SetClipboard(lisPollutionSourceColl.CopyAllDataDisplay(false));
		}

		private void SelectAll_Click(object sender, ClickEventArgs e)
		{
			lisPollutionSourceColl.SelectAllRows();
		}
		#endregion

		#region Události
		private void cboFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			// m_FilterLock is set while FillFilters refills the combos, which stops that refill
			// from rebuilding the list again.
			if (!m_FilterLock) RefreshData();
		}

		private void lisPollutionSourceColl_RowColChange(object sender, EventArgs e)
		{
			// Moving the cursor shows the new source's emissions and updates the enabled state of
			// the commands.
			ShowCurrentItem();
		}

		/// <summary>
		/// Zapnutí / vypnutí zdroje přímo v seznamu
		/// </summary>
		private void lisPollutionSourceColl_AfterEdit(object sender, RowColEventArgs e)
		{
			// The grid cell already holds the new check state, which is copied onto the source.
			// Only the "enabled" column is editable, so only that column is handled.
			PollutionSource item = lisPollutionSourceColl.Rows[e.Row].UserData as PollutionSource;
			if (item != null && lisPollutionSourceColl.Cols[e.Col].Name == "enabled")
			{
				item.Enabled = Convert.ToBoolean(lisPollutionSourceColl.Rows[e.Row]["enabled"]);
			}
		}

		/// <summary>
		/// Enter edituje, Delete odstraní, Insert přidá bodový zdroj, Ctrl+A označí vše
		/// </summary>
		private void lisPollutionSourceColl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only bare keys map to commands. Enter is marked handled so the grid does not process
			// it further.
			if (e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Enter: PollutionSourceEdit.PerformClick(); e.Handled = true; break;
					case Keys.Delete: PollutionSourceRemove.PerformClick(); break;
					case Keys.Insert: PollutionSourcePointAdd.PerformClick(); break;
				}
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
			{
				// Ctrl+A selects every row, the same as the SelectAll command.
				lisPollutionSourceColl.SelectAllRows();
			}
		}

		/// <summary>
		/// Při zobrazení panelu se obnoví skupiny, shluky i seznam (mohly se změnit jinde)
		/// </summary>
		private void uscPollutionSourceCollEdit_VisibleChanged(object sender, EventArgs e)
		{
			// Only becoming visible triggers a refresh; hiding does nothing.
			if (this.Visible) RefreshData();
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
				// Every handler uses this cached collection, so it is replaced together with the
				// project.
				m_PollutionSourceColl = (m_Project == null) ? null : m_Project.PollutionSourceColl;
				uscPollutionSourceEmissionComponentCollEdit1.Project = m_Project;
				// Rebuilds the filters and the list, and enables or disables the control for the
				// new project.
				RefreshData();
			}
		}
		#endregion
	}
}
