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
  /// Bazovy formular pro zobrazeni a editaci vysledku vypoctu.
  /// </summary>
  public class frmResultView : System.Windows.Forms.Form
  {
    /// <summary>Projekt</summary>
    protected GALMEZA.Symos97.Base.Project m_Project;
    /// <summary>Pouzity zdroj</summary>
    protected GALMEZA.Symos97.Base.Result m_Result;
    /// <summary>Vysledek simulace pouzity pro tvorbu tohoto vysledku</summary>
    protected GALMEZA.Symos97.Base.SimulationResult m_SimulationResult;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Konstruktor pouzivany pri tvorbe formulare designerem
    /// </summary>
    public frmResultView()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      InitializeComponent();

      // Uzitecny name formulare v HW exceptions
      this.Text = this.GetType().ToString();
    }

    /// <summary>
    /// Celkovy konstruktor pouzivany programove.
    /// </summary>
    /// <param name="project">projekt, kvuli hledani intersections</param>
    /// <param name="result">reference na editovany objekt result</param>
    public frmResultView(GALMEZA.Symos97.Base.Project project, GALMEZA.Symos97.Base.SimulationResult simulationResult, GALMEZA.Symos97.Base.Result result): this()
    {
      // These are only stored here. The data is loaded when the form's Load event calls
      // RefreshData.
      m_Project = project;
      m_SimulationResult = simulationResult;
      m_Result  = result;
    }

    /// <summary>
    /// Replaces the displayed result and reloads at once, so an already open form can switch
    /// results.
    /// </summary>
    public void SetResult(GALMEZA.Symos97.Base.Result result)
    {
      m_Result = result;
      RefreshData(); // Nacti data
    }


    /// <summary>
    /// Derived forms override this to fill their controls and call the base version first. It is
    /// reached both from Load and from SetResult.
    /// </summary>
    public virtual void RefreshData()
    {
      ; // Neni zde, jinak by nesel spustit jiny.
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
      // 
      // frmResultView
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "frmResultView";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "frmResultView (base class)";
      this.Load += new System.EventHandler(this.frmResultView_Load);
    }
    #endregion
    
    /// <summary>
    /// The call dispatches virtually, so a derived form's override does the loading.
    /// </summary>
    private void frmResultView_Load(object sender, System.EventArgs e)
    {
      RefreshData();
    }
  }
}
