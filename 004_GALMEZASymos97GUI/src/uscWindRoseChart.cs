/*
 * Draws a wind rose as a stacked, filled radar chart, with one series per stability class or per
 * wind speed depending on DrawMode. Each point's radius is the summed data for one direction.
 * Setting WindRose always redraws, while DrawMode and IsSpline redraw only when their value
 * actually changes. Every redraw clears all series and angle labels before adding new ones, so
 * repeated calls do not pile up series. ShowDataToChart adds one series and takes its fill colour
 * from a fixed palette by series count, and the remaining members expose the chart image, legend,
 * header and legend position to callers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
    /// <summary>
    /// Summary description for uscWindRoseChart.
    /// </summary>
    public class uscWindRoseChart : System.Windows.Forms.UserControl
    {
        #region Value types

        /// <summary>
        /// Selects which collection of the wind rose is split into series: its stability classes or
        /// its wind speeds.
        /// </summary>
        public enum DrawModeEnum
        {
            StabilityClass,
            WindSpeed
        }

        #endregion

        private WindRose m_WindRose = null;
        private DrawModeEnum m_DrawMode;
        private bool m_IsSpline;

        /// <summary>
        /// Palette of eight fill colours. Series take them in order and wrap around, so the ninth
        /// series reuses white.
        /// </summary>
        private Color[] m_Colors = new Color[] {Color.White, Color.Yellow, Color.Gold, Color.DarkGray, 
                                                Color.Olive, Color.Green, Color.DarkViolet, Color.SteelBlue};

        private C1.Win.C1Chart.C1Chart chaChart;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Sets the chart up once as a stacked, filled radar. With Stacked on, each series is drawn
        /// on top of the previous ones, so for each direction the outer edge of the rose shows the
        /// total over all classes or speeds.
        /// </summary>
        public uscWindRoseChart()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            chaChart.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.None;
            chaChart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Radar;
            chaChart.BackColor = Color.LightSkyBlue;

            chaChart.ChartGroups.Group0.Stacked = true;
            chaChart.ChartGroups.Group0.Radar.Filled = true;

            chaChart.ChartArea.PlotArea.BackColor = Color.White;

            chaChart.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DecimalPlaces0Percent;
            chaChart.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
            chaChart.ChartArea.AxisX.GridMajor.Visible = true;
            chaChart.ChartArea.AxisX.OnTop = true;
            chaChart.ChartArea.AxisX.Reversed = true;
            chaChart.ChartArea.AxisX.Thickness = 1;

            // The radius axis is pinned to start at zero, so direction values are measured from
            // the centre rather than from the smallest value present.
            chaChart.ChartArea.AxisY.AutoMin = false;
            chaChart.ChartArea.AxisY.Min = 0.0;
            chaChart.ChartArea.AxisY.GridMajor.Visible = true;
            chaChart.ChartArea.AxisY.GridMinor.Visible = true;

            chaChart.Header.Style.Font = new Font("Arial", 10F, FontStyle.Bold);

            chaChart.Legend.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Inset;
            chaChart.Legend.Style.Border.Rounding.All = 3;
            chaChart.Legend.Visible = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscWindRoseChart));
            this.chaChart = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chaChart)).BeginInit();
            this.SuspendLayout();
            // 
            // chaChart
            // 
            this.chaChart.DataSource = null;
            this.chaChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chaChart.Location = new System.Drawing.Point(0, 0);
            this.chaChart.Name = "chaChart";
            this.chaChart.PropBag = resources.GetString("chaChart.PropBag");
            this.chaChart.Size = new System.Drawing.Size(288, 280);
            this.chaChart.TabIndex = 0;
            // 
            // uscWindRoseChart
            // 
            this.Controls.Add(this.chaChart);
            this.Name = "uscWindRoseChart";
            this.Size = new System.Drawing.Size(288, 280);
            ((System.ComponentModel.ISupportInitialize)(this.chaChart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Assigning any value, even the same object, triggers a redraw. Null leaves no series and
        /// no angle labels, though the header keeps its previous text.
        /// </summary>
        public WindRose WindRose
        {
            set
            {
                m_WindRose = value;
                RefreshData();
            }
            get
            {
                return m_WindRose;
            }
        }

        public void RefreshData()
        {
            // Series and labels are cleared before the null check, which is what empties the chart
            // when no wind rose is set.
            chaChart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chaChart.ChartArea.AxisX.ValueLabels.Clear();

            if (m_WindRose != null)
            {
                chaChart.Header.Text = m_WindRose.Description;

                if (DrawMode == DrawModeEnum.StabilityClass)
                {
                    chaChart.Legend.Text = "Stabilitní růžice";

                    foreach (StabilityClass stabilityClass in m_WindRose.StabilityClassColl)
                    {
                        PointF[] showedData = new PointF[m_WindRose.DirectionCount];

                        // Direction i sits at angle i * 360 / DirectionCount; with 16 directions
                        // the points fall at 0, 22.5, 45 and so on up to 337.5 degrees. The radius
                        // is the sum returned for this stability class and direction.
                        for (int i = 0; i < m_WindRose.DirectionCount; i++)
                            showedData[i] = new PointF(i * (360F / (float)m_WindRose.DirectionCount), Convert.ToSingle(m_WindRose.WindRoseDataColl.GetFor(stabilityClass, i).Sum()));

                        ShowDataToChart(showedData, stabilityClass.Name);
                    }
                }
                else
                {
                    chaChart.Legend.Text = "Rychlostní růžice";
                  
                    // Same angle layout as the stability branch, but the radius sums the data for
                    // one wind speed and direction.
                    foreach (WindSpeed windSpeed in m_WindRose.WindSpeedColl)
                    {
                        PointF[] showedData = new PointF[m_WindRose.DirectionCount];

                        for (int i = 0; i < m_WindRose.DirectionCount; i++)
                        {
                            showedData[i] = new PointF(i * (360F / (float)m_WindRose.DirectionCount),
                                         Convert.ToSingle(m_WindRose.WindRoseDataColl.GetFor(windSpeed, i).Sum()));
                        }

                        // The speed is formatted with the invariant culture, so the decimal
                        // separator in the legend does not follow the user's regional settings.
                        ShowDataToChart(showedData, string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0} m/s", windSpeed.Speed));
                    }
                }

                // Label spacing: with up to 32 directions each direction gets its own label, so 8
                // directions give a label every 45 degrees. With more directions, labels fall back
                // to every 45 degrees and the major grid is hidden.
                double sekce_value;

                if (m_WindRose.DirectionCount <= 32)
                {
                    sekce_value = 360.0 / m_WindRose.DirectionCount;
                }
                else
                {
                    sekce_value = 45.0;
                    chaChart.ChartArea.AxisX.GridMajor.Visible = false;
                }

                // The loop stops below 360, so 0.00 is labelled but 360 is not; 12 directions give
                // 0.00, 30.00 and so on up to 330.00.
                for (double i = 0; i < 360; i += sekce_value)
                {
                    chaChart.ChartArea.AxisX.ValueLabels.Add(i, i.ToString("0.00", System.Globalization.NumberFormatInfo.InvariantInfo));
                }
            }
        }

        private void ShowDataToChart(PointF[] data, string label)
        {
            // The colour index comes from the number of series already present, before this one is
            // added. The first series gets m_Colors[0], and the ninth wraps back to it.
            int ia = chaChart.ChartGroups.Group0.ChartData.SeriesList.Count % m_Colors.Length;

            C1.Win.C1Chart.ChartDataSeries cdsData = chaChart.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();

            cdsData.Label = label;
            // IsSpline is read only here, so a change takes effect only through the redraw that
            // its setter performs.
            cdsData.FitType = m_IsSpline ? C1.Win.C1Chart.FitTypeEnum.Spline : C1.Win.C1Chart.FitTypeEnum.Line;

            cdsData.PointData.CopyDataIn(data);
            cdsData.FillStyle.Color1 = m_Colors[ia];
        }

        /// <summary>
        /// Redraws only when the mode actually changes, so assigning the current mode does no work.
        /// </summary>
        public DrawModeEnum DrawMode
        {
            set
            {
                if (m_DrawMode != value)
                {
                    m_DrawMode = value;
                    RefreshData();
                }
            }
            get
            {
                return m_DrawMode;
            }
        }

        public bool IsSpline
        {
            set
            {
                if (m_IsSpline != value)
                {
                    m_IsSpline = value;
                    RefreshData();
                }
            }
            get
            {
                return m_IsSpline;
            }
        }

        public void Copy()
        {
            this.chaChart.SaveImage(ImageFormat.Bmp);
        }

        /// <summary>
        /// Returns an EMF metafile of the requested size; being a vector format, it stays sharp
        /// when scaled inside another document.
        /// </summary>
        public Image GetImage(Size size)
        {
            return this.chaChart.GetImage(ImageFormat.Emf, size);
        }

        /// <summary>
        /// The getter reports only the legend's visibility, while the setter switches both legend
        /// and header. After IsHeader is set on its own, the two can disagree.
        /// </summary>
        public bool IsLegendAndTitle
        {
            get
            {
                return this.chaChart.Legend.Visible;
            }
            set
            {
                this.chaChart.Legend.Visible = value;
                this.chaChart.Header.Visible = value;
            }
        }

        /// <summary>
        /// Toggles only the header, independently of the legend.
        /// </summary>
        public bool IsHeader
        {
            get
            {
                return this.chaChart.Header.Visible;
            }
            set
            {
                this.chaChart.Header.Visible = value;
            }
        }

        /// <summary>
        /// Passes the legend position straight through to the chart without a redraw of the series.
        /// </summary>
        public C1.Win.C1Chart.CompassEnum LegendCompass
        {
            set
            {
                this.chaChart.Legend.Compass = value;
            }
            get
            {
                return this.chaChart.Legend.Compass;
            }
        }
    }
}
