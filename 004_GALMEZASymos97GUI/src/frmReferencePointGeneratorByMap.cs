/*
 * A modal dialog that collects the settings for generating a grid of reference points between two
 * corner points, spaced either by a point count or by a distance along each axis. The second
 * constructor stores the corners, the altitude mode and the first identifier. On Load, the stored
 * values are copied into the input controls and the matching inputs are enabled. On OK, the chosen
 * mode's values are passed to Library.MyGeo.GeneratePoints, and the remaining inputs are read back
 * into fields that the read-only properties expose. The caller should read these properties only
 * after an OK result, because _Points stays null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Dialog pro plošné generování referenčních bodů.
	/// </summary>
	public class frmReferencePointGeneratorByMap : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private C1.Win.C1Input.C1NumericEdit c1NumStepId;
		private System.Windows.Forms.Label label6;
		private C1.Win.C1Input.C1NumericEdit c1NumStartId;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Input.C1NumericEdit c1NumAltitude;
		private System.Windows.Forms.Label label10;
		private C1.Win.C1Input.C1NumericEdit c1NumValueL;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label labNumDistY;
		private System.Windows.Forms.Label labNumDistX;
		private C1.Win.C1Input.C1NumericEdit c1NumDistX;
		private C1.Win.C1Input.C1NumericEdit c1NumDistY;
		private System.Windows.Forms.Label labNumCountY;
		private System.Windows.Forms.Label labNumCountX;
		private C1.Win.C1Input.C1NumericEdit c1NumCountX;
		private C1.Win.C1Input.C1NumericEdit c1NumCountY;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOk;
		private GALMEZA.Forms.RealPosition realPosition1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.RadioButton radRefPointDistance;
		private System.Windows.Forms.RadioButton radRefPointCount;
		private System.Windows.Forms.RadioButton radSetAltitudeByMap;
		private System.Windows.Forms.RadioButton radSetAltitudeByValue;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labNumCountXm;
		private System.Windows.Forms.Label labNumCountYm;
		private System.Windows.Forms.Label labNumDistYm;
		private System.Windows.Forms.Label labNumDistXm;
		private System.Windows.Forms.Label label2;

		private List<PointF> _NewPointColl = new List<PointF>();
		/// <summary>
		/// These are the grid corners handed to GeneratePoints. Only the second constructor sets
		/// them; the parameterless one leaves both at (0,0).
		/// </summary>
		private PointF _StartPoint;
		private PointF _EndPoint;
		/// <summary>
		/// With the default of true, Load leaves altitude-by-value unchecked, so taking the
		/// altitude from the map is the initial choice.
		/// </summary>
		private bool _AutoSetAltitude = true;
		/// <summary>
		/// Nothing assigns this or _HeightAboveGround before OK, so Load shows 0 for both.
		/// </summary>
		private float _Altitude;
		private float _HeightAboveGround;
		private int _StartId;
		/// <summary>
		/// The default of 1 is what the step input shows on Load.
		/// </summary>
		private int _StepId = 1;
		/// <summary>
		/// This stays null until OK is pressed, because only butOk_Click assigns it.
		/// </summary>
		private PointF[] _Points;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReferencePointGeneratorByMap));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.c1NumStepId = new C1.Win.C1Input.C1NumericEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.c1NumStartId = new C1.Win.C1Input.C1NumericEdit();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.radSetAltitudeByMap = new System.Windows.Forms.RadioButton();
			this.radSetAltitudeByValue = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.c1NumAltitude = new C1.Win.C1Input.C1NumericEdit();
			this.label10 = new System.Windows.Forms.Label();
			this.c1NumValueL = new C1.Win.C1Input.C1NumericEdit();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.labNumCountXm = new System.Windows.Forms.Label();
			this.labNumCountYm = new System.Windows.Forms.Label();
			this.labNumDistYm = new System.Windows.Forms.Label();
			this.labNumDistXm = new System.Windows.Forms.Label();
			this.labNumCountY = new System.Windows.Forms.Label();
			this.radRefPointCount = new System.Windows.Forms.RadioButton();
			this.labNumCountX = new System.Windows.Forms.Label();
			this.radRefPointDistance = new System.Windows.Forms.RadioButton();
			this.c1NumCountX = new C1.Win.C1Input.C1NumericEdit();
			this.c1NumCountY = new C1.Win.C1Input.C1NumericEdit();
			this.labNumDistY = new System.Windows.Forms.Label();
			this.labNumDistX = new System.Windows.Forms.Label();
			this.c1NumDistX = new C1.Win.C1Input.C1NumericEdit();
			this.c1NumDistY = new C1.Win.C1Input.C1NumericEdit();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1NumStepId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumStartId)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1NumAltitude)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumValueL)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1NumCountX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumCountY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumDistX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumDistY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.c1NumStepId);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.c1NumStartId);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(266, 155);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 152);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Parametry generování";
			// 
			// c1NumStepId
			// 
			this.c1NumStepId.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumStepId.Location = new System.Drawing.Point(146, 69);
			this.c1NumStepId.Name = "c1NumStepId";
			this.c1NumStepId.NullText = "<nezadáno>";
			this.c1NumStepId.Size = new System.Drawing.Size(86, 20);
			this.c1NumStepId.TabIndex = 3;
			this.c1NumStepId.Tag = null;
			this.c1NumStepId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumStepId.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(20, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Krok  identifikátoru:";
			// 
			// c1NumStartId
			// 
			this.c1NumStartId.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumStartId.Location = new System.Drawing.Point(146, 24);
			this.c1NumStartId.Name = "c1NumStartId";
			this.c1NumStartId.NullText = "<nezadáno>";
			this.c1NumStartId.Size = new System.Drawing.Size(86, 20);
			this.c1NumStartId.TabIndex = 1;
			this.c1NumStartId.Tag = null;
			this.c1NumStartId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumStartId.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(20, 28);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 16);
			this.label9.TabIndex = 0;
			this.label9.Text = "Počáteční identifikátor:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.radSetAltitudeByMap);
			this.groupBox1.Controls.Add(this.radSetAltitudeByValue);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.c1NumAltitude);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.c1NumValueL);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(94, 155);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(166, 152);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Doplňující parametry";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(139, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(15, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "m";
			// 
			// radSetAltitudeByMap
			// 
			this.radSetAltitudeByMap.AutoSize = true;
			this.radSetAltitudeByMap.Checked = true;
			this.radSetAltitudeByMap.Location = new System.Drawing.Point(16, 72);
			this.radSetAltitudeByMap.Name = "radSetAltitudeByMap";
			this.radSetAltitudeByMap.Size = new System.Drawing.Size(58, 17);
			this.radSetAltitudeByMap.TabIndex = 3;
			this.radSetAltitudeByMap.TabStop = true;
			this.radSetAltitudeByMap.Text = "z mapy";
			this.radSetAltitudeByMap.UseVisualStyleBackColor = true;
			// 
			// radSetAltitudeByValue
			// 
			this.radSetAltitudeByValue.AutoSize = true;
			this.radSetAltitudeByValue.Location = new System.Drawing.Point(16, 50);
			this.radSetAltitudeByValue.Name = "radSetAltitudeByValue";
			this.radSetAltitudeByValue.Size = new System.Drawing.Size(14, 13);
			this.radSetAltitudeByValue.TabIndex = 1;
			this.radSetAltitudeByValue.UseVisualStyleBackColor = true;
			this.radSetAltitudeByValue.CheckedChanged += new System.EventHandler(this.radSetAltitudeByValue_CheckedChanged);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(13, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nadmořská výška:";
			// 
			// c1NumAltitude
			// 
			this.c1NumAltitude.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumAltitude.Location = new System.Drawing.Point(36, 47);
			this.c1NumAltitude.Name = "c1NumAltitude";
			this.c1NumAltitude.NullText = "<nezadáno>";
			this.c1NumAltitude.Size = new System.Drawing.Size(97, 20);
			this.c1NumAltitude.TabIndex = 2;
			this.c1NumAltitude.Tag = null;
			this.c1NumAltitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumAltitude.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(13, 100);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 16);
			this.label10.TabIndex = 4;
			this.label10.Text = "Standardní hodnota L:";
			// 
			// c1NumValueL
			// 
			this.c1NumValueL.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumValueL.Location = new System.Drawing.Point(36, 119);
			this.c1NumValueL.Name = "c1NumValueL";
			this.c1NumValueL.NullText = "<nezadáno>";
			this.c1NumValueL.Size = new System.Drawing.Size(97, 20);
			this.c1NumValueL.TabIndex = 5;
			this.c1NumValueL.Tag = null;
			this.c1NumValueL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumValueL.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.labNumCountXm);
			this.groupBox4.Controls.Add(this.labNumCountYm);
			this.groupBox4.Controls.Add(this.labNumDistYm);
			this.groupBox4.Controls.Add(this.labNumDistXm);
			this.groupBox4.Controls.Add(this.labNumCountY);
			this.groupBox4.Controls.Add(this.radRefPointCount);
			this.groupBox4.Controls.Add(this.labNumCountX);
			this.groupBox4.Controls.Add(this.radRefPointDistance);
			this.groupBox4.Controls.Add(this.c1NumCountX);
			this.groupBox4.Controls.Add(this.c1NumCountY);
			this.groupBox4.Controls.Add(this.labNumDistY);
			this.groupBox4.Controls.Add(this.labNumDistX);
			this.groupBox4.Controls.Add(this.c1NumDistX);
			this.groupBox4.Controls.Add(this.c1NumDistY);
			this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox4.Location = new System.Drawing.Point(94, 12);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(436, 137);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Umístění referenčních bodů";
			// 
			// labNumCountXm
			// 
			this.labNumCountXm.AutoSize = true;
			this.labNumCountXm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumCountXm.Location = new System.Drawing.Point(211, 106);
			this.labNumCountXm.Name = "labNumCountXm";
			this.labNumCountXm.Size = new System.Drawing.Size(15, 13);
			this.labNumCountXm.TabIndex = 13;
			this.labNumCountXm.Text = "m";
			// 
			// labNumCountYm
			// 
			this.labNumCountYm.AutoSize = true;
			this.labNumCountYm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumCountYm.Location = new System.Drawing.Point(410, 106);
			this.labNumCountYm.Name = "labNumCountYm";
			this.labNumCountYm.Size = new System.Drawing.Size(15, 13);
			this.labNumCountYm.TabIndex = 12;
			this.labNumCountYm.Text = "m";
			// 
			// labNumDistYm
			// 
			this.labNumDistYm.AutoSize = true;
			this.labNumDistYm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumDistYm.Location = new System.Drawing.Point(410, 46);
			this.labNumDistYm.Name = "labNumDistYm";
			this.labNumDistYm.Size = new System.Drawing.Size(15, 13);
			this.labNumDistYm.TabIndex = 11;
			this.labNumDistYm.Text = "m";
			// 
			// labNumDistXm
			// 
			this.labNumDistXm.AutoSize = true;
			this.labNumDistXm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumDistXm.Location = new System.Drawing.Point(211, 46);
			this.labNumDistXm.Name = "labNumDistXm";
			this.labNumDistXm.Size = new System.Drawing.Size(15, 13);
			this.labNumDistXm.TabIndex = 10;
			this.labNumDistXm.Text = "m";
			// 
			// labNumCountY
			// 
			this.labNumCountY.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumCountY.Location = new System.Drawing.Point(238, 106);
			this.labNumCountY.Name = "labNumCountY";
			this.labNumCountY.Size = new System.Drawing.Size(48, 16);
			this.labNumCountY.TabIndex = 8;
			this.labNumCountY.Text = "v ose Y:";
			this.labNumCountY.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// radRefPointCount
			// 
			this.radRefPointCount.AutoSize = true;
			this.radRefPointCount.Checked = true;
			this.radRefPointCount.Location = new System.Drawing.Point(16, 79);
			this.radRefPointCount.Name = "radRefPointCount";
			this.radRefPointCount.Size = new System.Drawing.Size(80, 17);
			this.radRefPointCount.TabIndex = 5;
			this.radRefPointCount.TabStop = true;
			this.radRefPointCount.Text = "Počet bodů";
			this.radRefPointCount.UseVisualStyleBackColor = true;
			this.radRefPointCount.CheckedChanged += new System.EventHandler(this.radRefPointCount_CheckedChanged);
			// 
			// labNumCountX
			// 
			this.labNumCountX.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumCountX.Location = new System.Drawing.Point(39, 106);
			this.labNumCountX.Name = "labNumCountX";
			this.labNumCountX.Size = new System.Drawing.Size(48, 16);
			this.labNumCountX.TabIndex = 6;
			this.labNumCountX.Text = "v ose X:";
			this.labNumCountX.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// radRefPointDistance
			// 
			this.radRefPointDistance.AutoSize = true;
			this.radRefPointDistance.Location = new System.Drawing.Point(16, 18);
			this.radRefPointDistance.Name = "radRefPointDistance";
			this.radRefPointDistance.Size = new System.Drawing.Size(216, 17);
			this.radRefPointDistance.TabIndex = 0;
			this.radRefPointDistance.Text = "Vzájemná vzdálenost referenčních bodů";
			this.radRefPointDistance.UseVisualStyleBackColor = true;
			// 
			// c1NumCountX
			// 
			this.c1NumCountX.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumCountX.Location = new System.Drawing.Point(93, 102);
			this.c1NumCountX.Name = "c1NumCountX";
			this.c1NumCountX.NullText = "<nezadáno>";
			this.c1NumCountX.Size = new System.Drawing.Size(112, 20);
			this.c1NumCountX.TabIndex = 7;
			this.c1NumCountX.Tag = null;
			this.c1NumCountX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumCountX.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// c1NumCountY
			// 
			this.c1NumCountY.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumCountY.Location = new System.Drawing.Point(292, 102);
			this.c1NumCountY.Name = "c1NumCountY";
			this.c1NumCountY.NullText = "<nezadáno>";
			this.c1NumCountY.Size = new System.Drawing.Size(112, 20);
			this.c1NumCountY.TabIndex = 9;
			this.c1NumCountY.Tag = null;
			this.c1NumCountY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumCountY.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// labNumDistY
			// 
			this.labNumDistY.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumDistY.Location = new System.Drawing.Point(238, 46);
			this.labNumDistY.Name = "labNumDistY";
			this.labNumDistY.Size = new System.Drawing.Size(48, 16);
			this.labNumDistY.TabIndex = 3;
			this.labNumDistY.Text = "v ose Y:";
			this.labNumDistY.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labNumDistX
			// 
			this.labNumDistX.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labNumDistX.Location = new System.Drawing.Point(39, 46);
			this.labNumDistX.Name = "labNumDistX";
			this.labNumDistX.Size = new System.Drawing.Size(48, 16);
			this.labNumDistX.TabIndex = 1;
			this.labNumDistX.Text = "v ose X:";
			this.labNumDistX.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// c1NumDistX
			// 
			this.c1NumDistX.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumDistX.Location = new System.Drawing.Point(93, 42);
			this.c1NumDistX.Name = "c1NumDistX";
			this.c1NumDistX.NullText = "<nezadáno>";
			this.c1NumDistX.Size = new System.Drawing.Size(112, 20);
			this.c1NumDistX.TabIndex = 2;
			this.c1NumDistX.Tag = null;
			this.c1NumDistX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumDistX.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// c1NumDistY
			// 
			this.c1NumDistY.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.c1NumDistY.Location = new System.Drawing.Point(292, 42);
			this.c1NumDistY.Name = "c1NumDistY";
			this.c1NumDistY.NullText = "<nezadáno>";
			this.c1NumDistY.Size = new System.Drawing.Size(112, 20);
			this.c1NumDistY.TabIndex = 4;
			this.c1NumDistY.Tag = null;
			this.c1NumDistY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.c1NumDistY.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(459, 313);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 4;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOk
			// 
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(381, 313);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 3;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(80, 64);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 42;
			this.pictureBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(139, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(15, 13);
			this.label2.TabIndex = 12;
			this.label2.Text = "m";
			// 
			// frmReferencePointGeneratorByMap
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(540, 344);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmReferencePointGeneratorByMap";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Plošné přidání referenčních bodů";
			this.Load += new System.EventHandler(this.frmReferencePointGeneratorByMap_Load);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1NumStepId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumStartId)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1NumAltitude)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumValueL)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1NumCountX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumCountY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumDistX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1NumDistY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Konstruktory

		public frmReferencePointGeneratorByMap()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to this() builds the controls first; the fields stored here are only pushed
		/// into those controls later, in Load.
		/// </summary>
		public frmReferencePointGeneratorByMap(PointF startPoint, PointF endPoint, bool autoSetAltitude
			, int startId)
			: this()
		{
			_StartPoint = startPoint;
			_EndPoint = endPoint;
			_AutoSetAltitude = autoSetAltitude;
			_StartId = startId;
		}

		#endregion

		#region Vlastnosti

		public PointF[] Points
		{
			get { return _Points; }
		}

		public float Altitude
		{
			get { return _Altitude; }
		}

		public bool AutoSetAltitude
		{
			get { return _AutoSetAltitude; }
		}

		public float HeightAboveGround
		{
			get { return _HeightAboveGround; }
		}

		public int StartId
		{
			get { return _StartId; }
		}

		public int StepId
		{
			get { return _StepId; }
		}

		#endregion

		#region Pomocné metody metody

		/// <summary>
		/// Nastavuje viditelnost controlů podle kontextu.
		/// </summary>
		private void ShowControlsByContext()
		{
			// Only the count radio and the altitude-by-value radio have CheckedChanged handlers.
			// Each pair of radios shares a group box, so checking one radio unchecks its partner
			// and fires the wired handler either way.
			labNumDistX.Enabled = radRefPointDistance.Checked;
			c1NumDistX.Enabled = radRefPointDistance.Checked;
			labNumDistXm.Enabled = radRefPointDistance.Checked;
			labNumDistY.Enabled = radRefPointDistance.Checked;
			c1NumDistY.Enabled = radRefPointDistance.Checked;
			labNumDistYm.Enabled = radRefPointDistance.Checked;

			labNumCountX.Enabled = radRefPointCount.Checked;
			c1NumCountX.Enabled = radRefPointCount.Checked;
			labNumCountXm.Enabled = radRefPointCount.Checked;
			labNumCountY.Enabled = radRefPointCount.Checked;
			c1NumCountY.Enabled = radRefPointCount.Checked;
			labNumCountYm.Enabled = radRefPointCount.Checked;

			c1NumAltitude.Enabled = radSetAltitudeByValue.Checked;
		}

		#endregion

		#region Události

		/// <summary>
		/// Inicializace controlů.
		/// </summary>
		private void frmReferencePointGeneratorByMap_Load(object sender, System.EventArgs e)
		{
			// This only fires CheckedChanged when the value actually changes. When
			// _AutoSetAltitude is true nothing fires, so ShowControlsByContext is called
			// explicitly at the end.
			radSetAltitudeByValue.Checked = !_AutoSetAltitude;

			// The initial layout is spacing of 1 m per axis, or 10 by 10 points in count mode.
			c1NumDistX.Value = 1;
			c1NumDistY.Value = 1;
			c1NumCountX.Value = 10;
			c1NumCountY.Value = 10;
			c1NumAltitude.Value = _Altitude;
			c1NumValueL.Value = _HeightAboveGround;
			c1NumStartId.Value = _StartId;
			c1NumStepId.Value = _StepId;

			ShowControlsByContext();
		}

		/// <summary>
		/// Stisk tlačítka Vzájemná vzdálenost bodů.
		/// </summary>
		private void radRefPointCount_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowControlsByContext();
		}

		/// <summary>
		/// Stisk tlačítka Manuálně vložit hodnotu nadmořské výšky.
		/// </summary>
		private void radSetAltitudeByValue_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowControlsByContext();
		}

		/// <summary>
		/// Stisk tlačítka STORNO.
		/// Zavře dialog aniž se generovaly referenční body.
		/// </summary>
		private void butCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Stisk tlačítka OK.
		/// Zavře dialog a generuje referenční body.
		/// </summary>
		private void butOk_Click(object sender, System.EventArgs e)
		{
			// The overload is chosen by argument type: int counts in count mode (for example 10
			// and 10) and double steps in distance mode (for example 1.0 and 1.0).
			if (radRefPointCount.Checked)
			{
				int countX = Convert.ToInt32(c1NumCountX.Value);
				int countY = Convert.ToInt32(c1NumCountY.Value);
				_Points = Library.MyGeo.GeneratePoints(_StartPoint, _EndPoint, countX, countY);
			}
			else
			{
				double stepX = Convert.ToDouble(c1NumDistX.Value);
				double stepY = Convert.ToDouble(c1NumDistY.Value);
				_Points = Library.MyGeo.GeneratePoints(_StartPoint, _EndPoint, stepX, stepY);
			}

			// The altitude is stored even when the map option is selected. AutoSetAltitude tells
			// the caller which source applies.
			_Altitude = Convert.ToSingle(c1NumAltitude.Value);
			_AutoSetAltitude = radSetAltitudeByMap.Checked;
			_HeightAboveGround = Convert.ToSingle(c1NumValueL.Value);
			_StartId = Convert.ToInt32(c1NumStartId.Value);
			_StepId = Convert.ToInt32(c1NumStepId.Value);

			// Setting DialogResult before Close makes ShowDialog return OK, which signals that the
			// properties now hold the entered values.
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
	}
}
