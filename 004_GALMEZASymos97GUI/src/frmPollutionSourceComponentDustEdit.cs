/*
 * Edits the dust part of an emission, on top of the quantity editing inherited from the gas form:
 * particle density and which dust group the emission uses. The project's groups fill the
 * drop-down. A private spectrum is edited on a separate local copy, which reaches the emission
 * only inside Confirm, and Confirm runs from the base form's OK handler. The three radio buttons
 * share one handler that only switches which controls are enabled. Confirm checks the choice
 * first, lets the base write the quantity, then writes the density and changes the group only when
 * the choice differs.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace emise prachové veličiny ze zdroje: emitované množství, měrná hmotnost částic a
	/// prachová skupina (žádná, skupina projektu nebo vlastní spektrum). Výpočet prachu skupinu
	/// vyžaduje. Emise se mění jen při OK.
	/// </summary>
	public class frmPollutionSourceComponentDustEdit : frmPollutionSourceComponentGasEdit
	{
		#region Attributes

		private PollutionSourceWithComponentDust m_PollutionSourceWithComponentDust;
		/// <summary>
		/// Kopie vlastního spektra; do emise se zapíše až při OK.
		/// </summary>
		private DustGroup m_PrivateDustGroup = new DustGroup();
		/// <summary>
		/// Becomes true only after the spectrum dialog returns OK, which tells Confirm that an
		/// existing private spectrum must be replaced.
		/// </summary>
		private bool m_IsPrivateDustGroupEdited = false;

		private System.Windows.Forms.GroupBox groDust;
		private System.Windows.Forms.Label labDensity;
		private C1.Win.C1Input.C1NumericEdit texDensity;
		private System.Windows.Forms.Label labDensityUnit;
		private System.Windows.Forms.RadioButton radDustGroupNone;
		private System.Windows.Forms.RadioButton radDustGroupShared;
		private System.Windows.Forms.ComboBox cboDustGroup;
		private System.Windows.Forms.RadioButton radDustGroupPrivate;
		private System.Windows.Forms.Label labPrivateDustGroup;
		private System.Windows.Forms.Button butPrivateDustGroup;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor pro editaci emise prachové veličiny.
		/// </summary>
		/// <param name="project">projekt (nabízí svoje prachové skupiny)</param>
		/// <param name="pollutionSourceWithComponent">editovaná emise (zdroj a veličina)</param>
		public frmPollutionSourceComponentDustEdit(Project project, PollutionSourceWithComponentDust pollutionSourceWithComponent)
			: base(project, pollutionSourceWithComponent)
		{
			InitializeComponent();
			// Replaces the designer's plain-text unit with superscript characters.
			labDensityUnit.Text = "kg∙mˉ³";

			m_PollutionSourceWithComponentDust = pollutionSourceWithComponent;
			texDensity.Value = pollutionSourceWithComponent.Density;
			foreach (DustGroup dustGroup in project.DustGroupColl)
				cboDustGroup.Items.Add(dustGroup);
			switch (pollutionSourceWithComponent.DustGroupStatus)
			{
				case PollutionSourceWithComponentDust.DustGroupStatusEnum.Shared:
					// If the emission's group is not among the project's groups, nothing is
					// selected, and Confirm rejects the shared option until one is chosen.
					cboDustGroup.SelectedItem = pollutionSourceWithComponent.DustGroup;
					radDustGroupShared.Checked = true;
					break;
				case PollutionSourceWithComponentDust.DustGroupStatusEnum.Private:
					m_PrivateDustGroup.Name = pollutionSourceWithComponent.DustGroup.Name;
					// Copies each element's diameter and representation into the local group, so
					// edits cannot reach the emission's own group before OK.
					foreach (DustElement element in pollutionSourceWithComponent.DustGroup)
						m_PrivateDustGroup.Add(element.Diameter, element.Representation);
					radDustGroupPrivate.Checked = true;
					break;
				default:
					radDustGroupNone.Checked = true;
					break;
			}
			labPrivateDustGroup.Text = m_PrivateDustGroup.ToString();
			// Sets the enabled state explicitly, in addition to what the CheckedChanged events
			// already did.
			ShowDustGroup();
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
			this.groDust = new System.Windows.Forms.GroupBox();
			this.labDensity = new System.Windows.Forms.Label();
			this.texDensity = new C1.Win.C1Input.C1NumericEdit();
			this.labDensityUnit = new System.Windows.Forms.Label();
			this.radDustGroupNone = new System.Windows.Forms.RadioButton();
			this.radDustGroupShared = new System.Windows.Forms.RadioButton();
			this.cboDustGroup = new System.Windows.Forms.ComboBox();
			this.radDustGroupPrivate = new System.Windows.Forms.RadioButton();
			this.labPrivateDustGroup = new System.Windows.Forms.Label();
			this.butPrivateDustGroup = new System.Windows.Forms.Button();
			this.groDust.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.texDensity)).BeginInit();
			this.SuspendLayout();
			// 
			// groDust
			// 
			this.groDust.Controls.Add(this.labDensity);
			this.groDust.Controls.Add(this.texDensity);
			this.groDust.Controls.Add(this.labDensityUnit);
			this.groDust.Controls.Add(this.radDustGroupNone);
			this.groDust.Controls.Add(this.radDustGroupShared);
			this.groDust.Controls.Add(this.cboDustGroup);
			this.groDust.Controls.Add(this.radDustGroupPrivate);
			this.groDust.Controls.Add(this.labPrivateDustGroup);
			this.groDust.Controls.Add(this.butPrivateDustGroup);
			this.groDust.Location = new System.Drawing.Point(8, 120);
			this.groDust.Name = "groDust";
			this.groDust.Size = new System.Drawing.Size(376, 136);
			this.groDust.TabIndex = 3;
			this.groDust.TabStop = false;
			this.groDust.Text = "Parametry prachu";
			// 
			// labDensity
			// 
			this.labDensity.AutoSize = true;
			this.labDensity.Location = new System.Drawing.Point(16, 24);
			this.labDensity.Name = "labDensity";
			this.labDensity.TabIndex = 0;
			this.labDensity.Text = "Měrná &hmotnost částic (h):";
			// 
			// texDensity
			// 
			this.texDensity.DataType = typeof(double);
			this.texDensity.Location = new System.Drawing.Point(184, 21);
			this.texDensity.Name = "texDensity";
			this.texDensity.Size = new System.Drawing.Size(104, 20);
			this.texDensity.TabIndex = 1;
			this.texDensity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labDensityUnit
			// 
			this.labDensityUnit.AutoSize = true;
			this.labDensityUnit.Location = new System.Drawing.Point(296, 24);
			this.labDensityUnit.Name = "labDensityUnit";
			this.labDensityUnit.TabIndex = 2;
			this.labDensityUnit.Text = "kg/m3";
			// 
			// radDustGroupNone
			// 
			this.radDustGroupNone.Location = new System.Drawing.Point(16, 50);
			this.radDustGroupNone.Name = "radDustGroupNone";
			this.radDustGroupNone.Size = new System.Drawing.Size(344, 18);
			this.radDustGroupNone.TabIndex = 3;
			this.radDustGroupNone.Text = "&Bez prachové skupiny";
			this.radDustGroupNone.CheckedChanged += new System.EventHandler(this.radDustGroup_CheckedChanged);
			// 
			// radDustGroupShared
			// 
			this.radDustGroupShared.Location = new System.Drawing.Point(16, 76);
			this.radDustGroupShared.Name = "radDustGroupShared";
			this.radDustGroupShared.Size = new System.Drawing.Size(160, 18);
			this.radDustGroupShared.TabIndex = 4;
			this.radDustGroupShared.Text = "&Skupina projektu:";
			this.radDustGroupShared.CheckedChanged += new System.EventHandler(this.radDustGroup_CheckedChanged);
			// 
			// cboDustGroup
			// 
			this.cboDustGroup.DisplayMember = "Name";
			this.cboDustGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDustGroup.Location = new System.Drawing.Point(184, 74);
			this.cboDustGroup.Name = "cboDustGroup";
			this.cboDustGroup.Size = new System.Drawing.Size(176, 21);
			this.cboDustGroup.TabIndex = 5;
			// 
			// radDustGroupPrivate
			// 
			this.radDustGroupPrivate.Location = new System.Drawing.Point(16, 104);
			this.radDustGroupPrivate.Name = "radDustGroupPrivate";
			this.radDustGroupPrivate.Size = new System.Drawing.Size(160, 18);
			this.radDustGroupPrivate.TabIndex = 6;
			this.radDustGroupPrivate.Text = "&Vlastní spektrum:";
			this.radDustGroupPrivate.CheckedChanged += new System.EventHandler(this.radDustGroup_CheckedChanged);
			// 
			// labPrivateDustGroup
			// 
			this.labPrivateDustGroup.AutoEllipsis = true;
			this.labPrivateDustGroup.Location = new System.Drawing.Point(184, 106);
			this.labPrivateDustGroup.Name = "labPrivateDustGroup";
			this.labPrivateDustGroup.Size = new System.Drawing.Size(112, 16);
			this.labPrivateDustGroup.TabIndex = 7;
			// 
			// butPrivateDustGroup
			// 
			this.butPrivateDustGroup.Location = new System.Drawing.Point(296, 101);
			this.butPrivateDustGroup.Name = "butPrivateDustGroup";
			this.butPrivateDustGroup.Size = new System.Drawing.Size(64, 24);
			this.butPrivateDustGroup.TabIndex = 8;
			this.butPrivateDustGroup.Text = "&Upravit…";
			this.butPrivateDustGroup.Click += new System.EventHandler(this.butPrivateDustGroup_Click);
			// 
			// frmPollutionSourceComponentDustEdit
			// 
			this.ClientSize = new System.Drawing.Size(392, 296);
			this.Controls.Add(this.groDust);
			this.Name = "frmPollutionSourceComponentDustEdit";
			this.groDust.ResumeLayout(false);
			this.groDust.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.texDensity)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Výběr skupiny projektu a úprava vlastního spektra jsou přístupné jen u zvolené volby.
		/// </summary>
		private void ShowDustGroup()
		{
			cboDustGroup.Enabled = radDustGroupShared.Checked;
			butPrivateDustGroup.Enabled = radDustGroupPrivate.Checked;
			labPrivateDustGroup.Enabled = radDustGroupPrivate.Checked;
		}

		/// <summary>
		/// Zkontroluje volbu skupiny, zapíše množství (základ), měrnou hmotnost a prachovou
		/// skupinu. Skupina se nastaví jen při změně, aby se emise zbytečně neoznačila jako změněná.
		/// </summary>
		protected override void Confirm()
		{
			DustGroup sharedDustGroup = cboDustGroup.SelectedItem as DustGroup;
			// This check runs before base.Confirm, so a rejected choice leaves the quantity
			// unwritten as well. The base OK handler shows the message and keeps the dialog open.
			if (radDustGroupShared.Checked && sharedDustGroup == null)
				throw new InvalidOperationException("Vyberte prachovou skupinu projektu.");

			base.Confirm();
			PollutionSourceWithComponentDust item = m_PollutionSourceWithComponentDust;
			item.Density = Convert.ToDouble(texDensity.Value);
			if (radDustGroupShared.Checked)
			{
				if (item.DustGroupStatus != PollutionSourceWithComponentDust.DustGroupStatusEnum.Shared || item.DustGroup != sharedDustGroup)
					item.SetDustGroupShared(sharedDustGroup);
			}
			else if (radDustGroupPrivate.Checked)
			{
				// An unedited private spectrum is not rewritten. Switching from another status
				// always writes the copy, even when it is still empty.
				if (item.DustGroupStatus != PollutionSourceWithComponentDust.DustGroupStatusEnum.Private || m_IsPrivateDustGroupEdited)
					item.SetDustGroupPrivate(m_PrivateDustGroup);
			}
			else if (item.DustGroupStatus != PollutionSourceWithComponentDust.DustGroupStatusEnum.None)
			{
				item.SetDustGroupNone();
			}
		}

		private void radDustGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowDustGroup();
		}

		/// <summary>
		/// Úprava vlastního spektra (na kopii, do emise se zapíše až při OK).
		/// </summary>
		private void butPrivateDustGroup_Click(object sender, System.EventArgs e)
		{
			// The dialog works on the local copy. Only OK marks the copy as edited and refreshes
			// the summary label.
			frmDustGroupEdit frm = new frmDustGroupEdit(m_PrivateDustGroup);
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				m_IsPrivateDustGroupEdited = true;
				labPrivateDustGroup.Text = m_PrivateDustGroup.ToString();
			}
		}

		#endregion
	}
}
