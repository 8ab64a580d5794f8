/*
 * Shows, for the reference point of one result, the coefficients computed against each enabled
 * pollution source, plus the terrain profile between that source and the point. The constructor
 * configures the source grid and the chart, then fills the grid. Moving to another grid row raises
 * AfterRowColChange, which calls RefreshData. RefreshData takes the TDZ values for the selected
 * source from the result's reference point and writes them into read-only text boxes. It then
 * passes them to ShowTerrainProfile, which samples terrain altitudes along the line from source to
 * reference point into the chart series. Each grid row carries its PollutionSource in UserData,
 * and that is how the current source is recovered.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Zobrazeni hodnot T, D a ZMax pro referencni bod vuci jednotlivym zdrojum
	/// znecisteni.
	/// </summary>
	public class frmTDZView : frmResultView
	{
		private Forms.RealPosition realPosition1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Grid of enabled pollution sources. Row 0 is the fixed header, and each data row's
		/// UserData holds the PollutionSource it shows.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox texTheta;
		private System.Windows.Forms.TextBox texDelta;
		private System.Windows.Forms.TextBox texZMax;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox texDistance;
        private C1.Win.C1Chart.C1Chart chaProfil;
		/// <summary>
		/// The only series in the chart. It ends up at series index 0, which the trend line and
		/// both labels refer to.
		/// </summary>
		private C1.Win.C1Chart.ChartDataSeries m_IntSerie;
		/// <summary>
		/// Attached by data index to point 0 of series 0, which ShowTerrainProfile fills with the
		/// source at distance 0.
		/// </summary>
		private C1.Win.C1Chart.Label m_LabelPollutionSource;
		/// <summary>
		/// Also starts at point 0. ShowTerrainProfile moves it to the last profile point, the
		/// reference point.
		/// </summary>
		private C1.Win.C1Chart.Label m_LabelReferencePoint;
		private System.Windows.Forms.Label labInvalid;
		private System.Windows.Forms.TextBox texDeltaZMax;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label labDeltaZMax;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;

		public frmTDZView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

		/// <summary>
		/// InitializeComponent must run first because it creates every control configured below.
		/// m_Project, m_Result and m_SimulationResult are inherited from frmResultView and are read
		/// throughout.
		/// </summary>
		public frmTDZView(Base.Project project, Base.SimulationResult simulationResult, Base.Result result) : base(project, simulationResult, result)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = "Koeficienty a profil terénu";
			labDeltaZMax.Text = "ΔZMax";

			#region lisItemColl - zdroje znecisteni

			// priprava obrazku pouzitych ve sloupci Type
			//
			Hashtable iconTable = new Hashtable(4);
			// Keys are the strings GetTypeAsString returns for fresh instances of each source
			// type. They match what ShowPollutionSourceColl writes into the type column from
			// ps.GetTypeAsString(), so the column's ImageMap can show an icon per type. The image
			// order in imageList1 must follow this order.
			iconTable.Add(new Base.PollutionSourcePoint().GetTypeAsString(),
				imageList1.Images[0]);
			iconTable.Add(new Base.PollutionSourceLine().GetTypeAsString(), 
				imageList1.Images[1]);
			iconTable.Add(new Base.PollutionSourceSquare().GetTypeAsString(), 
				imageList1.Images[2]);
			iconTable.Add(new Base.PollutionSourceVolume().GetTypeAsString(), 
				imageList1.Images[3]);

			// Dropping all designer columns and keeping only the header row leaves room for the
			// three columns added below, in the order type, number, name.
			lisItemColl.Cols.Count = 0;
			lisItemColl.Rows.Count = 1;
			lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.SingleColumn;
			lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			lisItemColl.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.Always;
			lisItemColl.ExtendLastCol = true;
			lisItemColl.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromTop;
			lisItemColl.Styles.Focus.Border.Width = 2;
			lisItemColl.Styles.Focus.Border.Color = Color.Red;
			lisItemColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
			lisItemColl.Styles.Focus.BackColor = SystemColors.Highlight;
			lisItemColl.Styles.Focus.ForeColor = SystemColors.HighlightText;
			lisItemColl.Styles.EmptyArea.BackColor = SystemColors.Window;
			lisItemColl.Styles.Search.BackColor = Color.DarkViolet;
			lisItemColl.Styles.Search.ForeColor = Color.White;

			C1.Win.C1FlexGrid.Column c;
			// nastaveni sloupce Type
			c = lisItemColl.Cols.Add();
			c.Name = "type";
			c.Caption = "Typ";
			c.ComboList = "Bodový|Plošný|Liniový|Objemový";
			c.AllowEditing = false;
			c.DataType = typeof(string);
			c.Width = 80;
			c.ImageMap = iconTable;
			// nastaveni sloupce Number
			c = lisItemColl.Cols.Add();
			c.Name = "number";
			c.Caption = "Číslo";
			c.AllowEditing = false; //vypnout editaci
			c.DataType = typeof(int);
			c.Width = 50;
			// nastaveni sloupce Name
			c = lisItemColl.Cols.Add();
			c.Name = "name";
			c.Caption = "Název";
			c.AllowEditing = true;
			c.DataType = typeof(string);
			c.Width = 10;
			// The "..." combo list makes the cell show an ellipsis button, and ShowButtons is
			// Always. Clicking it raises CellButtonClick, which opens the source's view.
			c.ComboList = "..."; //Tlacitko pro editaci

			#endregion

			#region poktresleni profilu terenu

			// Nastaveni vlastnosti grafu
			chaProfil.BackColor = Color.LightSkyBlue;
			chaProfil.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Inset;
			chaProfil.UseAntiAliasedText = false; //trochu to synchronizuje pohyby kurzoru
			chaProfil.UseAntiAliasedGraphics = false; //tak to nemusime testovat
			// The list is cleared so that m_IntSerie, added later, becomes series 0, the index
			// used by the trend line and labels.
			chaProfil.ChartGroups.Group0.ChartData.SeriesList.Clear(); 
			// nastaveni promeny hole datoveho kontextu
			chaProfil.ChartGroups.Group0.ChartData.Hole = m_Project.HypsographyBaseColl.MissingAltitude;
			// priradit 2D graf
			chaProfil.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			// nastaveni popisku osy X a Y
			chaProfil.ChartArea.AxisX.Text = "Vzdálenost [m]";
			chaProfil.ChartArea.AxisY.Text = "Výška [m]";
			// do minimala nastavit hodnotu y-ove osy na ose y
			chaProfil.ChartArea.AxisY.Min = 0;
			chaProfil.Interaction.Enabled = true;

			// nakreslit tenkou trend line, ktera linearizuje nadmorsky profil terenu
			//
			C1.Win.C1Chart.TrendLine tl = chaProfil.ChartGroups.Group0.ChartData.TrendsList.AddNewTrendLine();
			tl.LegendEntry = false;
			tl.SeriesIndex = 0;
			tl.TrendLineType = C1.Win.C1Chart.TrendLineTypeEnum.Linear;
			tl.LineStyle.Color = Color.Red;
			tl.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
			tl.Visible = true;

			// kreslici serie
			m_IntSerie = chaProfil.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
			m_IntSerie.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Dot; //tecky
			m_IntSerie.SymbolStyle.Size = 1;
			m_IntSerie.SymbolStyle.Color = Color.Red;
			m_IntSerie.LineStyle.Thickness = 2;
			m_IntSerie.LineStyle.Color = Color.Black;
			m_IntSerie.FillStyle.Color1 = Color.DarkGreen;
			m_IntSerie.FillStyle.Color2 = Color.Silver;
			m_IntSerie.FillStyle.FillType = C1.Win.C1Chart.FillTypeEnum.Gradient;
			m_IntSerie.FillStyle.HatchStyle = C1.Win.C1Chart.HatchStyleEnum.Cross;


			// popisek prumyslovy zdroj
			m_LabelPollutionSource = chaProfil.ChartLabels.LabelsCollection.AddNewLabel();
			m_LabelPollutionSource.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.DataIndex;
			m_LabelPollutionSource.AttachMethodData.PointIndex = 0;
			m_LabelPollutionSource.AttachMethodData.SeriesIndex = 0;
			m_LabelPollutionSource.AttachMethodData.GroupIndex = 0;
			m_LabelPollutionSource.Text = "Zdroj";
			m_LabelPollutionSource.Visible=false;
			m_LabelPollutionSource.Offset = 10;
			m_LabelPollutionSource.Compass = C1.Win.C1Chart.LabelCompassEnum.SouthEast;
			m_LabelPollutionSource.Style.BackColor = SystemColors.Info;
			m_LabelPollutionSource.Style.ForeColor = SystemColors.InfoText;
			m_LabelPollutionSource.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Groove;
			m_LabelPollutionSource.Style.Border.Thickness = 1;
			m_LabelPollutionSource.Style.Border.Rounding.All = 2;

			// popisek referencni bod
			m_LabelReferencePoint = chaProfil.ChartLabels.LabelsCollection.AddNewLabel();
			m_LabelReferencePoint.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.DataIndex;
			m_LabelReferencePoint.AttachMethodData.PointIndex = 0;
			m_LabelReferencePoint.AttachMethodData.SeriesIndex = 0;
			m_LabelReferencePoint.AttachMethodData.GroupIndex = 0;
			m_LabelReferencePoint.Text = "Ref.bod";
			m_LabelReferencePoint.Visible=false;
			m_LabelReferencePoint.Offset = 10;
			m_LabelReferencePoint.Compass = C1.Win.C1Chart.LabelCompassEnum.SouthEast;
			m_LabelReferencePoint.Style.BackColor = SystemColors.Info;
			m_LabelReferencePoint.Style.ForeColor = SystemColors.InfoText;
			m_LabelReferencePoint.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Groove;
			m_LabelReferencePoint.Style.Border.Thickness = 1;
			m_LabelReferencePoint.Style.Border.Rounding.All = 2;

			#endregion

			// The grid is filled last, after its columns and the chart are set up.
			ShowPollutionSourceColl();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTDZView));
            this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
            this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chaProfil = new C1.Win.C1Chart.C1Chart();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.texTheta = new System.Windows.Forms.TextBox();
            this.texDelta = new System.Windows.Forms.TextBox();
            this.texZMax = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.texDistance = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.labInvalid = new System.Windows.Forms.Label();
            this.texDeltaZMax = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.labDeltaZMax = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chaProfil)).BeginInit();
            this.SuspendLayout();
            // 
            // lisItemColl
            // 
            this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.lisItemColl.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.lisItemColl.Location = new System.Drawing.Point(8, 24);
            this.lisItemColl.Name = "lisItemColl";
            this.lisItemColl.Rows.DefaultSize = 17;
            this.lisItemColl.Size = new System.Drawing.Size(264, 280);
            this.lisItemColl.TabIndex = 1;
            this.lisItemColl.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.lisItemColl_AfterRowColChange);
            this.lisItemColl.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.lisItemColl_CellButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Seznam zdrojů znečištění:";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // chaProfil
            // 
            this.chaProfil.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chaProfil.Location = new System.Drawing.Point(280, 144);
            this.chaProfil.Name = "chaProfil";
            this.chaProfil.PropBag = resources.GetString("chaProfil.PropBag");
            this.chaProfil.Size = new System.Drawing.Size(360, 160);
            this.chaProfil.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(280, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "&Profil terénu:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(280, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "&Delta:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(280, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "&Theta:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(280, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "&ZMax:";
            // 
            // texTheta
            // 
            this.texTheta.Location = new System.Drawing.Point(344, 24);
            this.texTheta.Name = "texTheta";
            this.texTheta.ReadOnly = true;
            this.texTheta.Size = new System.Drawing.Size(96, 20);
            this.texTheta.TabIndex = 3;
            this.texTheta.Text = "-";
            // 
            // texDelta
            // 
            this.texDelta.Location = new System.Drawing.Point(344, 48);
            this.texDelta.Name = "texDelta";
            this.texDelta.ReadOnly = true;
            this.texDelta.Size = new System.Drawing.Size(96, 20);
            this.texDelta.TabIndex = 5;
            this.texDelta.Text = "-";
            // 
            // texZMax
            // 
            this.texZMax.Location = new System.Drawing.Point(344, 72);
            this.texZMax.Name = "texZMax";
            this.texZMax.ReadOnly = true;
            this.texZMax.Size = new System.Drawing.Size(96, 20);
            this.texZMax.TabIndex = 7;
            this.texZMax.Text = "-";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(443, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "m";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(443, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "°";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(280, 101);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(62, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "&Vzdálenost:";
            // 
            // texDistance
            // 
            this.texDistance.Location = new System.Drawing.Point(344, 96);
            this.texDistance.Name = "texDistance";
            this.texDistance.ReadOnly = true;
            this.texDistance.Size = new System.Drawing.Size(96, 20);
            this.texDistance.TabIndex = 13;
            this.texDistance.Text = "-";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(443, 101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "m";
            // 
            // labInvalid
            // 
            this.labInvalid.BackColor = System.Drawing.SystemColors.Info;
            this.labInvalid.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labInvalid.Image = ((System.Drawing.Image)(resources.GetObject("labInvalid.Image")));
            this.labInvalid.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labInvalid.Location = new System.Drawing.Point(472, 8);
            this.labInvalid.Name = "labInvalid";
            this.labInvalid.Size = new System.Drawing.Size(144, 56);
            this.labInvalid.TabIndex = 18;
            this.labInvalid.Text = "Pozice referenčního bodu a zdroje znečištění je identická.";
            this.labInvalid.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // texDeltaZMax
            // 
            this.texDeltaZMax.Location = new System.Drawing.Point(520, 72);
            this.texDeltaZMax.Name = "texDeltaZMax";
            this.texDeltaZMax.ReadOnly = true;
            this.texDeltaZMax.Size = new System.Drawing.Size(96, 20);
            this.texDeltaZMax.TabIndex = 10;
            this.texDeltaZMax.Text = "-";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(619, 77);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(15, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "m";
            // 
            // labDeltaZMax
            // 
            this.labDeltaZMax.AutoSize = true;
            this.labDeltaZMax.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labDeltaZMax.Location = new System.Drawing.Point(472, 77);
            this.labDeltaZMax.Name = "labDeltaZMax";
            this.labDeltaZMax.Size = new System.Drawing.Size(43, 13);
            this.labDeltaZMax.TabIndex = 9;
            this.labDeltaZMax.Text = "dZMax:";
            // 
            // frmTDZView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(648, 310);
            this.Controls.Add(this.labDeltaZMax);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.texDeltaZMax);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.texDistance);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.texZMax);
            this.Controls.Add(this.texDelta);
            this.Controls.Add(this.texTheta);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chaProfil);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lisItemColl);
            this.Controls.Add(this.labInvalid);
            this.helpProvider1.SetHelpKeyword(this, "zobrazitkoeficientyaprofilternu.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "frmTDZView";
            this.realPosition1.SetRestoreLocation(this, true);
            this.helpProvider1.SetShowHelp(this, true);
            this.Load += new System.EventHandler(this.frmTDZView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chaProfil)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Zobrazi vsechny dostupne zdroje zneceisteni.
        /// </summary>
        private void ShowPollutionSourceColl()
        {
            // Without a project the whole form is disabled and the grid is left as it is.
            if(m_Project == null)
            {
                this.Enabled = false;
                return;
            }
            else
                this.Enabled = true;

            // Pripravit datovy kontext
            //
			lisItemColl.BeginInit();
            // Resetting to the header row means repeated calls replace rows instead of appending
            // duplicates.
            lisItemColl.Rows.Count = 1;
            C1.Win.C1FlexGrid.Row grdRow;
            foreach(Base.PollutionSource ps in m_Project.PollutionSourceColl)
            {		
				// Nevypisovat zdroje, ktere nejsou povoleny
				if(ps.Enabled == false)
					continue;

                // Cell values follow the column order: type string, number, name.
                grdRow = lisItemColl.AddItem(new object[] {ps.GetTypeAsString(),
														   ps.Number, ps.Name});
                // This link is what GetCurrentPollutionSource and the cell-button handler read
                // back.
                grdRow.UserData = ps;
            }

            //vybrat prvni dostupny zdroj znecisteni
            if(lisItemColl.Rows.Count > 1)
                lisItemColl.Row = 1;


			lisItemColl.EndInit();
            // Rows are sorted ascending by the number column after the fill.
            lisItemColl.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, lisItemColl.Cols["number"].Index);
            lisItemColl.Refresh(); //kvuli indexu tabulky
		}

		#region RefreshData()

		/// <summary>
		/// Shows the wait cursor while the base refresh, the TDZ lookup and the profile redraw run.
		/// </summary>
		public override void RefreshData()
		{
			this.Cursor = Cursors.WaitCursor;
			base.RefreshData();

			Base.TDZ tdz;
			Base.PollutionSource ps = GetCurrentPollutionSource();

			// With no selected source or no result, an empty TDZ is used. Its IsInvalid then
			// decides whether placeholders or numbers are shown.
			if(ps == null || m_Result == null)
				tdz = new Base.TDZ();
			else
				tdz = m_Result.ReferencePoint.TDZColl.GetTDZ(ps, m_Project.HypsographyBaseColl, m_SimulationResult.SimulationParameters.SegmentStep);

			// vymazat text v textboxech
			labInvalid.Visible = tdz.IsInvalid;
			// All five boxes get the placeholder. labInvalid, shown just above, tells the user the
			// source and reference point share a position.
			if(tdz.IsInvalid == true)
			{
				texTheta.Text = "<nezjištěno>";
				texDelta.Text = "<nezjištěno>";
				texZMax.Text = "<nezjištěno>";
				texDeltaZMax.Text = "<nezjištěno>";
				texDistance.Text = "<nezjištěno>";
			}
			else //vypsat vypocitane hodnoty T a D
			{
				texTheta.Text = tdz.Theta.ToString();
				texDelta.Text = tdz.Delta.ToString();
				texZMax.Text = tdz.ZMax.ToString();
				// ΔZMax is ZMax minus the source altitude. For example, ZMax 450 with a source at
				// 420 gives 30.
				if(ps == null)
					texDeltaZMax.Text = "<nezjištěno>";
				else
					texDeltaZMax.Text = string.Format("{0:0.###0}", tdz.ZMax - ps.Altitude);
				texDistance.Text = string.Format("{0:0.###0}", tdz.Distance);
			}

			// aktualizace profilu terenu
			if(m_Result == null)
				ShowTerrainProfile(null, null, tdz);
			else
				ShowTerrainProfile(m_Result.ReferencePoint, ps, tdz);

			// Restores the normal cursor after the profile is drawn.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Vraci aktualni zdroj znecisteni v tabulce.
		/// </summary>
		private Base.PollutionSource GetCurrentPollutionSource()
		{
			// The as cast yields null when the current row's UserData is not a PollutionSource.
			// RefreshData then falls back to an empty TDZ.
			return C2Extenders.C1FlxGridExtender.GetCurrentUserDataSafe(lisItemColl) as Base.PollutionSource;
		}
		#endregion		

		#region Event Handler

		/// <summary>
		/// Kliknuti na tlacitko v bunce, editace pokud je bunka ReadOnly.
		/// </summary>
		private void lisItemColl_CellButtonClick(object sender,
			C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// povhola se jen v tom pripade kdy se kliklo na posledni sloupec
			Base.PollutionSource ps = C2Extenders.C1FlxGridExtender.GetCurrentUserDataSafe(lisItemColl) 
				as Base.PollutionSource;
            // Opens the detail view of the current row's source modally and on top of other
            // windows.
            frmPollutionSourceView frmpsv = new frmPollutionSourceView(m_Project, ps, true);
            frmpsv.TopMost = true;
            frmpsv.ShowDialog();
		}

		/// <summary>
		/// Zmena vybraneho zdroje znecisteni.
		/// </summary>
		private void lisItemColl_AfterRowColChange(object sender, 
			C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Only a change of row triggers a recompute. Moving between columns of the same row
			// does not.
			if(e.OldRange.TopRow != e.NewRange.TopRow)
				RefreshData();
		}
		#endregion

        /// <summary>
        /// Redraws the chart only when a reference point, a source and the series all exist.
        /// Otherwise the chart keeps its previous points.
        /// </summary>
        private void ShowTerrainProfile(Base.ReferencePoint referencePoint, Base.PollutionSource pollutionSource, Base.TDZ tdz)
        {
            if(referencePoint != null && pollutionSource != null && m_IntSerie != null)
            {
				// Smazat body v serii
				m_IntSerie.PointData.Clear();

				// Nastavity step
				int step = m_SimulationResult.SimulationParameters.SegmentStep;
				// Sampling step along the line to the reference point. It is SegmentStep while the
				// distance is at least four steps, otherwise a quarter of the distance, so short
				// distances still get about four intervals. With step 100 and distance 250, pointStep =
				// 62.5; with distance 1000, pointStep = 100.
				double pointStep = tdz.Distance >= step * Base.TDZColl.MinSubPointCount ? step : tdz.Distance / Base.TDZColl.MinSubPointCount;

				// Vypsat profil
				//
                PointF[] points = GALMEZA.Library.MyGeo.GetPointsForIntegral(pollutionSource.Location, 
															referencePoint.Location, pointStep);
                
                // The series was cleared above, so with no samples the chart stays empty and only
                // the labels need hiding.
                if(points.Length > 0)
                {
                    //vytvorit discrete data pro serii, jen je potreba pridat dva body, prvni a posledni 
                    // o prvni prideme pomoci trika - pokud zapisujeme obraz od zdroje znecisteni tak je insert bod 0
                    //
                    PointF[] discretePoints = new PointF[points.Length + 2];
					// The array holds the source endpoint, one point per sample and the reference
					// endpoint. For example, 3 samples give 5 points, with the reference label on
					// index 4.
					int i = 0;
					// The source endpoint sits at distance 0 with the source's own altitude, not
					// the terrain altitude at that spot.
					discretePoints[i++] = new PointF(0, pollutionSource.Altitude);
                    foreach(PointF p in points)
                    {
                        // X is the straight-line distance from the source, so the profile reads
                        // left to right from source to reference point.
                        double d = GALMEZA.Library.MyGeo.Distance(pollutionSource.Location, p);
						// Terrain altitude at the sample, assessed by the simulation's mode. A
						// missing-altitude value becomes a chart gap through the Hole setting.
						float t = m_Project.HypsographyBaseColl.GetAltitude(p, m_SimulationResult.SimulationParameters.AltitudeAssesmentMode);
						discretePoints[i++] = new PointF(Convert.ToSingle(d), t);
                    }
					// The last point uses the TDZ distance and the reference point's own altitude.
					discretePoints[i] = new PointF(Convert.ToSingle(tdz.Distance), 
						referencePoint.Altitude);

                    m_IntSerie.PointData.CopyDataIn(discretePoints);

					// Nastavit popisky
					m_LabelPollutionSource.Visible=true;
					m_LabelReferencePoint.Visible=true;
                    // The label moves to the last index so it always marks the reference endpoint,
                    // whatever the sample count.
                    m_LabelReferencePoint.AttachMethodData.PointIndex = discretePoints.Length - 1;
                }
                else
                {
                    m_LabelReferencePoint.Visible=false;
                    m_LabelPollutionSource.Visible=false;
                }

            }
        }

		#region Inicializace

		private void frmTDZView_Load(object sender, System.EventArgs e)
		{
			// The help file namespace is set on load, so the help keyword assigned in
			// InitializeComponent resolves against it.
			helpProvider1.HelpNamespace = GALMEZA.Library.MyAssembly.GetHelpNameSpace();
		}
		#endregion


	}
}
