/*
 * A modal dialog that edits an area pollution source. The embedded user control handles the common
 * source properties, and the group box holds the stack parameters h, Vs, delta h, ts, d, w0 and
 * Y0. On Load the item's values are copied into the numeric fields with the change handlers
 * detached, so OK starts disabled and is enabled only by a real edit. OK writes the fields
 * straight into the item and then checks Vs. If the user declines or an exception occurs, the
 * saved stack parameters are written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace plošného zdroje znečištění.
	/// </summary>
	public class frmPollutionSourceSquareEdit : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// Both references are set only by the two-argument constructor, and the Load handler reads
		/// m_EditedItem, so the dialog must be built with that constructor.
		/// </summary>
		private GALMEZA.Symos97.Base.Project           m_Project;
		private GALMEZA.Symos97.Base.PollutionSourceSquare     m_EditedItem;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private C1.Win.C1Input.C1NumericEdit texW0;
		private C1.Win.C1Input.C1NumericEdit texD;
		private C1.Win.C1Input.C1NumericEdit texTs;
		private C1.Win.C1Input.C1NumericEdit texVs;
		private C1.Win.C1Input.C1NumericEdit texH;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private GALMEZA.Symos97.GUI.uscPollutionSourceEdit uscPollutionSourceEdit1;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.CheckBox cheIsDeltaHSet;
		private C1.Win.C1Input.C1NumericEdit texDeltaH;
		private System.Windows.Forms.Label labDeltaHUnit;
		private System.Windows.Forms.Label labW0Unit;
		private System.Windows.Forms.Label labDUnit;
		private System.Windows.Forms.Label labTsUnit;
		private System.Windows.Forms.Label labW0;
		private System.Windows.Forms.Label labD;
		private System.Windows.Forms.Label labTs;
		private System.Windows.Forms.Label label3;
		private C1.Win.C1Input.C1NumericEdit texY0;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		/// <summary>
		///  Konstruktor, který nastaví základní popisky.
		/// </summary>
		public frmPollutionSourceSquareEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Doplnění cizích popisek
			label10.Text = "m³∙sˉ¹";
			// These replace the plain unit texts set in InitializeComponent (m3, oC, m/s) with
			// superscript and degree characters, so they must come after it.
			labTsUnit.Text = "°C";
			labW0Unit.Text = "m∙sˉ¹";
		}

		/// <summary>
		/// Chaining to this() runs the designer setup and the unit labels first. This constructor
		/// only keeps the references; the item is first read in the Load handler.
		/// </summary>
		public frmPollutionSourceSquareEdit(GALMEZA.Symos97.Base.PollutionSourceSquare editedItem, GALMEZA.Symos97.Base.Project project):this()
		{
			m_EditedItem = editedItem;
			m_Project    = project;
		}

		#endregion

		#region Methods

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.texY0 = new C1.Win.C1Input.C1NumericEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.labDeltaHUnit = new System.Windows.Forms.Label();
			this.texDeltaH = new C1.Win.C1Input.C1NumericEdit();
			this.cheIsDeltaHSet = new System.Windows.Forms.CheckBox();
			this.labW0Unit = new System.Windows.Forms.Label();
			this.labDUnit = new System.Windows.Forms.Label();
			this.labTsUnit = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.texW0 = new C1.Win.C1Input.C1NumericEdit();
			this.texD = new C1.Win.C1Input.C1NumericEdit();
			this.texTs = new C1.Win.C1Input.C1NumericEdit();
			this.texVs = new C1.Win.C1Input.C1NumericEdit();
			this.texH = new C1.Win.C1Input.C1NumericEdit();
			this.labW0 = new System.Windows.Forms.Label();
			this.labD = new System.Windows.Forms.Label();
			this.labTs = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.uscPollutionSourceEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceEdit();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.texY0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texDeltaH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texW0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texTs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texVs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texH)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.texY0);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.labDeltaHUnit);
			this.groupBox1.Controls.Add(this.texDeltaH);
			this.groupBox1.Controls.Add(this.cheIsDeltaHSet);
			this.groupBox1.Controls.Add(this.labW0Unit);
			this.groupBox1.Controls.Add(this.labDUnit);
			this.groupBox1.Controls.Add(this.labTsUnit);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.texW0);
			this.groupBox1.Controls.Add(this.texD);
			this.groupBox1.Controls.Add(this.texTs);
			this.groupBox1.Controls.Add(this.texVs);
			this.groupBox1.Controls.Add(this.texH);
			this.groupBox1.Controls.Add(this.labW0);
			this.groupBox1.Controls.Add(this.labD);
			this.groupBox1.Controls.Add(this.labTs);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 352);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(464, 208);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Speciální vlastnosti";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(376, 173);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(15, 13);
			this.label4.TabIndex = 26;
			this.label4.Text = "m";
			// 
			// texY0
			// 
			this.texY0.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texY0.EmptyAsNull = true;
			this.texY0.Location = new System.Drawing.Point(264, 168);
			this.texY0.MaxLength = 10;
			this.texY0.Name = "texY0";
			this.texY0.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texY0.Size = new System.Drawing.Size(104, 20);
			this.texY0.TabIndex = 25;
			this.texY0.Tag = null;
			this.texY0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texY0.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.texY0.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(16, 173);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(202, 13);
			this.label3.TabIndex = 24;
			this.label3.Text = "Vzdálenost elementů zdroje od sebe (Y0):";
			// 
			// labDeltaHUnit
			// 
			this.labDeltaHUnit.AutoSize = true;
			this.labDeltaHUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labDeltaHUnit.Location = new System.Drawing.Point(376, 77);
			this.labDeltaHUnit.Name = "labDeltaHUnit";
			this.labDeltaHUnit.Size = new System.Drawing.Size(15, 13);
			this.labDeltaHUnit.TabIndex = 8;
			this.labDeltaHUnit.Text = "m";
			// 
			// texDeltaH
			// 
			this.texDeltaH.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texDeltaH.EmptyAsNull = true;
			this.texDeltaH.Location = new System.Drawing.Point(264, 72);
			this.texDeltaH.MaxLength = 10;
			this.texDeltaH.Name = "texDeltaH";
			this.texDeltaH.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texDeltaH.Size = new System.Drawing.Size(104, 20);
			this.texDeltaH.TabIndex = 7;
			this.texDeltaH.Tag = null;
			this.texDeltaH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texDeltaH.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.texDeltaH.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// cheIsDeltaHSet
			// 
			this.cheIsDeltaHSet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cheIsDeltaHSet.Location = new System.Drawing.Point(16, 76);
			this.cheIsDeltaHSet.Name = "cheIsDeltaHSet";
			this.cheIsDeltaHSet.Size = new System.Drawing.Size(232, 16);
			this.cheIsDeltaHSet.TabIndex = 6;
			this.cheIsDeltaHSet.Text = "Nastavit vznos kouřové vlečky (Delta h):";
			this.cheIsDeltaHSet.CheckedChanged += new System.EventHandler(this.cheIsDeltaHSet_CheckedChanged);
			// 
			// labW0Unit
			// 
			this.labW0Unit.AutoSize = true;
			this.labW0Unit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labW0Unit.Location = new System.Drawing.Point(376, 149);
			this.labW0Unit.Name = "labW0Unit";
			this.labW0Unit.Size = new System.Drawing.Size(25, 13);
			this.labW0Unit.TabIndex = 17;
			this.labW0Unit.Text = "m/s";
			// 
			// labDUnit
			// 
			this.labDUnit.AutoSize = true;
			this.labDUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labDUnit.Location = new System.Drawing.Point(376, 125);
			this.labDUnit.Name = "labDUnit";
			this.labDUnit.Size = new System.Drawing.Size(15, 13);
			this.labDUnit.TabIndex = 14;
			this.labDUnit.Text = "m";
			// 
			// labTsUnit
			// 
			this.labTsUnit.AutoSize = true;
			this.labTsUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labTsUnit.Location = new System.Drawing.Point(376, 101);
			this.labTsUnit.Name = "labTsUnit";
			this.labTsUnit.Size = new System.Drawing.Size(20, 13);
			this.labTsUnit.TabIndex = 11;
			this.labTsUnit.Text = "oC";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(376, 53);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(21, 13);
			this.label10.TabIndex = 5;
			this.label10.Text = "m3";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(376, 29);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(15, 13);
			this.label9.TabIndex = 2;
			this.label9.Text = "m";
			// 
			// texW0
			// 
			this.texW0.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texW0.EmptyAsNull = true;
			this.texW0.Location = new System.Drawing.Point(264, 144);
			this.texW0.MaxLength = 10;
			this.texW0.Name = "texW0";
			this.texW0.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texW0.Size = new System.Drawing.Size(104, 20);
			this.texW0.TabIndex = 16;
			this.texW0.Tag = null;
			this.texW0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texW0.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.texW0.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// texD
			// 
			this.texD.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texD.EmptyAsNull = true;
			this.texD.Location = new System.Drawing.Point(264, 120);
			this.texD.MaxLength = 10;
			this.texD.Name = "texD";
			this.texD.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texD.Size = new System.Drawing.Size(104, 20);
			this.texD.TabIndex = 13;
			this.texD.Tag = null;
			this.texD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texD.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.texD.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// texTs
			// 
			this.texTs.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texTs.EmptyAsNull = true;
			this.texTs.Location = new System.Drawing.Point(264, 96);
			this.texTs.MaxLength = 10;
			this.texTs.Name = "texTs";
			this.texTs.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texTs.Size = new System.Drawing.Size(104, 20);
			this.texTs.TabIndex = 10;
			this.texTs.Tag = null;
			this.texTs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texTs.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.texTs.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// texVs
			// 
			this.texVs.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texVs.EmptyAsNull = true;
			this.texVs.Location = new System.Drawing.Point(264, 48);
			this.texVs.MaxLength = 10;
			this.texVs.Name = "texVs";
			this.texVs.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texVs.Size = new System.Drawing.Size(104, 20);
			this.texVs.TabIndex = 4;
			this.texVs.Tag = null;
			this.texVs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texVs.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.texVs.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// texH
			// 
			this.texH.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texH.EmptyAsNull = true;
			this.texH.Location = new System.Drawing.Point(264, 24);
			this.texH.MaxLength = 10;
			this.texH.Name = "texH";
			this.texH.NumericInputKeys = ((C1.Win.C1Input.NumericInputKeyFlags)((C1.Win.C1Input.NumericInputKeyFlags.Numeric | C1.Win.C1Input.NumericInputKeyFlags.X)));
			this.texH.Size = new System.Drawing.Size(104, 20);
			this.texH.TabIndex = 1;
			this.texH.Tag = null;
			this.texH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texH.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.texH.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.Down;
			// 
			// labW0
			// 
			this.labW0.AutoSize = true;
			this.labW0.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labW0.Location = new System.Drawing.Point(33, 149);
			this.labW0.Name = "labW0";
			this.labW0.Size = new System.Drawing.Size(144, 13);
			this.labW0.TabIndex = 15;
			this.labW0.Text = "Výstupní rychlost spalin (w0):";
			// 
			// labD
			// 
			this.labD.AutoSize = true;
			this.labD.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labD.Location = new System.Drawing.Point(33, 125);
			this.labD.Name = "labD";
			this.labD.Size = new System.Drawing.Size(131, 13);
			this.labD.TabIndex = 12;
			this.labD.Text = "Vnitřní průměr komína (d):";
			// 
			// labTs
			// 
			this.labTs.AutoSize = true;
			this.labTs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labTs.Location = new System.Drawing.Point(33, 101);
			this.labTs.Name = "labTs";
			this.labTs.Size = new System.Drawing.Size(93, 13);
			this.labTs.TabIndex = 9;
			this.labTs.Text = "Teplota spalin (ts):";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(16, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(209, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Objem spalin vycházejících komínem (Vs):";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(190, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Výška koruny komína nad terénem (h):";
			// 
			// uscPollutionSourceEdit1
			// 
			this.uscPollutionSourceEdit1.Location = new System.Drawing.Point(0, 8);
			this.uscPollutionSourceEdit1.Name = "uscPollutionSourceEdit1";
			this.uscPollutionSourceEdit1.ReadOnly = false;
			this.uscPollutionSourceEdit1.Size = new System.Drawing.Size(472, 336);
			this.uscPollutionSourceEdit1.TabIndex = 0;
			this.uscPollutionSourceEdit1.OnObjectChanged += new GALMEZA.Symos97.GUI.uscPollutionSourceEdit.ObjectChangedCallBack(this.uscPollutionSourceEdit1_OnObjectChanged);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(400, 568);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "&Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOk
			// 
			this.butOk.Enabled = false;
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(320, 568);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 2;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// frmPollutionSourceSquareEdit
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(480, 598);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.uscPollutionSourceEdit1);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.helpProvider1.SetHelpKeyword(this, "editaceplonhozdrojezneitn.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPollutionSourceSquareEdit";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Plošný zdroj znečištění";
			this.Load += new System.EventHandler(this.frmPollutionSourceSquareEdit_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.texY0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texDeltaH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texW0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texTs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texVs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texH)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The fields are copied into the item only in butOk_Click, so cancelling writes none of
		/// this form's values into the item.
		/// </summary>
		private void butCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void frmPollutionSourceSquareEdit_Load(object sender, System.EventArgs e)
		{
			// The help keyword is assigned in InitializeComponent; the help file path is resolved
			// here, at load time.
			helpProvider1.HelpNamespace = GALMEZA.Library.MyAssembly.GetHelpNameSpace();
			uscPollutionSourceEdit1.Init(m_EditedItem, m_Project);
			// Setting Value below changes the text and the checked state, which would call
			// some_ValueChanged or the checkbox handler and enable OK before any edit. Removing a
			// handler that is not attached does nothing, so these lines also work on the first
			// load.
			this.texH.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.texVs.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.texTs.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.texD.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.texW0.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.texDeltaH.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			this.cheIsDeltaHSet.CheckedChanged -= new System.EventHandler(this.cheIsDeltaHSet_CheckedChanged);
			this.texY0.TextChanged -= new System.EventHandler(this.some_ValueChanged);
			texH.Value    = m_EditedItem.H;
			texVs.Value   = m_EditedItem.Vs;
			cheIsDeltaHSet.Checked = m_EditedItem.IsDeltaHSet;
			texDeltaH.Value = m_EditedItem.DeltaH;
			texTs.Value   = m_EditedItem.ts;
			texD.Value    = m_EditedItem.d;
			texW0.Value   = m_EditedItem.w0;
			texY0.Value   = m_EditedItem.Y0;
			// The designer wires only the checkbox, so this is where the numeric fields first get
			// their TextChanged handler.
			this.texH.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.texVs.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.texTs.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.texD.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.texW0.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.texDeltaH.TextChanged += new System.EventHandler(this.some_ValueChanged);
			this.cheIsDeltaHSet.CheckedChanged += new System.EventHandler(this.cheIsDeltaHSet_CheckedChanged);
			this.texY0.TextChanged += new System.EventHandler(this.some_ValueChanged);
			// The checkbox handler was detached while Checked was set, so the enabled states are
			// applied here explicitly.
			EnableDeltaHByIsDeltaHSet(cheIsDeltaHSet.Checked);
		}

		private void butOk_Click(object sender, System.EventArgs e)
		{
			// This snapshot lets a rejected save or an exception put the item back exactly as it
			// was.
			double oldH = m_EditedItem.H;
			double oldVs = m_EditedItem.Vs;
			bool oldIsDeltaHSet = m_EditedItem.IsDeltaHSet;
			double oldDeltaH = m_EditedItem.DeltaH;
			double oldTs = m_EditedItem.ts;
			double oldD = m_EditedItem.d;
			double oldW0 = m_EditedItem.w0;
			double oldY0 = m_EditedItem.Y0;
			try
			{
				// Confirm runs once the values are accepted; if it throws, the message below is
				// shown and the dialog stays open.
				m_EditedItem.H = Convert.ToDouble(texH.Value);
				// The values go into the item before validation because IsVsValid checks the
				// item's own fields. That is why they must be rolled back when saving is refused.
				m_EditedItem.Vs = Convert.ToDouble(texVs.Value);
				m_EditedItem.IsDeltaHSet = cheIsDeltaHSet.Checked;
				m_EditedItem.DeltaH = Convert.ToDouble(texDeltaH.Value);
				m_EditedItem.ts = Convert.ToDouble(texTs.Value);
				m_EditedItem.d  = Convert.ToDouble(texD.Value);
				m_EditedItem.w0 = Convert.ToDouble(texW0.Value);
				m_EditedItem.Y0 = Convert.ToDouble(texY0.Value);
				
				// A failed Vs check does not block saving. The user may keep the values anyway,
				// and only "No" rolls them back.
				if(m_EditedItem.IsVsValid())
				{
					uscPollutionSourceEdit1.Confirm();
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					if(MessageBox.Show("Podle zadaných parametrů (d, w0, ts) je hodnota Vs (objem spalin) chybná.\n\nMám hodnoty přesto uložit?", "Kontrola parametrů", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						uscPollutionSourceEdit1.Confirm();
						DialogResult = DialogResult.OK;
						Close();
					}
					else
					{
						// The dialog stays open with the entered values still in the fields, so
						// the user can correct d, w0, ts or Vs and press OK again.
						RestoreSpecialValues(oldH, oldVs, oldIsDeltaHSet, oldDeltaH, oldTs, oldD, oldW0, oldY0);
					}
				}
			}
			catch (Exception ex)
			{
				// The item is restored before the message is shown, so it never keeps a partly
				// applied set of values.
				RestoreSpecialValues(oldH, oldVs, oldIsDeltaHSet, oldDeltaH, oldTs, oldD, oldW0, oldY0);
				MessageBox.Show(ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// OK starts disabled in the designer and nothing here disables it again. Once any change
		/// occurs, it stays enabled.
		/// </summary>
		private void uscPollutionSourceEdit1_OnObjectChanged(object sender, GALMEZA.Symos97.Base.PollutionSource editedItem)
		{
			butOk.Enabled = true;
		}

		/// <summary>
		/// This one handler is shared by all seven numeric fields.
		/// </summary>
		private void some_ValueChanged(object sender, System.EventArgs e)
		{
			butOk.Enabled = true;	
		}

		private void cheIsDeltaHSet_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDeltaHByIsDeltaHSet(cheIsDeltaHSet.Checked);
			butOk.Enabled = true;		
		}

		/// <summary>
		/// Only the item is reset; the form's fields keep what the user typed.
		/// </summary>
		private void RestoreSpecialValues(double h, double vs, bool isDeltaHSet, double deltaH, double ts, double d, double w0, double y0)
		{
			m_EditedItem.H = h;
			m_EditedItem.Vs = vs;
			m_EditedItem.IsDeltaHSet = isDeltaHSet;
			m_EditedItem.DeltaH = deltaH;
			m_EditedItem.ts = ts;
			m_EditedItem.d = d;
			m_EditedItem.w0 = w0;
			m_EditedItem.Y0 = y0;
		}

		/// <summary>
		/// When delta h is set directly, its field is enabled and ts, w0 and d are disabled along
		/// with their labels. Otherwise it is the reverse. h, Vs and Y0 stay editable either way.
		/// butOk_Click still reads the disabled fields.
		/// </summary>
		private void EnableDeltaHByIsDeltaHSet(bool isDeltaHSet)
		{
			texDeltaH.Enabled = isDeltaHSet;
			labDeltaHUnit.Enabled = isDeltaHSet;
			texTs.Enabled = !isDeltaHSet;
			labTs.Enabled = !isDeltaHSet;
			labTsUnit.Enabled = !isDeltaHSet;
			texW0.Enabled = !isDeltaHSet;
			labW0.Enabled = !isDeltaHSet;
			labW0Unit.Enabled = !isDeltaHSet;
			texD.Enabled = !isDeltaHSet;
			labD.Enabled = !isDeltaHSet;
			labDUnit.Enabled = !isDeltaHSet;
		}

		#endregion
	}
}
