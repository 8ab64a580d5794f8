/*
 * User control that edits a NumericCalculator's enabled flag, constant and coefficient.
 * RefreshData copies the object into the check box and the two numeric editors. UpdateChanges
 * copies the editor values back. The Calculator* properties read the editors without touching the
 * object, so edits live only in the controls until UpdateChanges is called. Toggling the check box
 * enables or disables the editors and raises OnCalculatorEnabledChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for uscNumericCalculator.
	/// </summary>
	public class uscNumericCalculatorEdit : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private C1.Win.C1Input.C1NumericEdit texConstant;
		private C1.Win.C1Input.C1NumericEdit texCoefficient;
		private System.Windows.Forms.CheckBox cheEnabled;
		private System.Windows.Forms.GroupBox groGroup;
		private System.Windows.Forms.Label labCoefficient;
		private System.Windows.Forms.Label labConstant;

		public delegate void CalculatorEnabledChangedCallBack(object sender, GALMEZA.Symos97.Base.NumericCalculator numericCalculator);
		public event CalculatorEnabledChangedCallBack OnCalculatorEnabledChanged;
		/// <summary>
		/// Starts as a new calculator so the constructor's RefreshData has values to show; it may
		/// later be set to null.
		/// </summary>
		private GALMEZA.Symos97.Base.NumericCalculator _NumericCalculator = new NumericCalculator();

		public uscNumericCalculatorEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Shows the default calculator's values, and the matching editor enabled state, as
			// soon as the controls exist.
			RefreshData();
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
			this.texConstant = new C1.Win.C1Input.C1NumericEdit();
			this.texCoefficient = new C1.Win.C1Input.C1NumericEdit();
			this.cheEnabled = new System.Windows.Forms.CheckBox();
			this.groGroup = new System.Windows.Forms.GroupBox();
			this.labCoefficient = new System.Windows.Forms.Label();
			this.labConstant = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.texConstant)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texCoefficient)).BeginInit();
			this.groGroup.SuspendLayout();
			this.SuspendLayout();

			//
			// texConstant
			//
			this.texConstant.DataType = typeof(System.Double);
			this.texConstant.EmptyAsNull = true;
			this.texConstant.FormatType = C1.Win.C1Input.FormatTypeEnum.FloatFixed;
			this.texConstant.Location = new System.Drawing.Point(155, 16);
			this.texConstant.Name = "texConstant";
			this.texConstant.PostValidation.AllowDbNull = false;
			this.texConstant.Size = new System.Drawing.Size(72, 20);
			this.texConstant.TabIndex = 2;
			this.texConstant.Tag = null;
			this.texConstant.Value = 0.0;
			this.texConstant.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			//
			// texCoefficient
			//
			this.texCoefficient.DataType = typeof(System.Double);
			this.texCoefficient.EmptyAsNull = true;
			this.texCoefficient.FormatType = C1.Win.C1Input.FormatTypeEnum.FloatFixed;
			this.texCoefficient.Location = new System.Drawing.Point(296, 16);
			this.texCoefficient.Name = "texCoefficient";
			this.texCoefficient.PostValidation.AllowDbNull = false;
			this.texCoefficient.Size = new System.Drawing.Size(72, 20);
			this.texCoefficient.TabIndex = 4;
			this.texCoefficient.Tag = null;
			this.texCoefficient.Value = 0.0;
			this.texCoefficient.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			//
			// cheEnabled
			//
			this.cheEnabled.AutoSize = true;
			this.cheEnabled.Location = new System.Drawing.Point(16, 19);
			this.cheEnabled.Name = "cheEnabled";
			this.cheEnabled.Size = new System.Drawing.Size(66, 17);
			this.cheEnabled.TabIndex = 0;
			this.cheEnabled.Text = "Zapnout";
			this.cheEnabled.UseVisualStyleBackColor = true;
			this.cheEnabled.CheckedChanged += new System.EventHandler(this.cheEnabled_CheckedChanged);
			//
			// groGroup
			//
			this.groGroup.Controls.Add(this.labCoefficient);
			this.groGroup.Controls.Add(this.labConstant);
			this.groGroup.Controls.Add(this.cheEnabled);
			this.groGroup.Controls.Add(this.texCoefficient);
			this.groGroup.Controls.Add(this.texConstant);
			this.groGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groGroup.Location = new System.Drawing.Point(0, 0);
			this.groGroup.Name = "groGroup";
			this.groGroup.Size = new System.Drawing.Size(383, 48);
			this.groGroup.TabIndex = 0;
			this.groGroup.TabStop = false;
			this.groGroup.Text = "Nastavení výpočtu";
			//
			// labCoefficient
			//
			this.labCoefficient.AutoSize = true;
			this.labCoefficient.Location = new System.Drawing.Point(233, 19);
			this.labCoefficient.Name = "labCoefficient";
			this.labCoefficient.Size = new System.Drawing.Size(57, 13);
			this.labCoefficient.TabIndex = 3;
			this.labCoefficient.Text = "Koeficient:";
			//
			// labConstant
			//
			this.labConstant.AutoSize = true;
			this.labConstant.Location = new System.Drawing.Point(91, 20);
			this.labConstant.Name = "labConstant";
			this.labConstant.Size = new System.Drawing.Size(58, 13);
			this.labConstant.TabIndex = 1;
			this.labConstant.Text = "Konstanta:";
			//
			// uscNumericCalculatorEdit
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groGroup);
			this.Name = "uscNumericCalculatorEdit";
			this.Size = new System.Drawing.Size(383, 48);
			((System.ComponentModel.ISupportInitialize)(this.texConstant)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texCoefficient)).EndInit();
			this.groGroup.ResumeLayout(false);
			this.groGroup.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		[Category("Appearance"), Browsable(true)]
		public string Title
		{
			get { return this.groGroup.Text; }
			set { this.groGroup.Text = value; }
		}

		[Category("Appearance"), Browsable(false)]
		public GALMEZA.Symos97.Base.NumericCalculator NumericCalculator
		{
			get { return _NumericCalculator; }
			set 
			{ 
				// value can be null - do not check it
				_NumericCalculator = value;
				this.Refresh();
			}
		}

		public void RefreshData()
		{
			// With no calculator the editors keep their current values; only their enabled state
			// is matched to the check box.
			if (this._NumericCalculator == null)
			{
				this.EnabledChange();
				return;
			}
			this.texCoefficient.Value = this._NumericCalculator.Coefficient;
			this.texConstant.Value    = this._NumericCalculator.Constant;
			// If the stored flag differs from the box, setting Checked here fires
			// cheEnabled_CheckedChanged, so the event is also raised during a refresh.
			this.cheEnabled.Checked   = this._NumericCalculator.Enabled;
			this.EnabledChange();
		}

    public void UpdateChanges()
    {
			// Needs a non-null calculator. Values are read from the editors and converted to
			// double.
			this._NumericCalculator.Coefficient = Convert.ToDouble(this.texCoefficient.Value);
			this._NumericCalculator.Constant    = Convert.ToDouble(this.texConstant.Value);
			this._NumericCalculator.Enabled     = this.cheEnabled.Checked;
    }

    public double CalculatorCoefficient
    {
      get
      {
        return Convert.ToDouble(this.texCoefficient.Value);
      }
    }

    public double CalculatorConstant
    {
      get
      {
        return Convert.ToDouble(this.texConstant.Value);
      }
    }

    public bool CalculatorEnabled
    {
      get
      {
        return this.cheEnabled.Checked;
      }
      // Setting a value different from the current one runs the same CheckedChanged path as a user
      // click, including the event.
      set
      {
        this.cheEnabled.Checked = value;
      }
    }

    private void EnabledChange()
    {
      this.texCoefficient.Enabled = this.cheEnabled.Checked;
      this.labCoefficient.Enabled = this.cheEnabled.Checked;
      this.texConstant.Enabled    = this.cheEnabled.Checked;
      this.labConstant.Enabled    = this.cheEnabled.Checked;
    }

    private void cheEnabled_CheckedChanged(object sender, System.EventArgs e)
    {
      this.EnabledChange();
      // Focus moves to the constant only when the box has just been checked, because EnabledChange
      // has just copied Checked to the editors.
      if (this.texConstant.Enabled)
      {
        this.texConstant.Focus();
      }
      // Handlers get the calculator with the flag from before the click, because the flag is only
      // written in UpdateChanges. To read the new state, use CalculatorEnabled.
      if (this.OnCalculatorEnabledChanged != null)
      {
        this.OnCalculatorEnabledChanged(this, this._NumericCalculator);
      }
    }

  }
}
