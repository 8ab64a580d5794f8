namespace GALMEZA.Symos97.GUI
{
    partial class frmIzolines
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIzolines));
            this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
            this.imgPollutionSources = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.butSaveImage = new System.Windows.Forms.ToolStripButton();
            this.butCopyImage = new System.Windows.Forms.ToolStripButton();
            this.butSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.labZoom = new System.Windows.Forms.ToolStripLabel();
            this.texZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.butRefresh = new System.Windows.Forms.ToolStripSplitButton();
            this.cheMap = new System.Windows.Forms.ToolStripMenuItem();
            this.cheIzolines = new System.Windows.Forms.ToolStripMenuItem();
            this.cheReferencePoints = new System.Windows.Forms.ToolStripMenuItem();
            this.chePollutionSources = new System.Windows.Forms.ToolStripMenuItem();
            this.cheLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.cheRectangleVertexes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cheAutoRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.labForFocus = new System.Windows.Forms.Label();
            this.imgReferencePoints = new System.Windows.Forms.ImageList(this.components);
            this.uscMap1 = new uscMap();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgPollutionSources
            // 
            this.imgPollutionSources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgPollutionSources.ImageStream")));
            this.imgPollutionSources.TransparentColor = System.Drawing.Color.Magenta;
            this.imgPollutionSources.Images.SetKeyName(0, "");
            this.imgPollutionSources.Images.SetKeyName(1, "");
            this.imgPollutionSources.Images.SetKeyName(2, "");
            this.imgPollutionSources.Images.SetKeyName(3, "");
            this.imgPollutionSources.Images.SetKeyName(4, "ViewDoc 16x16.png");
            this.imgPollutionSources.Images.SetKeyName(5, "Copy.png");
            this.imgPollutionSources.Images.SetKeyName(6, "GetAltitude.png");
            this.imgPollutionSources.Images.SetKeyName(7, "RefreshData.png");
            this.imgPollutionSources.Images.SetKeyName(8, "Save24.png");
            this.imgPollutionSources.Images.SetKeyName(9, "EndPoint");
            this.imgPollutionSources.Images.SetKeyName(10, "StartPoint");
            this.imgPollutionSources.Images.SetKeyName(11, "Point");
            this.imgPollutionSources.Images.SetKeyName(12, "Square");
            this.imgPollutionSources.Images.SetKeyName(13, "Line");
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butSaveImage,
            this.butCopyImage,
            this.butSetting,
            this.toolStripSeparator3,
            this.labZoom,
            this.texZoom,
            this.toolStripSeparator2,
            this.butRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(685, 25);
            this.toolStrip1.TabIndex = 4;
            // 
            // butSaveImage
            // 
            this.butSaveImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butSaveImage.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Save24;
            this.butSaveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butSaveImage.Name = "butSaveImage";
            this.butSaveImage.Size = new System.Drawing.Size(23, 22);
            this.butSaveImage.Text = "Uložit";
            this.butSaveImage.ToolTipText = "Uložit obrázek do souboru";
            this.butSaveImage.Click += new System.EventHandler(this.butSaveImage_Click);
            // 
            // butCopyImage
            // 
            this.butCopyImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCopyImage.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Copy;
            this.butCopyImage.ImageTransparentColor = System.Drawing.Color.Black;
            this.butCopyImage.Name = "butCopyImage";
            this.butCopyImage.Size = new System.Drawing.Size(23, 22);
            this.butCopyImage.Text = "Kopírovat";
            this.butCopyImage.ToolTipText = "Uložit obrázek do schránky";
            this.butCopyImage.Click += new System.EventHandler(this.butCopyImage_Click);
            // 
            // butSetting
            // 
            this.butSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butSetting.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Control_Panel2;
            this.butSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butSetting.Name = "butSetting";
            this.butSetting.Size = new System.Drawing.Size(23, 22);
            this.butSetting.Text = "Nastavení…";
            this.butSetting.ToolTipText = "Nastavení parametrů izolinií";
            this.butSetting.Click += new System.EventHandler(this.butSetting_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // labZoom
            // 
            this.labZoom.Name = "labZoom";
            this.labZoom.Size = new System.Drawing.Size(42, 22);
            this.labZoom.Text = "Zoom:";
            this.labZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // texZoom
            // 
            this.texZoom.Items.AddRange(new object[] {
            "25 %",
            "50 %",
            "100 %",
            "150 %",
            "200 %",
            "300 %",
            "400 %",
            "500 %"});
            this.texZoom.MaxLength = 5;
            this.texZoom.Name = "texZoom";
            this.texZoom.Size = new System.Drawing.Size(75, 25);
            this.texZoom.Text = "100 %";
            this.texZoom.ToolTipText = "Zvětšení";
            this.texZoom.SelectedIndexChanged += new System.EventHandler(this.texZoom_SelectedIndexChanged);
            this.texZoom.Leave += new System.EventHandler(this.texZoom_Leave);
            this.texZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.texZoom_KeyDown);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // butRefresh
            // 
            this.butRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.butRefresh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cheMap,
            this.cheIzolines,
            this.cheReferencePoints,
            this.chePollutionSources,
            this.cheLegend,
            this.cheRectangleVertexes,
            this.toolStripSeparator1,
            this.cheAutoRefresh});
            this.butRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butRefresh.ImageTransparentColor = System.Drawing.Color.Black;
            this.butRefresh.Name = "butRefresh";
            this.butRefresh.Size = new System.Drawing.Size(71, 22);
            this.butRefresh.Text = "Překreslit";
            this.butRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butRefresh.ToolTipText = "Překreslit (F5)";
            this.butRefresh.ButtonClick += new System.EventHandler(this.butRefresh_ButtonClick);
            // 
            // cheMap
            // 
            this.cheMap.Checked = true;
            this.cheMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cheMap.Name = "cheMap";
            this.cheMap.Size = new System.Drawing.Size(209, 22);
            this.cheMap.Text = "Mapa";
            this.cheMap.Click += new System.EventHandler(this.cheMap_Click);
            // 
            // cheIzolines
            // 
            this.cheIzolines.Checked = true;
            this.cheIzolines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cheIzolines.Name = "cheIzolines";
            this.cheIzolines.Size = new System.Drawing.Size(209, 22);
            this.cheIzolines.Text = "Izolinie";
            this.cheIzolines.Click += new System.EventHandler(this.cheIzolines_Click);
            // 
            // cheReferencePoints
            // 
            this.cheReferencePoints.Name = "cheReferencePoints";
            this.cheReferencePoints.Size = new System.Drawing.Size(209, 22);
            this.cheReferencePoints.Text = "Referenční body";
            this.cheReferencePoints.Click += new System.EventHandler(this.cheReferencePoints_Click);
            // 
            // chePollutionSources
            // 
            this.chePollutionSources.Checked = true;
            this.chePollutionSources.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chePollutionSources.Name = "chePollutionSources";
            this.chePollutionSources.Size = new System.Drawing.Size(209, 22);
            this.chePollutionSources.Text = "Zdroje znečištění";
            this.chePollutionSources.Click += new System.EventHandler(this.chePollutionSources_Click);
            // 
            // cheLegend
            // 
            this.cheLegend.Checked = true;
            this.cheLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cheLegend.Name = "cheLegend";
            this.cheLegend.Size = new System.Drawing.Size(209, 22);
            this.cheLegend.Text = "Legenda";
            this.cheLegend.Click += new System.EventHandler(this.cheLegend_Click);
            // 
            // cheRectangleVertexes
            // 
            this.cheRectangleVertexes.Name = "cheRectangleVertexes";
            this.cheRectangleVertexes.Size = new System.Drawing.Size(209, 22);
            this.cheRectangleVertexes.Text = "Vrcholy trojúhelníků";
            this.cheRectangleVertexes.Click += new System.EventHandler(this.cheRectangleVertexes_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // cheAutoRefresh
            // 
            this.cheAutoRefresh.Name = "cheAutoRefresh";
            this.cheAutoRefresh.Size = new System.Drawing.Size(209, 22);
            this.cheAutoRefresh.Text = "Automaticky překreslovat";
            this.cheAutoRefresh.Click += new System.EventHandler(this.cheAutoRefresh_Click);
            // 
            // labForFocus
            // 
            this.labForFocus.AutoSize = true;
            this.labForFocus.Location = new System.Drawing.Point(12, 35);
            this.labForFocus.Name = "labForFocus";
            this.labForFocus.Size = new System.Drawing.Size(107, 13);
            this.labForFocus.TabIndex = 6;
            this.labForFocus.Text = "Jen pro focus z mapy";
            // 
            // imgReferencePoints
            // 
            this.imgReferencePoints.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgReferencePoints.ImageStream")));
            this.imgReferencePoints.TransparentColor = System.Drawing.Color.Magenta;
            this.imgReferencePoints.Images.SetKeyName(0, "ViewDoc 16x16.png");
            this.imgReferencePoints.Images.SetKeyName(1, "Copy.png");
            this.imgReferencePoints.Images.SetKeyName(2, "GetAltitude.png");
            this.imgReferencePoints.Images.SetKeyName(3, "RefreshData.png");
            this.imgReferencePoints.Images.SetKeyName(4, "Save24.png");
            this.imgReferencePoints.Images.SetKeyName(5, "ReferencePoint");
            // 
            // uscMap1
            // 
            this.uscMap1.AutoScroll = true;
            this.uscMap1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.uscMap1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uscMap1.InputMode = uscMap.InputModeEnum.None;
            this.uscMap1.Location = new System.Drawing.Point(0, 25);
            this.uscMap1.MapBounds = ((System.Drawing.RectangleF)(resources.GetObject("uscMap1.MapBounds")));
            this.uscMap1.MapPicture = ((System.Drawing.Bitmap)(resources.GetObject("uscMap1.MapPicture")));
            this.uscMap1.MapSelectPoint = ((System.Drawing.PointF)(resources.GetObject("uscMap1.MapSelectPoint")));
            this.uscMap1.Name = "uscMap1";
            this.uscMap1.Size = new System.Drawing.Size(685, 498);
            this.uscMap1.TabIndex = 5;
            this.uscMap1.Zoom = 100;
            this.uscMap1.ZoomByWheel = true;
            this.uscMap1.OnZoomChanged += new uscMap.ZoomChangedCallBack(this.uscMap1_OnZoomChanged);
            this.uscMap1.OnMapCrossMoved += new uscMap.MapCrossMovedCallBack(this.uscMap1_OnMapCrossMoved);
            this.uscMap1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uscMap1_MouseClick);
            // 
            // frmIzolines
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 523);
            this.Controls.Add(this.labForFocus);
            this.Controls.Add(this.uscMap1);
            this.Controls.Add(this.toolStrip1);
            this.helpProvider1.SetHelpKeyword(this, "tvorbaizolini.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetHelpString(this, "");
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmIzolines";
            this.realPosition1.SetRestoreLocation(this, true);
            this.helpProvider1.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Izolinie";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmIzolines_FormClosed);
            this.Load += new System.EventHandler(this.frmIzolines_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmIzolines_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Forms.RealPosition realPosition1;
        private System.Windows.Forms.ImageList imgPollutionSources;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton butSaveImage;
        private System.Windows.Forms.ToolStripButton butCopyImage;
        private System.Windows.Forms.ToolStripButton butSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel labZoom;
        private System.Windows.Forms.ToolStripComboBox texZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSplitButton butRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private uscMap uscMap1;
        private System.Windows.Forms.Label labForFocus;
        private System.Windows.Forms.ToolStripMenuItem cheIzolines;
        private System.Windows.Forms.ToolStripMenuItem cheReferencePoints;
        private System.Windows.Forms.ToolStripMenuItem chePollutionSources;
        private System.Windows.Forms.ToolStripMenuItem cheRectangleVertexes;
        private System.Windows.Forms.ToolStripMenuItem cheAutoRefresh;
        private System.Windows.Forms.ImageList imgReferencePoints;
        private System.Windows.Forms.ToolStripMenuItem cheMap;
        private System.Windows.Forms.ToolStripMenuItem cheLegend;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
