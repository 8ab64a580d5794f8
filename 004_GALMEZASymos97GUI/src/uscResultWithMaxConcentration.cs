/*
 * Shows one calculation result as read-only text fields: maximum concentration, wind direction,
 * wind speed, stability class and yearly average concentration. Assigning Result stores it and
 * immediately calls RefreshData. RefreshData hides the control unless the result is a
 * ResultWithMaxConcentration, and blanks the fields when it is not.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace GALMEZA.Symos97.GUI
{
	public class uscResultWithMaxConcentration : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Last result assigned through Result. It may be any Result, but only a
		/// ResultWithMaxConcentration is displayed.
		/// </summary>
		private GALMEZA.Symos97.Base.Result m_Result;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox texMaxConcentration;
		private System.Windows.Forms.TextBox texWindDirect;
		private System.Windows.Forms.TextBox texWindVelocity;
		private System.Windows.Forms.TextBox texStabilityClass;
		private System.Windows.Forms.Label labMaxConcentrationUnit;
		private System.Windows.Forms.Label labWindDirectUnit;
		private System.Windows.Forms.Label labWindVelocityUnit;
		private System.Windows.Forms.Label labYearAverageConcentrationUnit;
		private System.Windows.Forms.Label labYearAverageConcentration;
		private System.Windows.Forms.TextBox texYearAverageConcentration;	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public uscResultWithMaxConcentration()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Replaces the designer's plain ASCII unit captions with proper symbols for micrograms
			// per cubic metre, degrees and metres per second.
			this.labMaxConcentrationUnit.Text         = "μg∙mˉ³";
			this.labWindDirectUnit.Text               = "°";
			this.labWindVelocityUnit.Text             = "m∙sˉ¹";
			this.labYearAverageConcentrationUnit.Text = "μg∙mˉ³";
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.texMaxConcentration = new System.Windows.Forms.TextBox();
            this.texWindDirect = new System.Windows.Forms.TextBox();
            this.texWindVelocity = new System.Windows.Forms.TextBox();
            this.texStabilityClass = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labMaxConcentrationUnit = new System.Windows.Forms.Label();
            this.labWindDirectUnit = new System.Windows.Forms.Label();
            this.labWindVelocityUnit = new System.Windows.Forms.Label();
            this.labYearAverageConcentrationUnit = new System.Windows.Forms.Label();
            this.labYearAverageConcentration = new System.Windows.Forms.Label();
            this.texYearAverageConcentration = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // texMaxConcentration
            // 
            this.texMaxConcentration.Location = new System.Drawing.Point(136, 8);
            this.texMaxConcentration.Name = "texMaxConcentration";
            this.texMaxConcentration.ReadOnly = true;
            this.texMaxConcentration.Size = new System.Drawing.Size(120, 20);
            this.texMaxConcentration.TabIndex = 1;
            this.texMaxConcentration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // texWindDirect
            // 
            this.texWindDirect.Location = new System.Drawing.Point(136, 32);
            this.texWindDirect.Name = "texWindDirect";
            this.texWindDirect.ReadOnly = true;
            this.texWindDirect.Size = new System.Drawing.Size(120, 20);
            this.texWindDirect.TabIndex = 4;
            this.texWindDirect.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // texWindVelocity
            // 
            this.texWindVelocity.Location = new System.Drawing.Point(136, 56);
            this.texWindVelocity.Name = "texWindVelocity";
            this.texWindVelocity.ReadOnly = true;
            this.texWindVelocity.Size = new System.Drawing.Size(120, 20);
            this.texWindVelocity.TabIndex = 7;
            this.texWindVelocity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // texStabilityClass
            // 
            this.texStabilityClass.Location = new System.Drawing.Point(136, 80);
            this.texStabilityClass.Name = "texStabilityClass";
            this.texStabilityClass.ReadOnly = true;
            this.texStabilityClass.Size = new System.Drawing.Size(160, 20);
            this.texStabilityClass.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(8, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Maximální koncentrace:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(8, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Směr větru:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(8, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Rychlost větru:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(8, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Třída stability:";
            // 
            // labMaxConcentrationUnit
            // 
            this.labMaxConcentrationUnit.AutoSize = true;
            this.labMaxConcentrationUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labMaxConcentrationUnit.Location = new System.Drawing.Point(264, 13);
            this.labMaxConcentrationUnit.Name = "labMaxConcentrationUnit";
            this.labMaxConcentrationUnit.Size = new System.Drawing.Size(38, 13);
            this.labMaxConcentrationUnit.TabIndex = 2;
            this.labMaxConcentrationUnit.Text = "ug/m3";
            // 
            // labWindDirectUnit
            // 
            this.labWindDirectUnit.AutoSize = true;
            this.labWindDirectUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labWindDirectUnit.Location = new System.Drawing.Point(264, 37);
            this.labWindDirectUnit.Name = "labWindDirectUnit";
            this.labWindDirectUnit.Size = new System.Drawing.Size(25, 13);
            this.labWindDirectUnit.TabIndex = 5;
            this.labWindDirectUnit.Text = "deg";
            // 
            // labWindVelocityUnit
            // 
            this.labWindVelocityUnit.AutoSize = true;
            this.labWindVelocityUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labWindVelocityUnit.Location = new System.Drawing.Point(264, 61);
            this.labWindVelocityUnit.Name = "labWindVelocityUnit";
            this.labWindVelocityUnit.Size = new System.Drawing.Size(25, 13);
            this.labWindVelocityUnit.TabIndex = 8;
            this.labWindVelocityUnit.Text = "m/s";
            // 
            // labYearAverageConcentrationUnit
            // 
            this.labYearAverageConcentrationUnit.AutoSize = true;
            this.labYearAverageConcentrationUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labYearAverageConcentrationUnit.Location = new System.Drawing.Point(264, 116);
            this.labYearAverageConcentrationUnit.Name = "labYearAverageConcentrationUnit";
            this.labYearAverageConcentrationUnit.Size = new System.Drawing.Size(38, 13);
            this.labYearAverageConcentrationUnit.TabIndex = 13;
            this.labYearAverageConcentrationUnit.Text = "ug/m3";
            // 
            // labYearAverageConcentration
            // 
            this.labYearAverageConcentration.AutoSize = true;
            this.labYearAverageConcentration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labYearAverageConcentration.Location = new System.Drawing.Point(8, 116);
            this.labYearAverageConcentration.Name = "labYearAverageConcentration";
            this.labYearAverageConcentration.Size = new System.Drawing.Size(128, 13);
            this.labYearAverageConcentration.TabIndex = 11;
            this.labYearAverageConcentration.Text = "Prům. roční koncentrace:";
            // 
            // texYearAverageConcentration
            // 
            this.texYearAverageConcentration.Location = new System.Drawing.Point(136, 111);
            this.texYearAverageConcentration.Name = "texYearAverageConcentration";
            this.texYearAverageConcentration.ReadOnly = true;
            this.texYearAverageConcentration.Size = new System.Drawing.Size(120, 20);
            this.texYearAverageConcentration.TabIndex = 12;
            this.texYearAverageConcentration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // uscResultWithMaxConcentration
            // 
            this.Controls.Add(this.labYearAverageConcentrationUnit);
            this.Controls.Add(this.labYearAverageConcentration);
            this.Controls.Add(this.texYearAverageConcentration);
            this.Controls.Add(this.labWindVelocityUnit);
            this.Controls.Add(this.labWindDirectUnit);
            this.Controls.Add(this.labMaxConcentrationUnit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.texStabilityClass);
            this.Controls.Add(this.texWindVelocity);
            this.Controls.Add(this.texWindDirect);
            this.Controls.Add(this.texMaxConcentration);
            this.Name = "uscResultWithMaxConcentration";
            this.Size = new System.Drawing.Size(304, 139);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public GALMEZA.Symos97.Base.Result Result
		{
            get {
                 return m_Result;
            }
            // Setting the result redraws the fields at once, so callers need no separate
            // RefreshData call.
            set {
                    m_Result = value;
                    RefreshData();
            }
		}

		public void RefreshData()
		{
			GALMEZA.Symos97.Base.ResultWithMaxConcentration result = m_Result as GALMEZA.Symos97.Base.ResultWithMaxConcentration;
			// The control hides itself for null or any other result type, but stays visible in the
			// designer, where no result is set.
			this.Visible = this.DesignMode ? true : result != null;

			// The custom format keeps at least one integer digit and rounds to at most nine
			// decimal places.
			this.texMaxConcentration.Text            = result == null ? string.Empty : result.MaxConcentration.ToString("0.#######0");
			this.texWindDirect.Text                  = result == null ? string.Empty : result.WindDirect.ToString();
			this.texWindVelocity.Text                = result == null ? string.Empty : result.WindVelocity.ToString();
			// Stability class is checked on its own because it can be null even when the result
			// exists.
			this.texStabilityClass.Text              = result == null || result.StabilityClass == null ? string.Empty : result.StabilityClass.ToString();
			this.texYearAverageConcentration.Text    = result == null ? string.Empty : result.AverageConcentration.ToString("0.#######0");
		}
	}
}
