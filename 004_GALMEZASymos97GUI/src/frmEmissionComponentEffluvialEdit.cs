/*
 * Edits the fields shared by all emission components (abbreviation, name, enabled flag, wind rose,
 * calculation step, limit concentrations). Derived forms reuse it through the protected
 * constructor and extend Confirm. The constructor fills the controls from the component. OK first
 * checks the step against the chosen wind rose and lets the user confirm a questionable step. It
 * then calls Confirm, which validates everything before it writes anything. Any exception is shown
 * in a message box and keeps the dialog open, so Storno or a failed OK leaves the component as it
 * was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace pachové veličiny. Pachová veličina má jen společné údaje všech veličin (zkratka,
	/// název, zapnutí, větrná růžice, krok výpočtu, limitní koncentrace), proto formulář slouží
	/// i jako základ editace plynné a prachové veličiny. Veličina se mění jen při OK.
	/// </summary>
	public class frmEmissionComponentEffluvialEdit : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// The component under edit. It is written only in Confirm, and derived forms keep their
		/// own typed reference for their extra fields.
		/// </summary>
		private EmissionComponent m_EmissionComponent;

		private System.Windows.Forms.GroupBox groGeneral;
		private System.Windows.Forms.Label labAbbrev;
		private C1.Win.C1Input.C1TextBox texAbbrev;
		private System.Windows.Forms.Label labName;
		private C1.Win.C1Input.C1TextBox texName;
		private System.Windows.Forms.CheckBox cheEnabled;
		private System.Windows.Forms.Label labWindRose;
		private System.Windows.Forms.ComboBox cboWindRose;
		private System.Windows.Forms.Label labWindRoseStep;
		private C1.Win.C1Input.C1NumericEdit texWindRoseStep;
		private System.Windows.Forms.Label labWindRoseStepUnit;
		private System.Windows.Forms.Label labConcentrations;
		private C1.Win.C1Input.C1TextBox texConcentrations;
		private System.Windows.Forms.Label labConcentrationsUnit;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private GALMEZA.Forms.RealPosition realPosition1;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor pro editaci pachové veličiny.
		/// </summary>
		/// <param name="emissionComponent">editovaná veličina</param>
		/// <param name="windRoseColl">větrné růžice projektu, z nichž se vybírá</param>
		public frmEmissionComponentEffluvialEdit(EmissionComponentEffluvial emissionComponent, WindRoseColl windRoseColl)
			: this((EmissionComponent)emissionComponent, windRoseColl)
		{
		}

		/// <summary>
		/// Konstruktor odvozených formulářů: naplní společné údaje veličiny.
		/// </summary>
		protected frmEmissionComponentEffluvialEdit(EmissionComponent emissionComponent, WindRoseColl windRoseColl)
		{
			InitializeComponent();
			// Overrides the designer's "ug/m3" caption with the proper unit symbols.
			labConcentrationsUnit.Text = "µg∙mˉ³";

			m_EmissionComponent = emissionComponent;
			// The title shows the component type, so derived forms need not set their own title.
			this.Text = "Veličina – " + emissionComponent.TypeAsString;
			// With no collection, the list stays empty and no wind rose can be selected.
			if (windRoseColl != null)
			{
				foreach (WindRose windRose in windRoseColl)
					cboWindRose.Items.Add(windRose);
			}
			// The roses are added first, so the component's own rose can be found in the list and
			// selected.
			cboWindRose.SelectedItem = emissionComponent.WindRose;
			texAbbrev.Value = emissionComponent.Abbrev;
			texName.Value = emissionComponent.Name;
			cheEnabled.Checked = emissionComponent.Enabled;
			texWindRoseStep.Value = emissionComponent.WindRoseStep;
			// The values are joined with "; " in the current culture, for example 50 and 100.5 in
			// a Czech culture give "50; 100,5". This is why the list is split on ';' and not on
			// the comma, which can be the decimal separator.
			texConcentrations.Value = String.Join("; ", emissionComponent.ConcentrationColl.GetAsArrayDouble()
				.Select(c => c.ToString(CultureInfo.CurrentCulture)));
		}

		#endregion

		#region Methods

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
			this.groGeneral = new System.Windows.Forms.GroupBox();
			this.labAbbrev = new System.Windows.Forms.Label();
			this.texAbbrev = new C1.Win.C1Input.C1TextBox();
			this.labName = new System.Windows.Forms.Label();
			this.texName = new C1.Win.C1Input.C1TextBox();
			this.cheEnabled = new System.Windows.Forms.CheckBox();
			this.labWindRose = new System.Windows.Forms.Label();
			this.cboWindRose = new System.Windows.Forms.ComboBox();
			this.labWindRoseStep = new System.Windows.Forms.Label();
			this.texWindRoseStep = new C1.Win.C1Input.C1NumericEdit();
			this.labWindRoseStepUnit = new System.Windows.Forms.Label();
			this.labConcentrations = new System.Windows.Forms.Label();
			this.texConcentrations = new C1.Win.C1Input.C1TextBox();
			this.labConcentrationsUnit = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.groGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.texAbbrev)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texWindRoseStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texConcentrations)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// groGeneral
			// 
			this.groGeneral.Controls.Add(this.labAbbrev);
			this.groGeneral.Controls.Add(this.texAbbrev);
			this.groGeneral.Controls.Add(this.labName);
			this.groGeneral.Controls.Add(this.texName);
			this.groGeneral.Controls.Add(this.cheEnabled);
			this.groGeneral.Controls.Add(this.labWindRose);
			this.groGeneral.Controls.Add(this.cboWindRose);
			this.groGeneral.Controls.Add(this.labWindRoseStep);
			this.groGeneral.Controls.Add(this.texWindRoseStep);
			this.groGeneral.Controls.Add(this.labWindRoseStepUnit);
			this.groGeneral.Controls.Add(this.labConcentrations);
			this.groGeneral.Controls.Add(this.texConcentrations);
			this.groGeneral.Controls.Add(this.labConcentrationsUnit);
			this.groGeneral.Location = new System.Drawing.Point(8, 8);
			this.groGeneral.Name = "groGeneral";
			this.groGeneral.Size = new System.Drawing.Size(376, 208);
			this.groGeneral.TabIndex = 0;
			this.groGeneral.TabStop = false;
			this.groGeneral.Text = "Obecné údaje";
			// 
			// labAbbrev
			// 
			this.labAbbrev.AutoSize = true;
			this.labAbbrev.Location = new System.Drawing.Point(16, 27);
			this.labAbbrev.Name = "labAbbrev";
			this.labAbbrev.TabIndex = 0;
			this.labAbbrev.Text = "&Zkratka:";
			// 
			// texAbbrev
			// 
			this.texAbbrev.EmptyAsNull = true;
			this.texAbbrev.Location = new System.Drawing.Point(184, 24);
			this.texAbbrev.Name = "texAbbrev";
			this.texAbbrev.Size = new System.Drawing.Size(176, 20);
			this.texAbbrev.TabIndex = 1;
			// 
			// labName
			// 
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(16, 51);
			this.labName.Name = "labName";
			this.labName.TabIndex = 2;
			this.labName.Text = "&Název:";
			// 
			// texName
			// 
			this.texName.EmptyAsNull = true;
			this.texName.Location = new System.Drawing.Point(184, 48);
			this.texName.Name = "texName";
			this.texName.Size = new System.Drawing.Size(176, 20);
			this.texName.TabIndex = 3;
			// 
			// cheEnabled
			// 
			this.cheEnabled.Location = new System.Drawing.Point(16, 74);
			this.cheEnabled.Name = "cheEnabled";
			this.cheEnabled.Size = new System.Drawing.Size(344, 18);
			this.cheEnabled.TabIndex = 4;
			this.cheEnabled.Text = "Zap&nuto (veličina se počítá)";
			// 
			// labWindRose
			// 
			this.labWindRose.AutoSize = true;
			this.labWindRose.Location = new System.Drawing.Point(16, 101);
			this.labWindRose.Name = "labWindRose";
			this.labWindRose.TabIndex = 5;
			this.labWindRose.Text = "&Větrná růžice:";
			// 
			// cboWindRose
			// 
			this.cboWindRose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWindRose.Location = new System.Drawing.Point(184, 97);
			this.cboWindRose.Name = "cboWindRose";
			this.cboWindRose.Size = new System.Drawing.Size(176, 21);
			this.cboWindRose.TabIndex = 6;
			// 
			// labWindRoseStep
			// 
			this.labWindRoseStep.AutoSize = true;
			this.labWindRoseStep.Location = new System.Drawing.Point(16, 127);
			this.labWindRoseStep.Name = "labWindRoseStep";
			this.labWindRoseStep.TabIndex = 7;
			this.labWindRoseStep.Text = "&Krok výpočtu:";
			// 
			// texWindRoseStep
			// 
			this.texWindRoseStep.DataType = typeof(double);
			this.texWindRoseStep.Location = new System.Drawing.Point(184, 124);
			this.texWindRoseStep.Name = "texWindRoseStep";
			this.texWindRoseStep.Size = new System.Drawing.Size(104, 20);
			this.texWindRoseStep.TabIndex = 8;
			this.texWindRoseStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labWindRoseStepUnit
			// 
			this.labWindRoseStepUnit.AutoSize = true;
			this.labWindRoseStepUnit.Location = new System.Drawing.Point(296, 127);
			this.labWindRoseStepUnit.Name = "labWindRoseStepUnit";
			this.labWindRoseStepUnit.TabIndex = 9;
			this.labWindRoseStepUnit.Text = "°";
			// 
			// labConcentrations
			// 
			this.labConcentrations.AutoSize = true;
			this.labConcentrations.Location = new System.Drawing.Point(16, 153);
			this.labConcentrations.Name = "labConcentrations";
			this.labConcentrations.TabIndex = 10;
			this.labConcentrations.Text = "&Limitní koncentrace (oddělené středníkem):";
			// 
			// texConcentrations
			// 
			this.texConcentrations.EmptyAsNull = true;
			this.texConcentrations.Location = new System.Drawing.Point(16, 172);
			this.texConcentrations.Name = "texConcentrations";
			this.texConcentrations.Size = new System.Drawing.Size(272, 20);
			this.texConcentrations.TabIndex = 11;
			// 
			// labConcentrationsUnit
			// 
			this.labConcentrationsUnit.AutoSize = true;
			this.labConcentrationsUnit.Location = new System.Drawing.Point(296, 175);
			this.labConcentrationsUnit.Name = "labConcentrationsUnit";
			this.labConcentrationsUnit.TabIndex = 12;
			this.labConcentrationsUnit.Text = "ug/m3";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.butOk);
			this.pnlButtons.Controls.Add(this.butCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 216);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(392, 40);
			this.pnlButtons.TabIndex = 9;
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(232, 8);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 0;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(312, 8);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 1;
			this.butCancel.Text = "&Storno";
			// 
			// frmEmissionComponentEffluvialEdit
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(392, 256);
			this.Controls.Add(this.groGeneral);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEmissionComponentEffluvialEdit";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Veličina";
			this.groGeneral.ResumeLayout(false);
			this.groGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.texAbbrev)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texWindRoseStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texConcentrations)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zapíše údaje formuláře do veličiny. Nejprve přečte a zkontroluje všechny hodnoty; při
		/// chybě vyhodí výjimku dřív, než veličinu změní. Odvozené formuláře doplní svoje údaje
		/// po volání základu.
		/// </summary>
		protected virtual void Confirm()
		{
			// The sorted set orders the values ascending and drops duplicates, so "100; 50; 50"
			// becomes 50, 100.
			SortedSet<double> concentrations = new SortedSet<double>();
			foreach (string item in Convert.ToString(texConcentrations.Value).Split(';'))
			{
				double value;
				// Empty parts are skipped, so an empty field (null, converted to "") or a trailing
				// ';' gives fewer values, down to none.
				if (item.Trim().Length == 0)
					continue;
				// The current culture is tried first and the invariant culture second, so "2.5" is
				// also accepted in a culture whose decimal separator is a comma.
				if (!Double.TryParse(item, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
					&& !Double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					throw new FormatException(String.Format("Limitní koncentrace '{0}' není číslo.", item.Trim()));
				// The component is not touched until every part has parsed. A bad value throws
				// before any assignment below.
				concentrations.Add(value);
			}

			m_EmissionComponent.Abbrev = Convert.ToString(texAbbrev.Value);
			m_EmissionComponent.Name = Convert.ToString(texName.Value);
			m_EmissionComponent.Enabled = cheEnabled.Checked;
			// This is null when no rose is selected.
			m_EmissionComponent.WindRose = cboWindRose.SelectedItem as WindRose;
			m_EmissionComponent.WindRoseStep = Convert.ToDouble(texWindRoseStep.Value);
			// Kolekce se přepíše jen při skutečné změně, aby se veličina zbytečně neoznačila jako změněná.
			if (!concentrations.SequenceEqual(m_EmissionComponent.ConcentrationColl.GetAsArrayDouble()))
			{
				// Reached when the values differ in count, value or order, since the comparison is
				// positional. For example, a stored list of 100; 50 against the set 50; 100 is
				// rewritten, and stored ascending.
				m_EmissionComponent.ConcentrationColl.Clear();
				foreach (double value in concentrations)
					m_EmissionComponent.ConcentrationColl.Add(value);
			}
		}

		/// <summary>
		/// OK: nevhodný krok výpočtu vůči růžici se jen připomene (jako v seznamu veličin), pak se
		/// údaje zapíší a dialog se zavře. Chyba zadání dialog ponechá otevřený.
		/// </summary>
		private void butOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The step is checked against the selected rose before anything is written. The
				// check returns null when there is nothing to report.
				RecalculateWindRoseException windRoseException = RecalculateWindRose.GetRecalculateWindRoseException(
					cboWindRose.SelectedItem as WindRose, Convert.ToDouble(texWindRoseStep.Value));
				// Short-circuit: with no warning there is no question. Answering "No" leaves the
				// dialog open and the component unchanged.
				if (windRoseException == null || MessageBox.Show(this, windRoseException.Message + "\n\nMám hodnoty přesto uložit?",
					"Kontrola kroku výpočtu", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Confirm();
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				// This catches both the step check and a FormatException from Confirm.
				// DialogResult stays unset, so the form remains open for correction.
				MessageBox.Show(this, ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion
	}
}
