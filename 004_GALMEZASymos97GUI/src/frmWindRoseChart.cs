/*
 * A dialog that shows a wind rose in an embedded chart control. It lets the user switch between
 * stability-class and wind-speed drawing, toggle spline and legend from a context menu, copy the
 * chart, and close with Escape. The WindRose given to the constructor or property is held in
 * m_WindRose and passed to the chart at Load, after the draw mode is set to stability class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace GALMEZA.Symos97.GUI
{
	public class frmWindRoseChart : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the wind rose until Load hands it to the chart; the property setter keeps it in
		/// step.
		/// </summary>
		private GALMEZA.Symos97.Base.WindRose m_WindRose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radStabilityClass;
		private System.Windows.Forms.RadioButton radWindSpeed;
		private GALMEZA.Forms.RealPosition realPosition1;
		private GALMEZA.Symos97.GUI.uscWindRoseChart uscWindRoseChart1;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenu1;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1CommandLink c1CommandLink1;
		private C1.Win.C1Command.C1Command ChartCopy;
		private C1.Win.C1Command.C1CommandLink c1CommandLink2;
		private C1.Win.C1Command.C1Command IsSpline;
		private C1.Win.C1Command.C1CommandLink c1CommandLink3;
		private C1.Win.C1Command.C1Command IsLegend;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;

		public frmWindRoseChart()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist first; the chart only
		/// receives the value at Load.
		/// </summary>
		public frmWindRoseChart(GALMEZA.Symos97.Base.WindRose windRose) : this()
		{
			m_WindRose = windRose;
		}

		/// <summary>
		/// Disposing the container also releases the components that were created with it, such as
		/// realPosition1.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWindRoseChart));
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.radWindSpeed = new System.Windows.Forms.RadioButton();
			this.radStabilityClass = new System.Windows.Forms.RadioButton();
			this.c1ContextMenu1 = new C1.Win.C1Command.C1ContextMenu();
			this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
			this.IsLegend = new C1.Win.C1Command.C1Command();
			this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
			this.IsSpline = new C1.Win.C1Command.C1Command();
			this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
			this.ChartCopy = new C1.Win.C1Command.C1Command();
			this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
			this.uscWindRoseChart1 = new GALMEZA.Symos97.GUI.uscWindRoseChart();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radWindSpeed);
			this.panel1.Controls.Add(this.radStabilityClass);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 152);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(336, 30);
			this.panel1.TabIndex = 1;
			// 
			// radWindSpeed
			// 
			this.radWindSpeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radWindSpeed.Location = new System.Drawing.Point(80, 8);
			this.radWindSpeed.Name = "radWindSpeed";
			this.radWindSpeed.Size = new System.Drawing.Size(72, 16);
			this.radWindSpeed.TabIndex = 1;
			this.radWindSpeed.Text = "&Rychlostní";
			this.radWindSpeed.CheckedChanged += new System.EventHandler(this.radWindSpeed_CheckedChanged);
			// 
			// radStabilityClass
			// 
			this.radStabilityClass.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radStabilityClass.Location = new System.Drawing.Point(8, 8);
			this.radStabilityClass.Name = "radStabilityClass";
			this.radStabilityClass.Size = new System.Drawing.Size(64, 16);
			this.radStabilityClass.TabIndex = 0;
			this.radStabilityClass.Text = "&Stabilitní";
			this.radStabilityClass.CheckedChanged += new System.EventHandler(this.radStabilityClass_CheckedChanged);
			// 
			// c1ContextMenu1
			// 
			this.c1ContextMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
																							   this.c1CommandLink3,
																							   this.c1CommandLink2,
																							   this.c1CommandLink1});
			this.c1ContextMenu1.Name = "c1ContextMenu1";
			// 
			// c1CommandLink3
			// 
			this.c1CommandLink3.Command = this.IsLegend;
			// 
			// IsLegend
			// 
			this.IsLegend.CheckAutoToggle = true;
			this.IsLegend.Checked = true;
			this.IsLegend.Name = "IsLegend";
			this.IsLegend.Text = "&Legenda";
			this.IsLegend.CheckedChanged += new C1.Win.C1Command.CheckedChangedEventHandler(this.IsLegend_CheckedChanged);
			// 
			// c1CommandLink2
			// 
			this.c1CommandLink2.Command = this.IsSpline;
			this.c1CommandLink2.SortOrder = 1;
			// 
			// IsSpline
			// 
			this.IsSpline.CheckAutoToggle = true;
			this.IsSpline.Name = "IsSpline";
			this.IsSpline.Text = "S&pline";
			this.IsSpline.CheckedChanged += new C1.Win.C1Command.CheckedChangedEventHandler(this.IsSpline_CheckedChanged);
			// 
			// c1CommandLink1
			// 
			this.c1CommandLink1.Command = this.ChartCopy;
			this.c1CommandLink1.Delimiter = true;
			this.c1CommandLink1.SortOrder = 2;
			// 
			// ChartCopy
			// 
			this.ChartCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("ChartCopy.Icon")));
			this.ChartCopy.Name = "ChartCopy";
			this.ChartCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.ChartCopy.Text = "&Kopírovat";
			this.ChartCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.ChartCopy_Click);
			// 
			// c1CommandHolder1
			// 
			this.c1CommandHolder1.Commands.Add(this.c1ContextMenu1);
			this.c1CommandHolder1.Commands.Add(this.ChartCopy);
			this.c1CommandHolder1.Commands.Add(this.IsSpline);
			this.c1CommandHolder1.Commands.Add(this.IsLegend);
			this.c1CommandHolder1.Owner = this;
			this.c1CommandHolder1.SetC1ContextMenu(this.uscWindRoseChart1, this.c1ContextMenu1);
			// 
			// uscWindRoseChart1
			// 
			this.uscWindRoseChart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uscWindRoseChart1.DrawMode = GALMEZA.Symos97.GUI.uscWindRoseChart.DrawModeEnum.StabilityClass;
			this.uscWindRoseChart1.IsHeader = true;
			this.uscWindRoseChart1.IsLegendAndTitle = true;
			this.uscWindRoseChart1.IsSpline = false;
			this.uscWindRoseChart1.LegendCompass = C1.Win.C1Chart.CompassEnum.East;
			this.uscWindRoseChart1.Location = new System.Drawing.Point(0, 0);
			this.uscWindRoseChart1.Name = "uscWindRoseChart1";
			this.uscWindRoseChart1.Size = new System.Drawing.Size(336, 152);
			this.uscWindRoseChart1.TabIndex = 0;
			this.uscWindRoseChart1.WindRose = null;
			// 
			// frmWindRoseChart
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 182);
			this.Controls.Add(this.uscWindRoseChart1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.helpProvider1.SetHelpKeyword(this, "vtrnrice.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "frmWindRoseChart";
			this.realPosition1.SetRestoreLocation(this, true);
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Větrná růžice";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWindRoseChart_KeyDown);
			this.Load += new System.EventHandler(this.frmWindRoseChart_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Reads the chart control directly; writing also updates the value applied at Load.
		/// </summary>
		public GALMEZA.Symos97.Base.WindRose WindRose
		{
			get
			{
				return uscWindRoseChart1.WindRose;
			}
			set
			{
				// Writing both shows the value at once and stops a later Load from replacing it
				// with an older one.
				m_WindRose = value;
				uscWindRoseChart1.WindRose = value;
			}
		}

		public void RefreshData()
		{
			uscWindRoseChart1.RefreshData();
		}

		private void frmWindRoseChart_Load(object sender, System.EventArgs e)
		{
			// Setting the cursor, initialize HelpProvider and populate initial controls     
			this.Cursor = Cursors.WaitCursor;
			helpProvider1.HelpNamespace = GALMEZA.Library.MyAssembly.GetHelpNameSpace();
			// Painting now lets the wait cursor show before the chart work that follows.
			this.Refresh();

			// ...controls on the form
			radStabilityClass.CheckedChanged -= new System.EventHandler(radStabilityClass_CheckedChanged);
			radStabilityClass.Checked = true;
			radStabilityClass.CheckedChanged += new System.EventHandler(radStabilityClass_CheckedChanged);
            
			uscWindRoseChart1.DrawMode = GALMEZA.Symos97.GUI.uscWindRoseChart.DrawModeEnum.StabilityClass;
			// This applies the WindRose from the constructor or the last property assignment.
			// With the parameterless constructor and no assignment the value is null.
			uscWindRoseChart1.WindRose = m_WindRose;

			this.Cursor = Cursors.Default;
		}

		private void radStabilityClass_CheckedChanged(object sender, System.EventArgs e)
		{        
			this.Cursor = Cursors.WaitCursor;
			uscWindRoseChart1.DrawMode = uscWindRoseChart.DrawModeEnum.StabilityClass;
			this.Cursor = Cursors.Default;
		}

		private void radWindSpeed_CheckedChanged(object sender, System.EventArgs e)
		{    
			this.Cursor = Cursors.WaitCursor;
			uscWindRoseChart1.DrawMode = uscWindRoseChart.DrawModeEnum.WindSpeed;
			this.Cursor = Cursors.Default;
		}

		private void IsSpline_CheckedChanged(object sender, C1.Win.C1Command.CheckedChangedEventArgs e)
		{    
			this.Cursor = Cursors.WaitCursor;
			// With CheckAutoToggle on, NewValue is the state after the toggle, so the chart
			// follows the menu check mark.
			uscWindRoseChart1.IsSpline = e.NewValue;
			this.Cursor = Cursors.Default;
		}

		private void IsLegend_CheckedChanged(object sender, C1.Win.C1Command.CheckedChangedEventArgs e)
		{    
			this.Cursor = Cursors.WaitCursor;
			// The menu item starts checked, which matches IsLegendAndTitle = true in the designer
			// setup.
			uscWindRoseChart1.IsLegendAndTitle = e.NewValue;
			this.Cursor = Cursors.Default;
		}

		private void ChartCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The Ctrl+C shortcut on ChartCopy also runs this handler.
			uscWindRoseChart1.Copy();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Only Escape is handled; other keys reach the form's controls unchanged.
		/// </summary>
		private void frmWindRoseChart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Esc to close window
			if( e.KeyCode == Keys.Escape )          this.Close();
		}
        
	}
}
