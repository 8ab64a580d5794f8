/*
 * Displays a calculated concentration result in two parts: a read-only box with the annual
 * average, and a grid whose rows are stability classes and whose columns are wind speeds, with the
 * maximum cell drawn white on red. InitConcentrationWithCM builds the grid skeleton and tags each
 * row and column with its StabilityClass or WindSpeed in UserData. RefreshData runs whenever
 * Result is assigned and looks up each cell's value by those tags. The grid must therefore be
 * built before Result is set, otherwise there are no value cells to fill. A context menu on the
 * grid copies the selection or all data to the clipboard, or selects all rows.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;
using C2Extenders;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Zobrazení výsledků koncentrace a vypočtených koncentrací
	/// </summary>
	public class uscResultWithCM : System.Windows.Forms.UserControl
	{
        #region Members

        /// <summary>
        /// Row and column sources kept from the last InitConcentrationWithCM call; either may be
        /// null, which leaves the grid empty.
        /// </summary>
        private StabilityClassColl m_StabilityClassColl;
        private WindSpeedColl m_WindSpeedColl;
        /// <summary>
        /// Any Result may be assigned, but RefreshData only displays one that is a ResultWithCM.
        /// </summary>
        private Result m_Result;
        
        private System.Windows.Forms.TextBox texYearAverageConcentration;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1Command DataCopy;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1Command AllDataCopy;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private C1.Win.C1Command.C1Command SelectAllData;
        private C1.Win.C1FlexGrid.C1FlexGrid lisItemColl;
        private System.Windows.Forms.Label labItemColl;
        private System.Windows.Forms.Label labYearAverageConcentration;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors and destructors

        public uscResultWithCM()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Ukončím případnou editaci
            lisItemColl.Cols.Count = 0;
            // Starting from zero rows and columns discards the designer's column layout, so
            // InitConcentrationWithCM builds the grid from scratch.
            lisItemColl.Rows.Count = 0;
            
            // Inicializace gridu
            lisItemColl.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            lisItemColl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            lisItemColl.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            lisItemColl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            lisItemColl.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.WithFocus;
            lisItemColl.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            lisItemColl.ExtendLastCol = false;
            lisItemColl.AllowEditing =false;
            lisItemColl.Styles.Focus.Border.Width = 2;
            lisItemColl.Styles.Focus.Border.Color = Color.Red;
            lisItemColl.Styles.Focus.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
                        
            lisItemColl.Styles.Focus.BackColor = SystemColors.Highlight;
            lisItemColl.Styles.Focus.ForeColor = SystemColors.HighlightText;
            lisItemColl.Styles.EmptyArea.BackColor = SystemColors.Window;

            // Zvýraznění buňky s maximální hodnotou
            C1.Win.C1FlexGrid.CellStyle st =  lisItemColl.Styles.Add("MAXIMUM", lisItemColl.Styles.Normal);
            st.ForeColor = Color.White;
            // MAXIMUM derives from the Normal style and only changes the colours; RefreshData
            // applies it to the maximum cell.
            st.BackColor = Color.Red;

            // Styl pro hlavičku sloupce
            C1.Win.C1FlexGrid.CellStyle stSpeed =  lisItemColl.Styles.Add("SPEED",lisItemColl.Styles.Fixed);
            // SPEED derives from the Fixed header style and centres the wind-speed captions set in
            // InitConcentrationWithCM.
            stSpeed.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // Generování názvů s jednotkami
            this.labYearAverageConcentration.Text = String.Format(this.labYearAverageConcentration.Text, "μg∙mˉ\x00b3");
            // Both label texts carry a {0} placeholder from the designer, which receives the
            // concentration unit here.
            this.labItemColl.Text = String.Format(this.labItemColl.Text,"μg∙mˉ\x00b3");

			// Naplnění controlu daty
			InitConcentrationWithCM(null,null);            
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

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new ResourceManager(typeof(uscResultWithCM));
			this.texYearAverageConcentration = new System.Windows.Forms.TextBox();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
			this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
			this.DataCopy = new C1.Win.C1Command.C1Command();
			this.AllDataCopy = new C1.Win.C1Command.C1Command();
			this.SelectAllData = new C1.Win.C1Command.C1Command();
			this.lisItemColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.labItemColl = new System.Windows.Forms.Label();
			this.labYearAverageConcentration = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).BeginInit();
			this.SuspendLayout();
			// 
			// texYearAverageConcentration
			// 
			this.texYearAverageConcentration.Location = new System.Drawing.Point(8, 24);
			this.texYearAverageConcentration.Name = "texYearAverageConcentration";
			this.texYearAverageConcentration.ReadOnly = true;
			this.texYearAverageConcentration.Size = new System.Drawing.Size(120, 20);
			this.texYearAverageConcentration.TabIndex = 1;
			this.texYearAverageConcentration.Text = "";
			this.texYearAverageConcentration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Commands.Add(this.DataCopy);
			this.c1CommandHolder1.Commands.Add(this.AllDataCopy);
			this.c1CommandHolder1.Commands.Add(this.SelectAllData);
			this.c1CommandHolder1.Owner = this;
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
																							   this.c1CommandLink1,
																							   this.c1CommandLink2,
																							   this.c1CommandLink3});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Command = this.DataCopy;
			// 
			// c1CommandLink2
			// 
			this.c1CommandLink2.Command = this.AllDataCopy;
			this.c1CommandLink2.SortOrder = 1;
			// 
			// c1CommandLink3
			// 
			this.c1CommandLink3.Command = this.SelectAllData;
			this.c1CommandLink3.Delimiter = true;
			this.c1CommandLink3.SortOrder = 2;
			// 
			// DataCopy
			// 
			this.DataCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("DataCopy.Icon")));
			this.DataCopy.Name = "DataCopy";
			this.DataCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.DataCopy.Text = "&Kopírovat";
			this.DataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.DataCopy_Click);
			// 
			// AllDataCopy
			// 
			this.AllDataCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("AllDataCopy.Icon")));
			this.AllDataCopy.Name = "AllDataCopy";
			this.AllDataCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.AllDataCopy.Text = "Kopírovat &vše";
			this.AllDataCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.AllDataCopy_Click);
			// 
			// SelectAllData
			// 
			this.SelectAllData.Name = "SelectAllData";
			this.SelectAllData.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.SelectAllData.Text = "Vybr&at vše";
			this.SelectAllData.Click += new C1.Win.C1Command.ClickEventHandler(this.SelectAllData_Click);
			// 
			// lisItemColl
			// 
			this.lisItemColl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lisItemColl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.c1CommandHolder1.SetC1ContextMenu(this.lisItemColl, this.c1ContextMenu1);
			this.lisItemColl.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.lisItemColl.Location = new System.Drawing.Point(136, 24);
			this.lisItemColl.Name = "lisItemColl";
			this.lisItemColl.Rows.DefaultSize = 17;
			this.lisItemColl.Size = new System.Drawing.Size(184, 120);
			this.lisItemColl.TabIndex = 5;
			// 
			// labItemColl
			// 
			this.labItemColl.AutoSize = true;
			this.labItemColl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labItemColl.Location = new System.Drawing.Point(136, 8);
			this.labItemColl.Name = "labItemColl";
			this.labItemColl.Size = new System.Drawing.Size(176, 16);
			this.labItemColl.TabIndex = 4;
			this.labItemColl.Text = "Seznam maximálních hodnot [{0}]:";
			// 
			// labYearAverageConcentration
			// 
			this.labYearAverageConcentration.AutoSize = true;
			this.labYearAverageConcentration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labYearAverageConcentration.Location = new System.Drawing.Point(8, 8);
			this.labYearAverageConcentration.Name = "labYearAverageConcentration";
			this.labYearAverageConcentration.Size = new System.Drawing.Size(108, 16);
			this.labYearAverageConcentration.TabIndex = 0;
			this.labYearAverageConcentration.Text = "Průměrná roční [{0}]:";
			// 
			// uscResultWithCM
			// 
			this.Controls.Add(this.labItemColl);
			this.Controls.Add(this.lisItemColl);
			this.Controls.Add(this.labYearAverageConcentration);
			this.Controls.Add(this.texYearAverageConcentration);
			this.Name = "uscResultWithCM";
			this.Size = new System.Drawing.Size(328, 152);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lisItemColl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region Methods

        /// <summary>
        /// Copies the grid's current selection to the clipboard and is bound to Ctrl+C. Like the
        /// two handlers below, it shows a wait cursor, reports any exception in a stop message box
        /// captioned with the control's Text, and restores the default cursor in both cases.
        /// </summary>
        private void DataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Windows.Forms.Clipboard.SetDataObject(C1FlxGridExtender.CopyDataDisplay(lisItemColl));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            this.Cursor = Cursors.Default;
        }

        private void AllDataCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Bound to Ctrl+Z in the designer; copies all displayed grid data instead of just
                // the selection.
                System.Windows.Forms.Clipboard.SetDataObject(C1FlxGridExtender.CopyAllDataDisplay(lisItemColl, true));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Bound to Ctrl+A; marks every row of the grid as selected through the extender helper.
        /// </summary>
        private void SelectAllData_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                C1FlxGridExtender.SelectAllRows(lisItemColl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            this.Cursor = Cursors.Default;
        }
        

        #endregion

        #region Properties

        public Result Result
        {
            get
            {
                return m_Result;
            }
            set
            {
                m_Result = value;
                // Each assignment, including null, refreshes the display at once; a null or
                // non-ResultWithCM value hides the control at run time.
                RefreshData();
            }
        }

        #endregion

        #region Public methods

        public void RefreshData()
        {
            ResultWithCM src = (m_Result as ResultWithCM);

            if (src == null)
            {
                // Without a displayable result the control is hidden at run time but stays visible
                // in the designer, where DesignMode is true.
                this.Visible = this.DesignMode; // je to kvůli designeru, aby se ukazoval prázdný control
            }
            else
            {
                // Pokud se výpočet provede pouze pro středované vzorce emisí,
                // měla by se dopočítat maximální hodnota koncetrace složky
                if (src != null)
                {
                    // The returned maximum is not kept here; the loop below asks for it again for
                    // each row to compare cells against.
                    src.ConcentrationWithCMColl.GetMaximumConcentration();
                }

                this.Visible = true; // control bude viditelný

                // Daily results show a placeholder text instead of an annual average; Select(0, 0)
                // clears any text selection in the box.
                if (src is DailyConcentration)
                {
                    // Pokud se jedná denní koncentrace, nezobrazuji, proč by se to mělo počítat
                    texYearAverageConcentration.Text = "<nepočítá se>";
                    texYearAverageConcentration.TextAlign = HorizontalAlignment.Center;
                    texYearAverageConcentration.Select(0, 0);
                }
                else
                {
                    // Zobrazení hodnoty průměrné ročí koncentrace                
                    texYearAverageConcentration.Text = src.AverageConcentration.ToString("0.#######0");
                }
                // Projdu celou tabulku a nastavím hodnoty
                foreach (C1.Win.C1FlexGrid.Row row in this.lisItemColl.Rows)
                {
                    // The header row has no UserData and is skipped; only rows added for stability
                    // classes are filled.
                    StabilityClass stabilityClass = row.UserData as StabilityClass;
                    ConcentrationWithCM concentrationMax = src.ConcentrationWithCMColl.GetMaximumConcentration();

                    // Projdu celý slopec
                    if (stabilityClass != null)
                    {
                        foreach (C1.Win.C1FlexGrid.Column col in this.lisItemColl.Cols)
                        {
                            // The label column has no WindSpeed tag and is skipped in the same
                            // way.
                            WindSpeed windSpeed = col.UserData as WindSpeed;

                            if (windSpeed != null)
                            {
                                ConcentrationWithCM concentration;
                                concentration = src.ConcentrationWithCMColl[stabilityClass, windSpeed];

                                // When the collection has no entry for this class and speed, the
                                // cell is cleared, so a value from an earlier Result does not
                                // remain.
                                if (concentration == null)
                                {
                                    this.lisItemColl[row.Index, col.Index] = null;
                                }
                                else
                                {
                                    // The pattern 0.#######0 always prints nine decimals because
                                    // the rightmost 0 fixes the digit count, so 0.5 becomes
                                    // 0.500000000 (separator per current culture). The annual
                                    // average uses the same pattern.
                                    this.lisItemColl[row.Index, col.Index] = String.Format("{0:0.#######0}", concentration.Concentration);
                                    // Pokud je to maximální hodnota zvýrazním
                                    if (concentration == concentrationMax)
                                    {
                                        // Matched with ==, so the cell is highlighted when the
                                        // lookup yields the entry that GetMaximumConcentration
                                        // returned.
                                        this.lisItemColl.SetCellStyle(row.Index, col.Index, "MAXIMUM");
                                    }
                                    else
                                    {
                                        // Resetting to Normal removes a MAXIMUM highlight left by
                                        // an earlier Result whose maximum was in another cell.
                                        this.lisItemColl.SetCellStyle(row.Index, col.Index, this.lisItemColl.Styles.Normal);
                                    }
                                }
                            }
                        }
                    }
                }
            } // else
        }


        /// <summary>
        /// Builds only the grid's headers and row labels and stores both collections; it fills no
        /// values, so RefreshData or a new Result assignment is needed afterwards. Passing null for
        /// either collection empties the grid.
        /// </summary>
        public void InitConcentrationWithCM(StabilityClassColl stabilityClassColl, WindSpeedColl windSpeedColl)
        {
            m_StabilityClassColl = stabilityClassColl;
            m_WindSpeedColl = windSpeedColl;
            if (stabilityClassColl == null  || windSpeedColl == null)
            {
                this.lisItemColl.Rows.Count = 0;
                this.lisItemColl.Cols.Count = 0;
            }
            else
            {
                // Nastvení hlavičky a sloupců
                this.lisItemColl.Rows.Count = 1;
                // Row 0 becomes the fixed header row holding wind-speed captions, and column 0 the
                // fixed column holding stability class names.
                this.lisItemColl.Rows.Fixed = 1;
                this.lisItemColl.Cols.Count = 1;
                this.lisItemColl.Cols.Fixed = 1;

                // První sloupec je pro rychlosti větru
                foreach (WindSpeed windSpeed in m_WindSpeedColl)
                {
                    C1.Win.C1FlexGrid.Column col = this.lisItemColl.Cols.Add();
                    col.Name = windSpeed.Id;
                    // Format 0.#0 always gives two decimals, so a speed of 1.5 is captioned 1.50
                    // followed by the unit.
                    col.Caption = String.Format("{0:0.#0} {1}", windSpeed.Speed, "m∙sˉ\x00b9");
                    // RefreshData uses this UserData tag to find the column's values.
                    col.UserData = windSpeed;
                    this.lisItemColl.SetCellStyle(0, col.Index, "SPEED");
                }

                // A jednotlivé řádky se dohánějí stability třídami
                foreach (StabilityClass stabilityClass in m_StabilityClassColl)
                {
                    // AddItem puts the class name in the first cell of the new row; the tag on the
                    // next line lets RefreshData match the row.
                    C1.Win.C1FlexGrid.Row row = this.lisItemColl.AddItem(stabilityClass.Name);
                    row.UserData = stabilityClass;
                }


                // Poslední tr chci autosize;
                this.lisItemColl.AutoSizeCol(0);
            }
        }
		#endregion
	}
}
