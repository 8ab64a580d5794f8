using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace plynné veličiny: společné údaje veličiny a doba setrvání v atmosféře, výpočet
	/// denních koncentrací SO2 jako PM10 a 8hodinových koncentrací. Veličina se mění jen při OK.
	/// </summary>
	public class frmEmissionComponentGasEdit : frmEmissionComponentEffluvialEdit
	{
		#region Attributes

		private EmissionComponentGas m_EmissionComponentGas;

		private System.Windows.Forms.GroupBox groSpecial;
		private System.Windows.Forms.Label labGasClass;
		private System.Windows.Forms.ComboBox cboGasClass;
		private System.Windows.Forms.CheckBox cheIsSO2asPM10;
		private System.Windows.Forms.CheckBox cheIs8HourConcentration;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor pro editaci plynné veličiny.
		/// </summary>
		/// <param name="emissionComponent">editovaná veličina</param>
		/// <param name="windRoseColl">větrné růžice projektu, z nichž se vybírá</param>
		public frmEmissionComponentGasEdit(EmissionComponentGas emissionComponent, WindRoseColl windRoseColl)
			: base(emissionComponent, windRoseColl)
		{
			InitializeComponent();

			m_EmissionComponentGas = emissionComponent;
			// Pořadí položek odpovídá hodnotám GasClassEnum.
			cboGasClass.SelectedIndex = (int)emissionComponent.GasClass;
			cheIsSO2asPM10.Checked = emissionComponent.IsSO2asPM10;
			cheIs8HourConcentration.Checked = emissionComponent.Is8HourConcentration;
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
			this.labGasClass = new System.Windows.Forms.Label();
			this.cboGasClass = new System.Windows.Forms.ComboBox();
			this.cheIsSO2asPM10 = new System.Windows.Forms.CheckBox();
			this.cheIs8HourConcentration = new System.Windows.Forms.CheckBox();
			this.groSpecial.SuspendLayout();
			this.SuspendLayout();
			// 
			// groSpecial
			// 
			this.groSpecial.Controls.Add(this.labGasClass);
			this.groSpecial.Controls.Add(this.cboGasClass);
			this.groSpecial.Controls.Add(this.cheIsSO2asPM10);
			this.groSpecial.Controls.Add(this.cheIs8HourConcentration);
			this.groSpecial.Location = new System.Drawing.Point(8, 224);
			this.groSpecial.Name = "groSpecial";
			this.groSpecial.Size = new System.Drawing.Size(376, 104);
			this.groSpecial.TabIndex = 3;
			this.groSpecial.TabStop = false;
			this.groSpecial.Text = "Speciální vlastnosti";
			// 
			// labGasClass
			// 
			this.labGasClass.AutoSize = true;
			this.labGasClass.Location = new System.Drawing.Point(16, 28);
			this.labGasClass.Name = "labGasClass";
			this.labGasClass.TabIndex = 0;
			this.labGasClass.Text = "Doba &setrvání v atmosféře:";
			// 
			// cboGasClass
			// 
			this.cboGasClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGasClass.Items.AddRange(new object[] {
				"20 hodin (2H)",
				"6 dní (6D)",
				"2 roky (2R)"});
			this.cboGasClass.Location = new System.Drawing.Point(184, 24);
			this.cboGasClass.Name = "cboGasClass";
			this.cboGasClass.Size = new System.Drawing.Size(176, 21);
			this.cboGasClass.TabIndex = 1;
			// 
			// cheIsSO2asPM10
			// 
			this.cheIsSO2asPM10.Location = new System.Drawing.Point(16, 52);
			this.cheIsSO2asPM10.Name = "cheIsSO2asPM10";
			this.cheIsSO2asPM10.Size = new System.Drawing.Size(344, 18);
			this.cheIsSO2asPM10.TabIndex = 2;
			this.cheIsSO2asPM10.Text = "&Počítat denní koncentrace SO2 jako PM10";
			// 
			// cheIs8HourConcentration
			// 
			this.cheIs8HourConcentration.Location = new System.Drawing.Point(16, 76);
			this.cheIs8HourConcentration.Name = "cheIs8HourConcentration";
			this.cheIs8HourConcentration.Size = new System.Drawing.Size(344, 18);
			this.cheIs8HourConcentration.TabIndex = 3;
			this.cheIs8HourConcentration.Text = "Počítat &8hodinové koncentrace";
			// 
			// frmEmissionComponentGasEdit
			// 
			this.ClientSize = new System.Drawing.Size(392, 368);
			this.Controls.Add(this.groSpecial);
			this.Name = "frmEmissionComponentGasEdit";
			this.groSpecial.ResumeLayout(false);
			this.groSpecial.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zapíše společné údaje (základ je i zkontroluje) a pak vlastnosti plynné veličiny.
		/// </summary>
		protected override void Confirm()
		{
			base.Confirm();
			m_EmissionComponentGas.GasClass = (EmissionComponentGas.GasClassEnum)cboGasClass.SelectedIndex;
			m_EmissionComponentGas.IsSO2asPM10 = cheIsSO2asPM10.Checked;
			m_EmissionComponentGas.Is8HourConcentration = cheIs8HourConcentration.Checked;
		}

		#endregion
	}
}
