using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace prachové veličiny: společné údaje veličiny a volba výpočtu spadu (jako PM10).
	/// Veličina se mění jen při OK.
	/// </summary>
	public class frmEmissionComponentDustEdit : frmEmissionComponentEffluvialEdit
	{
		#region Attributes

		private EmissionComponentDust m_EmissionComponentDust;

		private System.Windows.Forms.GroupBox groSpecial;
		private System.Windows.Forms.CheckBox cheIsPM10Fallout;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor pro editaci prachové veličiny.
		/// </summary>
		/// <param name="emissionComponent">editovaná veličina</param>
		/// <param name="windRoseColl">větrné růžice projektu, z nichž se vybírá</param>
		public frmEmissionComponentDustEdit(EmissionComponentDust emissionComponent, WindRoseColl windRoseColl)
			: base(emissionComponent, windRoseColl)
		{
			InitializeComponent();

			m_EmissionComponentDust = emissionComponent;
			cheIsPM10Fallout.Checked = emissionComponent.IsPM10Fallout;
		}

		#endregion

		#region Methods

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groSpecial = new System.Windows.Forms.GroupBox();
			this.cheIsPM10Fallout = new System.Windows.Forms.CheckBox();
			this.groSpecial.SuspendLayout();
			this.SuspendLayout();
			// 
			// groSpecial
			// 
			this.groSpecial.Controls.Add(this.cheIsPM10Fallout);
			this.groSpecial.Location = new System.Drawing.Point(8, 224);
			this.groSpecial.Name = "groSpecial";
			this.groSpecial.Size = new System.Drawing.Size(376, 56);
			this.groSpecial.TabIndex = 3;
			this.groSpecial.TabStop = false;
			this.groSpecial.Text = "Speciální vlastnosti";
			// 
			// cheIsPM10Fallout
			// 
			this.cheIsPM10Fallout.Location = new System.Drawing.Point(16, 26);
			this.cheIsPM10Fallout.Name = "cheIsPM10Fallout";
			this.cheIsPM10Fallout.Size = new System.Drawing.Size(344, 18);
			this.cheIsPM10Fallout.TabIndex = 0;
			this.cheIsPM10Fallout.Text = "&Počítat spad jako PM10";
			// 
			// frmEmissionComponentDustEdit
			// 
			this.ClientSize = new System.Drawing.Size(392, 320);
			this.Controls.Add(this.groSpecial);
			this.Name = "frmEmissionComponentDustEdit";
			this.groSpecial.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zapíše společné údaje (základ je i zkontroluje) a pak vlastnost prachové veličiny.
		/// </summary>
		protected override void Confirm()
		{
			base.Confirm();
			m_EmissionComponentDust.IsPM10Fallout = cheIsPM10Fallout.Checked;
		}

		#endregion
	}
}
