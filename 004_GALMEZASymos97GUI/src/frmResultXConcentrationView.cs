/*
 * Shows one calculation result in two docked user controls, one for the maximum concentration and
 * one for CM. The programmatic constructor builds the controls and fills the CM control's choices
 * from the simulation result's wind rose. Loading the form runs the base Load handler, which calls
 * the RefreshData override below, and also this form's own Load handler. That override passes the
 * same Result to both controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALMEZA.Forms;
using GALMEZA.Symos97;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Formular pro zobrazeni a editaci vysledku vypoctu.
	/// </summary>
	public class frmResultXConcentrationView : GALMEZA.Symos97.GUI.frmResultView
	{
    private GALMEZA.Forms.RealPosition realPosition1;
    private GALMEZA.Symos97.GUI.uscResultWithMaxConcentration uscResultWithMaxConcentration1;
    private GALMEZA.Symos97.GUI.uscResultWithCM uscResultWithCM1;
    private System.Windows.Forms.HelpProvider helpProvider1;
    private System.ComponentModel.IContainer components;

		/// <summary>
		/// Konstruktor pouzivany pri tvorbe formulare designerem
		/// </summary>
		public frmResultXConcentrationView()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

    /// <summary>
    /// Celkovy konstruktor pouzivany programove.
    /// </summary>
    /// <param name="project">projekt, kvuli hledani intersections</param>
    /// <param name="result">reference na editovany objekt result</param>
    public frmResultXConcentrationView(GALMEZA.Symos97.Base.Project project, GALMEZA.Symos97.Base.SimulationResult simulationResult, GALMEZA.Symos97.Base.Result result): base(project, simulationResult, result)
    {
      // The base constructor has already run the base form setup, so this adds the controls on top
      // of it before anything below uses them.
      InitializeComponent();

      // Fills the CM control's choices from the stability classes and wind speeds of the
      // simulation result's wind rose. This happens before Load, where RefreshData gives the same
      // control its Result.
      uscResultWithCM1.InitConcentrationWithCM(simulationResult.EmissionComponent.WindRose.StabilityClassColl, simulationResult.EmissionComponent.WindRose.WindSpeedColl);
    }

    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
      this.components = new System.ComponentModel.Container();
      this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
      this.uscResultWithMaxConcentration1 = new GALMEZA.Symos97.GUI.uscResultWithMaxConcentration();
      this.uscResultWithCM1 = new GALMEZA.Symos97.GUI.uscResultWithCM();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
      // 
      // uscResultWithMaxConcentration1
      // 
      this.uscResultWithMaxConcentration1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uscResultWithMaxConcentration1.Location = new System.Drawing.Point(0, 0);
      this.uscResultWithMaxConcentration1.Name = "uscResultWithMaxConcentration1";
      this.uscResultWithMaxConcentration1.Result = null;
      this.uscResultWithMaxConcentration1.Size = new System.Drawing.Size(312, 118);
      this.uscResultWithMaxConcentration1.TabIndex = 0;
      // 
      // uscResultWithCM1
      // 
      this.uscResultWithCM1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uscResultWithCM1.Location = new System.Drawing.Point(0, 0);
      this.uscResultWithCM1.Name = "uscResultWithCM1";
      this.uscResultWithCM1.Result = null;
      this.uscResultWithCM1.Size = new System.Drawing.Size(312, 118);
      this.uscResultWithCM1.TabIndex = 1;
      // 
      // frmResultXConcentrationView
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(312, 118);
      this.Controls.Add(this.uscResultWithCM1);
      this.Controls.Add(this.uscResultWithMaxConcentration1);
      this.helpProvider1.SetHelpKeyword(this, "detailnvsledky.htm");
      this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "frmResultXConcentrationView";
      this.realPosition1.SetRestoreLocation(this, true);
      this.helpProvider1.SetShowHelp(this, true);
      this.Text = "<Dynamicky podle třídy výsledku>";
      this.Load += new System.EventHandler(this.frmResultXConcentrationView_Load);
      this.ResumeLayout(false);

    }
		#endregion


    /// <summary>
    /// Called from the base Load handler and from SetResult. m_Result must be set first, because
    /// its Name becomes the window title. The wait cursor shows while both controls get the same
    /// result.
    /// </summary>
    public override void RefreshData()
    {
      this.Cursor = Cursors.WaitCursor;       
      base.RefreshData();

      this.Text = m_Result.Name;

      // Load maxConcentration page
      this.uscResultWithMaxConcentration1.Result = m_Result;

      // Load cm page
      this.uscResultWithCM1.Result = m_Result;

      this.Cursor = Cursors.Default;       
    }

    private void frmResultXConcentrationView_Load(object sender, System.EventArgs e)
    {
      // The help file location is found at load time; the help keyword and topic navigator were
      // attached in InitializeComponent.
      this.helpProvider1.HelpNamespace = GALMEZA.Library.MyAssembly.GetHelpNameSpace();
    }
  }
}
