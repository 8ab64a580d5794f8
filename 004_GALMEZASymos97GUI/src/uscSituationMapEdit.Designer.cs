namespace GALMEZA.Symos97.GUI
{
    partial class uscSituationMapEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscSituationMapEdit));
            this.label1 = new System.Windows.Forms.Label();
            this.texFileName = new System.Windows.Forms.TextBox();
            this.butOpenFile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labBadQuadrant = new System.Windows.Forms.Label();
            this.labChangeY = new System.Windows.Forms.Label();
            this.labChangeX = new System.Windows.Forms.Label();
            this.butSetMapBoundsByTwoPoints = new System.Windows.Forms.Button();
            this.butSetMapBoundsByRange = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.texRightDownCornerY = new C1.Win.C1Input.C1NumericEdit();
            this.texRightDownCornerX = new C1.Win.C1Input.C1NumericEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.texLeftTopCornerY = new C1.Win.C1Input.C1NumericEdit();
            this.texLeftTopCornerX = new C1.Win.C1Input.C1NumericEdit();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labCoordinates = new System.Windows.Forms.Label();
            this.uscMap1 = new GALMEZA.Symos97.GUI.uscMap();
            this.uscQuadrantSemaphore1 = new GALMEZA.Symos97.GUI.uscQuadrantSemaphore();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.texRightDownCornerY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.texRightDownCornerX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.texLeftTopCornerY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.texLeftTopCornerX)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Soubor s mapou:";
            // 
            // texFileName
            // 
            this.texFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.texFileName.Location = new System.Drawing.Point(112, 7);
            this.texFileName.Name = "texFileName";
            this.texFileName.Size = new System.Drawing.Size(523, 20);
            this.texFileName.TabIndex = 1;
            this.texFileName.TextChanged += new System.EventHandler(this.texFileName_TextChanged);
            // 
            // butOpenFile
            // 
            this.butOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butOpenFile.Location = new System.Drawing.Point(644, 7);
            this.butOpenFile.Name = "butOpenFile";
            this.butOpenFile.Size = new System.Drawing.Size(22, 20);
            this.butOpenFile.TabIndex = 2;
            this.butOpenFile.Text = "…";
            this.butOpenFile.UseVisualStyleBackColor = true;
            this.butOpenFile.Click += new System.EventHandler(this.butOpenFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.uscQuadrantSemaphore1);
            this.groupBox1.Controls.Add(this.labBadQuadrant);
            this.groupBox1.Controls.Add(this.labChangeY);
            this.groupBox1.Controls.Add(this.labChangeX);
            this.groupBox1.Controls.Add(this.butSetMapBoundsByTwoPoints);
            this.groupBox1.Controls.Add(this.butSetMapBoundsByRange);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.texRightDownCornerY);
            this.groupBox1.Controls.Add(this.texRightDownCornerX);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.texLeftTopCornerY);
            this.groupBox1.Controls.Add(this.texLeftTopCornerX);
            this.groupBox1.Location = new System.Drawing.Point(13, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 81);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Souřadnice";
            // 
            // labBadQuadrant
            // 
            this.labBadQuadrant.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.exclamation;
            this.labBadQuadrant.Location = new System.Drawing.Point(412, 39);
            this.labBadQuadrant.Name = "labBadQuadrant";
            this.labBadQuadrant.Size = new System.Drawing.Size(16, 16);
            this.labBadQuadrant.TabIndex = 17;
            this.toolTip1.SetToolTip(this.labBadQuadrant, "Poloha počátečního bodu mapy pravděpodobně \r\nnesouhlasí s polohou počátečního bodu" +
                    " výškopisu.");
            this.labBadQuadrant.Visible = false;
            // 
            // labChangeY
            // 
            this.labChangeY.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labChangeY.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Change;
            this.labChangeY.Location = new System.Drawing.Point(391, 39);
            this.labChangeY.Name = "labChangeY";
            this.labChangeY.Size = new System.Drawing.Size(15, 13);
            this.labChangeY.TabIndex = 16;
            this.toolTip1.SetToolTip(this.labChangeY, "Prohodit Y-ové souřadnice");
            this.labChangeY.Click += new System.EventHandler(this.labChangeY_Click);
            // 
            // labChangeX
            // 
            this.labChangeX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labChangeX.ForeColor = System.Drawing.Color.Transparent;
            this.labChangeX.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Change;
            this.labChangeX.Location = new System.Drawing.Point(255, 39);
            this.labChangeX.Name = "labChangeX";
            this.labChangeX.Size = new System.Drawing.Size(15, 13);
            this.labChangeX.TabIndex = 15;
            this.toolTip1.SetToolTip(this.labChangeX, "Prohodit X-ové souřadnice");
            this.labChangeX.Click += new System.EventHandler(this.labChangeX_Click);
            // 
            // butSetMapBoundsByTwoPoints
            // 
            this.butSetMapBoundsByTwoPoints.Location = new System.Drawing.Point(438, 47);
            this.butSetMapBoundsByTwoPoints.Name = "butSetMapBoundsByTwoPoints";
            this.butSetMapBoundsByTwoPoints.Size = new System.Drawing.Size(156, 24);
            this.butSetMapBoundsByTwoPoints.TabIndex = 14;
            this.butSetMapBoundsByTwoPoints.Text = "Souřadnice podle dvou bodů";
            this.toolTip1.SetToolTip(this.butSetMapBoundsByTwoPoints, "Nastavit rozsah souřadnic podle\r\nznámých pozic dvou bodů.");
            this.butSetMapBoundsByTwoPoints.UseVisualStyleBackColor = true;
            this.butSetMapBoundsByTwoPoints.Click += new System.EventHandler(this.butSetMapBoundsByTwoPoints_Click);
            // 
            // butSetMapBoundsByRange
            // 
            this.butSetMapBoundsByRange.Location = new System.Drawing.Point(438, 21);
            this.butSetMapBoundsByRange.Name = "butSetMapBoundsByRange";
            this.butSetMapBoundsByRange.Size = new System.Drawing.Size(156, 24);
            this.butSetMapBoundsByRange.TabIndex = 13;
            this.butSetMapBoundsByRange.Text = "Souřadnice podle rozsahu";
            this.toolTip1.SetToolTip(this.butSetMapBoundsByRange, "Nastavit souřadnice podle rozsahu\r\nsouřadnic zjištěném v nástroji \r\nRozsah souřadn" +
                    "ic.");
            this.butSetMapBoundsByRange.UseVisualStyleBackColor = true;
            this.butSetMapBoundsByRange.Click += new System.EventHandler(this.butSetMapBoundsByRange_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(16, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(121, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "&Pravý dolní roh (x,y) [m]:";
            // 
            // texRightDownCornerY
            // 
            this.texRightDownCornerY.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.texRightDownCornerY.DataType = typeof(double);
            this.texRightDownCornerY.Location = new System.Drawing.Point(278, 49);
            this.texRightDownCornerY.Name = "texRightDownCornerY";
            this.texRightDownCornerY.PostValidation.AllowDbNull = false;
            this.texRightDownCornerY.Size = new System.Drawing.Size(112, 20);
            this.texRightDownCornerY.TabIndex = 12;
            this.texRightDownCornerY.Tag = null;
            this.texRightDownCornerY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.texRightDownCornerY.Value = 0;
            this.texRightDownCornerY.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.texRightDownCornerY.ValueChanged += new System.EventHandler(this.someValue_Changed);
            // 
            // texRightDownCornerX
            // 
            this.texRightDownCornerX.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.texRightDownCornerX.DataType = typeof(double);
            this.texRightDownCornerX.Location = new System.Drawing.Point(142, 49);
            this.texRightDownCornerX.Name = "texRightDownCornerX";
            this.texRightDownCornerX.PostValidation.AllowDbNull = false;
            this.texRightDownCornerX.Size = new System.Drawing.Size(112, 20);
            this.texRightDownCornerX.TabIndex = 9;
            this.texRightDownCornerX.Tag = null;
            this.texRightDownCornerX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.texRightDownCornerX.Value = 0;
            this.texRightDownCornerX.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.texRightDownCornerX.ValueChanged += new System.EventHandler(this.someValue_Changed);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(16, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(121, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "&Levý horní roh (x,y) [m] :";
            // 
            // texLeftTopCornerY
            // 
            this.texLeftTopCornerY.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.texLeftTopCornerY.DataType = typeof(double);
            this.texLeftTopCornerY.Location = new System.Drawing.Point(278, 23);
            this.texLeftTopCornerY.Name = "texLeftTopCornerY";
            this.texLeftTopCornerY.PostValidation.AllowDbNull = false;
            this.texLeftTopCornerY.Size = new System.Drawing.Size(112, 20);
            this.texLeftTopCornerY.TabIndex = 5;
            this.texLeftTopCornerY.Tag = null;
            this.texLeftTopCornerY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.texLeftTopCornerY.Value = 0;
            this.texLeftTopCornerY.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.texLeftTopCornerY.ValueChanged += new System.EventHandler(this.someValue_Changed);
            // 
            // texLeftTopCornerX
            // 
            this.texLeftTopCornerX.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.texLeftTopCornerX.DataType = typeof(double);
            this.texLeftTopCornerX.Location = new System.Drawing.Point(142, 23);
            this.texLeftTopCornerX.Name = "texLeftTopCornerX";
            this.texLeftTopCornerX.PostValidation.AllowDbNull = false;
            this.texLeftTopCornerX.Size = new System.Drawing.Size(112, 20);
            this.texLeftTopCornerX.TabIndex = 2;
            this.texLeftTopCornerX.Tag = null;
            this.texLeftTopCornerX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.texLeftTopCornerX.Value = 0;
            this.texLeftTopCornerX.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.texLeftTopCornerX.ValueChanged += new System.EventHandler(this.someValue_Changed);
            // 
            // labCoordinates
            // 
            this.labCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labCoordinates.AutoSize = true;
            this.labCoordinates.Location = new System.Drawing.Point(10, 455);
            this.labCoordinates.Name = "labCoordinates";
            this.labCoordinates.Size = new System.Drawing.Size(111, 13);
            this.labCoordinates.TabIndex = 5;
            this.labCoordinates.Text = "Aktuální pozice: [0; 0]";
            // 
            // uscMap1
            // 
            this.uscMap1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uscMap1.AutoScroll = true;
            this.uscMap1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.uscMap1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uscMap1.InputMode = GALMEZA.Symos97.GUI.uscMap.InputModeEnum.None;
            this.uscMap1.Location = new System.Drawing.Point(13, 120);
            this.uscMap1.MapBounds = ((System.Drawing.RectangleF)(resources.GetObject("uscMap1.MapBounds")));
            this.uscMap1.MapPicture = ((System.Drawing.Bitmap)(resources.GetObject("uscMap1.MapPicture")));
            this.uscMap1.MapSelectPoint = ((System.Drawing.PointF)(resources.GetObject("uscMap1.MapSelectPoint")));
            this.uscMap1.Name = "uscMap1";
            this.uscMap1.Size = new System.Drawing.Size(653, 326);
            this.uscMap1.TabIndex = 4;
            this.uscMap1.Zoom = 100;
            this.uscMap1.ZoomByWheel = true;
            this.uscMap1.OnMapCrossMoved += new GALMEZA.Symos97.GUI.uscMap.MapCrossMovedCallBack(this.uscMap1_OnMapCrossMoved);
            // 
            // uscQuadrantSemaphore1
            // 
            this.uscQuadrantSemaphore1.IsSYMOS = true;
            this.uscQuadrantSemaphore1.Location = new System.Drawing.Point(602, 26);
            this.uscQuadrantSemaphore1.Name = "uscQuadrantSemaphore1";
            this.uscQuadrantSemaphore1.Quadrant = default(GALMEZA.Library.MyGeo.Quadrant);
            this.uscQuadrantSemaphore1.Size = new System.Drawing.Size(42, 42);
            this.uscQuadrantSemaphore1.TabIndex = 18;
            this.toolTip1.SetToolTip(this.uscQuadrantSemaphore1, "Orientace souřadného systému.");
            // 
            // uscSituationMapEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.labCoordinates);
            this.Controls.Add(this.uscMap1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butOpenFile);
            this.Controls.Add(this.texFileName);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(417, 210);
            this.Name = "uscSituationMapEdit";
            this.Size = new System.Drawing.Size(677, 475);
            this.VisibleChanged += new System.EventHandler(this.uscSituationMapEdit_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.texRightDownCornerY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.texRightDownCornerX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.texLeftTopCornerY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.texLeftTopCornerX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox texFileName;
        private System.Windows.Forms.Button butOpenFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label7;
        private C1.Win.C1Input.C1NumericEdit texRightDownCornerY;
        private C1.Win.C1Input.C1NumericEdit texRightDownCornerX;
        private System.Windows.Forms.Label label6;
        private C1.Win.C1Input.C1NumericEdit texLeftTopCornerY;
        private C1.Win.C1Input.C1NumericEdit texLeftTopCornerX;
        private uscMap uscMap1;
        private System.Windows.Forms.Button butSetMapBoundsByTwoPoints;
        private System.Windows.Forms.Button butSetMapBoundsByRange;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labCoordinates;
        private System.Windows.Forms.Label labChangeY;
        private System.Windows.Forms.Label labChangeX;
        private System.Windows.Forms.Label labBadQuadrant;
        private uscQuadrantSemaphore uscQuadrantSemaphore1;


    }
}
