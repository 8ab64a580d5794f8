/*
 * Shows a modal dialog that lists a collection of emission components in a read-only grid and
 * returns the one the user picks. The grid columns are built in code in the constructor. Rows are
 * filled by RefreshData, which stores each component object as its row's UserData. On OK or
 * double-click, the current row's object is stored for the EmissionComponent property. Cancel
 * clears it. RefreshData runs once from the constructor, before the collection is set, and again
 * on Load, which is when the list is actually filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;


namespace GALMEZA.Symos97.GUI
{
	public class frmEmissionComponentSelect : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source list shown in the grid. It stays null until the collection constructor assigns
		/// it, which happens only after the chained parameterless constructor has already run
		/// RefreshData.
		/// </summary>
		private GALMEZA.Symos97.Base.EmissionComponentColl m_EmissionComponentColl;
		/// <summary>
		/// Selection handed back through EmissionComponent. It is set from the current row on OK,
		/// cleared on Cancel, and null before either.
		/// </summary>
		private GALMEZA.Symos97.Base.EmissionComponent		m_EmissionComponent;

		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		public frmEmissionComponentSelect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Dropping the designer's columns and keeping one row, the header, lets the columns
			// below be rebuilt by name; data rows therefore start at row 1.
			this.lisItemColl.Cols.Count = 0;
			this.lisItemColl.Rows.Count = 1;
			this.lisItemColl.AllowSorting     = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.lisItemColl.AllowDragging    = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.lisItemColl.AllowEditing     = false;
			this.lisItemColl.KeyActionEnter   = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.lisItemColl.SelectionMode    = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.lisItemColl.ShowButtons      = C1.Win.C1FlexGrid.ShowButtonsEnum.Always;
			this.lisItemColl.ExtendLastCol	  = true;			
			// The focused cell gets a 2-pixel red vertical border on top of the system highlight
			// colours, so the picked row stands out in the read-only grid.
			this.lisItemColl.Styles.Focus.Border.Width     = 2;
			this.lisItemColl.Styles.Focus.Border.Color     = Color.Red;
			this.lisItemColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Vertical;
			this.lisItemColl.Styles.Focus.BackColor        = System.Drawing.SystemColors.Highlight;
			this.lisItemColl.Styles.Focus.ForeColor        = System.Drawing.SystemColors.HighlightText;
			this.lisItemColl.Styles.EmptyArea.BackColor    = System.Drawing.SystemColors.Window;

			// Column order fixes the indexes used elsewhere: enabled is column 0 and type is
			// column 1, where RefreshData places the type icons.
			C1.Win.C1FlexGrid.Column column;
			column              = this.lisItemColl.Cols.Add();
			column.Name         = "enabled";
			column.Caption      = "Zap.";
			column.DataType     = typeof(System.Boolean);
			column.Width        = 30;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "type";
			column.Caption      = "Typ";
			// The combo list only affects how the type cell is presented, since the column is not
			// editable and editing is off for the whole grid.
			column.ComboList    = "Plyn|Prach|Pach";
			column.AllowEditing = false;
			column.DataType     = typeof(System.String);
			column.Width        = 50;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "abbrev";
			column.Caption      = "Zkratka";
			column.DataType     = typeof(System.String);
			column.Width        = 50;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "name";
			column.Caption      = "Název";
			column.DataType     = typeof(System.String);
			column.Width        = 100;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "windRose";
			column.Caption      = "Větrná růžice";
			column.DataType     = typeof(System.String);
			column.Width        = 150;
			// Wind rose and its step are filled for every row but hidden from the user.
			column.Visible      = false;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "windRoseStep"; 
			column.Caption      = "Krok výpočtu";
			column.DataType     = typeof(System.Double);
            column.Format       = "0.#0";
			column.Width        = 50;
			column.Visible      = false;

			column              = this.lisItemColl.Cols.Add();
			column.Name         = "description";
			column.Caption      = "Poznámka";
			column.DataType     = typeof(System.String);

			// At this point m_EmissionComponentColl is still null, so this first pass only
			// disables the grid and OK; the Load handler fills the list.
			RefreshData();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the grid is built before the
		/// collection is stored.
		/// </summary>
		public frmEmissionComponentSelect(GALMEZA.Symos97.Base.EmissionComponentColl emissionComponentColl) : this()
		{
			m_EmissionComponentColl = emissionComponentColl;
		}

		/// <summary>
		/// Read after the dialog closes. It is null unless OK was pressed on a row whose UserData
		/// is an EmissionComponent, because the "as" cast in butOk_Click yields null for anything
		/// else.
		/// </summary>
		public GALMEZA.Symos97.Base.EmissionComponent EmissionComponent
		{
			get {return m_EmissionComponent;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEmissionComponentSelect));
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			this.SuspendLayout();
			// 
			// lisItemColl
			// 
			this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.lisItemColl.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.lisItemColl.Location = new System.Drawing.Point(8, 24);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.Size = new System.Drawing.Size(408, 128);
			this.lisItemColl.TabIndex = 1;
			this.lisItemColl.DoubleClick += new System.EventHandler(this.lisItemColl_DoubleClick);
			// 
			// butOk
			// 
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(280, 160);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(64, 24);
			this.butOk.TabIndex = 2;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(352, 160);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(64, 24);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "&Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Seznam veličin:";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(11, 11);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// frmEmissionComponentSelect
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(426, 190);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmEmissionComponentSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Výběr veličiny";
			this.Load += new System.EventHandler(this.frmEmissionComponentSelect_Load);
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmEmissionComponentSelect_Load(object sender, System.EventArgs e)
		{
			// Second refresh, now with the collection assigned by the constructor, fills the grid
			// before the form is shown.
			RefreshData();
		}

		private void butOk_Click(object sender, System.EventArgs e)
		{
			// UserData is the component object stored by RefreshData; assigning DialogResult
			// closes the modal dialog.
			m_EmissionComponent = C2Extenders.C1FlxGridExtender.GetCurrentUserDataSafe(lisItemColl) as GALMEZA.Symos97.Base.EmissionComponent;
			DialogResult        = DialogResult.OK;
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing here means a cancelled showing reports null even if OK was used earlier on
			// the same instance.
			m_EmissionComponent = null;
			DialogResult        = DialogResult.Cancel;
		}

        private void lisItemColl_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-click acts like OK; butOk_Click does not use the sender or event arguments.
            butOk_Click(null, null);
        }

		public void RefreshData()
		{
			// Truncating to the header row first makes repeated calls rebuild the list instead of
			// appending to it.
			this.lisItemColl.Rows.Count = 1;
			// With a missing or empty collection, the grid and OK are disabled, so OK cannot be
			// pressed.
			if(m_EmissionComponentColl == null || m_EmissionComponentColl.Count <= 0)
			{
				this.lisItemColl.Enabled = false;
				this.butOk.Enabled       = false;
				return;
			}

			C1.Win.C1FlexGrid.Row row;
			foreach(GALMEZA.Symos97.Base.EmissionComponent emissionComponent in m_EmissionComponentColl)
			{
				row = null;
				row = this.lisItemColl.AddItem(true, null, null, null, -1, null);

				row.UserData            = emissionComponent;
				row ["enabled"]         = emissionComponent.Enabled;
				row ["type"]            = emissionComponent.TypeAsString;
				row ["abbrev"]          = emissionComponent.Abbrev;
				row ["name"]            = emissionComponent.Name;
				row ["windRose"]        = emissionComponent.WindRose;
				row ["windRoseStep"]    = emissionComponent.WindRoseStep;
                row ["description"]     = emissionComponent.ToString();
                row.UserData            = emissionComponent;        // add data after setting description

				// The icon in column 1 follows the runtime subclass: gas uses image 0, dust 1,
				// effluvial 2. Any other subclass is shown without an icon.
				if(emissionComponent is GALMEZA.Symos97.Base.EmissionComponentGas)
                {
                    this.lisItemColl.SetCellImage(row.Index, 1, this.imageList1.Images [0]);
                }
                else if(emissionComponent is GALMEZA.Symos97.Base.EmissionComponentDust)
                {
                    this.lisItemColl.SetCellImage(row.Index, 1, this.imageList1.Images [1]);
                }
                else if(emissionComponent is GALMEZA.Symos97.Base.EmissionComponentEffluvial)
                {
                    this.lisItemColl.SetCellImage(row.Index, 1, this.imageList1.Images [2]);
                }                               
			}

			this.lisItemColl.Enabled = this.lisItemColl.Rows.Count > 0;
			this.butOk.Enabled       = this.lisItemColl.Rows.Count > 0;
            // Selects row 1, the first data row below the header, so OK works without the user
            // clicking a row first.
            C2Extenders.C1FlxGridExtender.SetRowSafe(this.lisItemColl, 1);
		}
	}
}
