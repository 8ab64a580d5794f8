/*
 * A Windows Forms user control that edits a SimulationParameters object, either assigned directly
 * or taken from a Project. RefreshData copies the object's values into the controls with every
 * change handler detached, so loading never writes back. Each handler writes its control's value
 * back to the object. When there is no object or ReadOnly is set, the radio-button and check-box
 * handlers call RefreshData instead, which puts the stored values back on screen.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALMEZA.Symos97.Base;

#endregion

namespace GALMEZA.Symos97.GUI
{
	public class uscSimulationParametersEdit : UserControl, IProjectEdit
	{
		private Project m_Project;
		private SimulationParameters m_SimulationParameters;
		private bool m_ReadOnly;
		private Label label1;
		private Label label2;
		private C1.Win.C1Input.C1NumericEdit texSegmentStep;
		private RadioButton radBySquare;
		private RadioButton radByInterpolation;
		private Label labMeter;
		private CheckBox cheCalculationInFreeAtmosphere;
		private CheckBox cheCalculationQuotientOfPollutionSourceGroup;
		private C1.Win.C1Input.C1NumericEdit texWindRoseAngularRotation;
		private Label label4;
		private Label labDegree;
		private System.ComponentModel.Container components = null;

		public uscSimulationParametersEdit()
		{
			InitializeComponent();
			// Character code 176 is the degree sign, which replaces the designer's label text.
			labDegree.Text = (char)(176) + "";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.radBySquare = new System.Windows.Forms.RadioButton();
			this.radByInterpolation = new System.Windows.Forms.RadioButton();
			this.texSegmentStep = new C1.Win.C1Input.C1NumericEdit();
			this.labMeter = new System.Windows.Forms.Label();
			this.cheCalculationInFreeAtmosphere = new System.Windows.Forms.CheckBox();
			this.cheCalculationQuotientOfPollutionSourceGroup = new System.Windows.Forms.CheckBox();
			this.texWindRoseAngularRotation = new C1.Win.C1Input.C1NumericEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.labDegree = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.texSegmentStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texWindRoseAngularRotation)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(154, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Způsob stanovení výšky bodu:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(5, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(185, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Vzdálenost vnitřních bodů výškopisu:";
			// 
			// radBySquare
			// 
			this.radBySquare.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radBySquare.Location = new System.Drawing.Point(24, 72);
			this.radBySquare.Name = "radBySquare";
			this.radBySquare.Size = new System.Drawing.Size(80, 16);
			this.radBySquare.TabIndex = 7;
			this.radBySquare.Text = "ze čtverců";
			this.radBySquare.CheckedChanged += new System.EventHandler(this.AltitudeAssesmentMode_Change);
			// 
			// radByInterpolation
			// 
			this.radByInterpolation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radByInterpolation.Location = new System.Drawing.Point(24, 88);
			this.radByInterpolation.Name = "radByInterpolation";
			this.radByInterpolation.Size = new System.Drawing.Size(80, 16);
			this.radByInterpolation.TabIndex = 8;
			this.radByInterpolation.Text = "interpolací";
			this.radByInterpolation.CheckedChanged += new System.EventHandler(this.AltitudeAssesmentMode_Change);
			// 
			// texSegmentStep
			// 
			this.texSegmentStep.PostValidation.AllowDbNull = false;
			this.texSegmentStep.DataType = typeof(int);
			this.texSegmentStep.FormatType = C1.Win.C1Input.FormatTypeEnum.RegularInteger;
			this.texSegmentStep.Increment = ((object)(100));
			this.texSegmentStep.Location = new System.Drawing.Point(192, 4);
			this.texSegmentStep.MaxLength = 5;
			this.texSegmentStep.Name = "texSegmentStep";
			this.texSegmentStep.NumericInputKeys = C1.Win.C1Input.NumericInputKeyFlags.IntegerSeparator;
			this.texSegmentStep.Size = new System.Drawing.Size(56, 20);
			this.texSegmentStep.TabIndex = 1;
			this.texSegmentStep.Tag = null;
			this.texSegmentStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texSegmentStep.Value = 0;
			this.texSegmentStep.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			this.texSegmentStep.ValueChanged += new System.EventHandler(this.texSegmentStep_TextChanged);
			// 
			// labMeter
			// 
			this.labMeter.AutoSize = true;
			this.labMeter.Location = new System.Drawing.Point(250, 8);
			this.labMeter.Name = "labMeter";
			this.labMeter.Size = new System.Drawing.Size(15, 13);
			this.labMeter.TabIndex = 2;
			this.labMeter.Text = "m";
			// 
			// cheCalculationInFreeAtmosphere
			// 
			this.cheCalculationInFreeAtmosphere.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cheCalculationInFreeAtmosphere.Location = new System.Drawing.Point(8, 112);
			this.cheCalculationInFreeAtmosphere.Name = "cheCalculationInFreeAtmosphere";
			this.cheCalculationInFreeAtmosphere.Size = new System.Drawing.Size(176, 16);
			this.cheCalculationInFreeAtmosphere.TabIndex = 9;
			this.cheCalculationInFreeAtmosphere.Text = "Výpočet pro volnou atmosféru";
			this.cheCalculationInFreeAtmosphere.CheckedChanged += new System.EventHandler(this.cheCalculationInFreeAtmosphere_CheckedChanged);
			// 
			// cheCalculationQuotientOfPollutionSourceGroup
			// 
			this.cheCalculationQuotientOfPollutionSourceGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cheCalculationQuotientOfPollutionSourceGroup.Location = new System.Drawing.Point(8, 128);
			this.cheCalculationQuotientOfPollutionSourceGroup.Name = "cheCalculationQuotientOfPollutionSourceGroup";
			this.cheCalculationQuotientOfPollutionSourceGroup.Size = new System.Drawing.Size(192, 16);
			this.cheCalculationQuotientOfPollutionSourceGroup.TabIndex = 10;
			this.cheCalculationQuotientOfPollutionSourceGroup.Text = "Výpočet podílu skupin zdrojů";
			this.cheCalculationQuotientOfPollutionSourceGroup.CheckedChanged += new System.EventHandler(this.cheCalculationQuotientOfPollutionSourceGroup_CheckedChanged);
			// 
			// texWindRoseAngularRotation
			// 
			this.texWindRoseAngularRotation.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texWindRoseAngularRotation.EmptyAsNull = true;
			this.texWindRoseAngularRotation.ErrorInfo.ErrorAction = C1.Win.C1Input.ErrorActionEnum.ResetValue;
			this.texWindRoseAngularRotation.ErrorInfo.ErrorMessage = "Hodnota je mimo povolený rozsah (-360; 360).";
			this.texWindRoseAngularRotation.ErrorInfo.ErrorMessageCaption = "Kontrola hodnot";
			this.texWindRoseAngularRotation.ErrorInfo.ValueOnError = ((object)(1M));
			this.texWindRoseAngularRotation.Location = new System.Drawing.Point(126, 30);
			this.texWindRoseAngularRotation.MaxLength = 10;
			this.texWindRoseAngularRotation.Name = "texWindRoseAngularRotation";
			this.texWindRoseAngularRotation.NumericInputKeys = C1.Win.C1Input.NumericInputKeyFlags.IntegerSeparator | C1.Win.C1Input.NumericInputKeyFlags.Minus | C1.Win.C1Input.NumericInputKeyFlags.Plus;
			this.texWindRoseAngularRotation.PostValidation.Intervals.AddRange(new C1.Win.C1Input.ValueInterval[] {
				new C1.Win.C1Input.ValueInterval(((object)(-360M)), ((object)(360M)), false, false)});
			this.texWindRoseAngularRotation.Size = new System.Drawing.Size(56, 20);
			this.texWindRoseAngularRotation.TabIndex = 4;
			this.texWindRoseAngularRotation.Tag = null;
			this.texWindRoseAngularRotation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texWindRoseAngularRotation.Value = ((object)(1M));
			this.texWindRoseAngularRotation.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			this.texWindRoseAngularRotation.ValueChanged += new System.EventHandler(this.texWindRoseAngularRotation_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(5, 34);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(119, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Natočení větrné růžice:";
			// 
			// labDegree
			// 
			this.labDegree.AutoSize = true;
			this.labDegree.Location = new System.Drawing.Point(184, 34);
			this.labDegree.Name = "labDegree";
			this.labDegree.Size = new System.Drawing.Size(18, 13);
			this.labDegree.TabIndex = 5;
			this.labDegree.Text = "st.";
			// 
			// uscSimulationParametersEdit
			// 
			this.Controls.Add(this.labDegree);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.texWindRoseAngularRotation);
			this.Controls.Add(this.cheCalculationQuotientOfPollutionSourceGroup);
			this.Controls.Add(this.cheCalculationInFreeAtmosphere);
			this.Controls.Add(this.labMeter);
			this.Controls.Add(this.texSegmentStep);
			this.Controls.Add(this.radByInterpolation);
			this.Controls.Add(this.radBySquare);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "uscSimulationParametersEdit";
			this.Size = new System.Drawing.Size(268, 152);
			((System.ComponentModel.ISupportInitialize)(this.texSegmentStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texWindRoseAngularRotation)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void RefreshData()
		{
			// Handlers are removed so the assignments below neither write back nor start
			// RefreshData again from inside itself. Removing a handler that is not attached does
			// nothing, and every handler is attached again at the end.
			radByInterpolation.CheckedChanged -= new EventHandler(AltitudeAssesmentMode_Change);
			radBySquare.CheckedChanged -= new EventHandler(AltitudeAssesmentMode_Change);
			texSegmentStep.ValueChanged -= new EventHandler(texSegmentStep_TextChanged);
			cheCalculationInFreeAtmosphere.CheckedChanged -= new EventHandler(cheCalculationInFreeAtmosphere_CheckedChanged);
			cheCalculationQuotientOfPollutionSourceGroup.CheckedChanged -= new EventHandler(cheCalculationQuotientOfPollutionSourceGroup_CheckedChanged);
			texWindRoseAngularRotation.ValueChanged -= new EventHandler(texWindRoseAngularRotation_ValueChanged);
			
			// With no object, the whole control is disabled but keeps showing whatever values it
			// last held.
			if (m_SimulationParameters == null) 
			{
				this.Enabled = false;
			} 
			else 
			{
				this.Enabled = true;
				texSegmentStep.Value = m_SimulationParameters.SegmentStep;
				texWindRoseAngularRotation.Value = m_SimulationParameters.WindRoseAngularRotation;
				// If the stored mode matches neither enum value, both radio buttons end up
				// unchecked.
				radBySquare.Checked = m_SimulationParameters.AltitudeAssesmentMode == AltitudeAssesmentModeEnum.BySquare;
				radByInterpolation.Checked = m_SimulationParameters.AltitudeAssesmentMode == AltitudeAssesmentModeEnum.ByInterpolation;
				cheCalculationInFreeAtmosphere.Checked = m_SimulationParameters.CalculationInFreeAtmosphere;
				cheCalculationQuotientOfPollutionSourceGroup.Checked = m_SimulationParameters.CalculationQuotientOfPollutionSourceGroup;
			}

			radByInterpolation.CheckedChanged += new EventHandler(AltitudeAssesmentMode_Change);
			radBySquare.CheckedChanged += new EventHandler(AltitudeAssesmentMode_Change);
			texSegmentStep.ValueChanged += new EventHandler(texSegmentStep_TextChanged);
			cheCalculationInFreeAtmosphere.CheckedChanged += new EventHandler(cheCalculationInFreeAtmosphere_CheckedChanged);
			cheCalculationQuotientOfPollutionSourceGroup.CheckedChanged += new EventHandler(cheCalculationQuotientOfPollutionSourceGroup_CheckedChanged);
			texWindRoseAngularRotation.ValueChanged += new EventHandler(texWindRoseAngularRotation_ValueChanged);
		}

		public bool ReadOnly
		{
			get { return m_ReadOnly;	}
			set
			{
				m_ReadOnly = value;
				// Only the two numeric editors become read-only. The radio buttons and check boxes
				// stay clickable, and their handlers undo any click by calling RefreshData.
				texSegmentStep.ReadOnly = m_ReadOnly;
				texWindRoseAngularRotation.ReadOnly = m_ReadOnly;
			}
		}

		public SimulationParameters SimulationParameters
		{
			get { return m_SimulationParameters; }
			set
			{
				// Assigning parameters directly drops the project link, so the Project getter
				// returns null afterwards.
				m_Project = null;
				m_SimulationParameters = value;
				RefreshData();
			}
		}

		public bool CalculationQuotientOfPollutionSourceGroupEnable
		{
			get { return cheCalculationQuotientOfPollutionSourceGroup.Enabled; }
			set 
			{
				cheCalculationQuotientOfPollutionSourceGroup.Enabled = value;
				// Unchecking raises the check box's handler, which also stores false in the
				// parameters if they exist and ReadOnly is off.
				if (value == false) 
				{
					cheCalculationQuotientOfPollutionSourceGroup.Checked = false;
				}
			}
		}

		#region IProjectEdit Members

		public Project Project
		{
			get { return m_Project; }
			set
			{
				m_Project = value;
				// A null project gives null parameters, so RefreshData disables the control.
				m_SimulationParameters = m_Project == null ? null : m_Project.SimulationParameters;
				RefreshData();
			}
		}

		#endregion

		private void texSegmentStep_TextChanged(object sender, EventArgs e)
		{
			if (m_SimulationParameters != null && !m_ReadOnly)
				m_SimulationParameters.SegmentStep = Convert.ToInt32(texSegmentStep.Value);
		}

		private void texWindRoseAngularRotation_ValueChanged(object sender, EventArgs e)
		{
			// The rotation editor treats an empty box as null and yields DBNull, which is skipped
			// so the stored rotation stays unchanged. Convert.ToInt32 rounds a decimal to the
			// nearest even integer, so 2.5 becomes 2.
			if (m_SimulationParameters != null && !m_ReadOnly && !Convert.IsDBNull(texWindRoseAngularRotation.Value))
				m_SimulationParameters.WindRoseAngularRotation = Convert.ToInt32(texWindRoseAngularRotation.Value);
		}

		/// <summary>
		/// Switching the mode raises this handler twice, once for the button being unchecked and
		/// once for the one being checked. Both calls read radBySquare, so they store the same
		/// mode.
		/// </summary>
		private void AltitudeAssesmentMode_Change(object sender, EventArgs e)
		{			
			if (m_SimulationParameters != null && !m_ReadOnly) 
			{
				if (radBySquare.Checked)
					m_SimulationParameters.AltitudeAssesmentMode = AltitudeAssesmentModeEnum.BySquare;
				else
					m_SimulationParameters.AltitudeAssesmentMode = AltitudeAssesmentModeEnum.ByInterpolation;
			} 
			else 
			{
				RefreshData();
			}
		}

		private void cheCalculationInFreeAtmosphere_CheckedChanged(object sender, EventArgs e)
		{
			// When there is nothing to write, or ReadOnly is set, RefreshData puts the stored
			// value back, which undoes the click.
			if (m_SimulationParameters != null && !m_ReadOnly)
				m_SimulationParameters.CalculationInFreeAtmosphere = cheCalculationInFreeAtmosphere.Checked;
			else
				RefreshData();
		}

		private void cheCalculationQuotientOfPollutionSourceGroup_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SimulationParameters != null && !m_ReadOnly)
				m_SimulationParameters.CalculationQuotientOfPollutionSourceGroup = cheCalculationQuotientOfPollutionSourceGroup.Checked;
			else
				RefreshData();
		}
	}
}
