/*
 * Edits how much of one pollutant a source emits, and serves as the base form for the dust and
 * odour emission editors. The public constructor casts its argument to the general emission type,
 * so the call reaches the protected constructor instead of itself. The protected constructor fills
 * the read-only labels and the quantity editor. OK calls the virtual Confirm, which derived forms
 * override to validate and write their own fields around the base write of the quantity.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace emise plynné veličiny ze zdroje: emitované množství. Formulář slouží i jako základ
	/// editace emise pachové a prachové veličiny. Emise se mění jen při OK.
	/// </summary>
	public class frmPollutionSourceComponentGasEdit : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// Projekt, do kterého emise patří.
		/// </summary>
		protected Project m_Project;
		private PollutionSourceWithComponent m_PollutionSourceWithComponent;

		private System.Windows.Forms.GroupBox groEmission;
		private System.Windows.Forms.Label labSource;
		private System.Windows.Forms.Label labSourceName;
		private System.Windows.Forms.Label labComponent;
		private System.Windows.Forms.Label labComponentName;
		private System.Windows.Forms.Label labQuantity;
		private C1.Win.C1Input.C1NumericEdit texQuantity;
		private System.Windows.Forms.Label labQuantityUnit;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private GALMEZA.Forms.RealPosition realPosition1;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor pro editaci emise plynné veličiny.
		/// </summary>
		/// <param name="project">projekt</param>
		/// <param name="pollutionSourceWithComponent">editovaná emise (zdroj a veličina)</param>
		public frmPollutionSourceComponentGasEdit(Project project, PollutionSourceWithComponentGas pollutionSourceWithComponent)
			: this(project, (PollutionSourceWithComponent)pollutionSourceWithComponent)
		{
		}

		/// <summary>
		/// Konstruktor odvozených formulářů: naplní údaje společné všem emisím.
		/// </summary>
		protected frmPollutionSourceComponentGasEdit(Project project, PollutionSourceWithComponent pollutionSourceWithComponent)
		{
			InitializeComponent();

			m_Project = project;
			m_PollutionSourceWithComponent = pollutionSourceWithComponent;
			EmissionComponent emissionComponent = pollutionSourceWithComponent.EmissionComponent;
			// The title becomes "Emise ze zdroje – " followed by the pollutant's type text,
			// replacing the designer title.
			this.Text = "Emise ze zdroje – " + emissionComponent.TypeAsString;
			labSourceName.Text = pollutionSourceWithComponent.PollutionSource.Name;
			labComponentName.Text = emissionComponent.Abbrev + " – " + emissionComponent.Name;
			// The unit comes from the source, not from the pollutant.
			labQuantityUnit.Text = pollutionSourceWithComponent.PollutionSource.Unit;
			texQuantity.Value = pollutionSourceWithComponent.Quantity;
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
			this.groEmission = new System.Windows.Forms.GroupBox();
			this.labSource = new System.Windows.Forms.Label();
			this.labSourceName = new System.Windows.Forms.Label();
			this.labComponent = new System.Windows.Forms.Label();
			this.labComponentName = new System.Windows.Forms.Label();
			this.labQuantity = new System.Windows.Forms.Label();
			this.texQuantity = new C1.Win.C1Input.C1NumericEdit();
			this.labQuantityUnit = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			this.groEmission.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.texQuantity)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// groEmission
			// 
			this.groEmission.Controls.Add(this.labSource);
			this.groEmission.Controls.Add(this.labSourceName);
			this.groEmission.Controls.Add(this.labComponent);
			this.groEmission.Controls.Add(this.labComponentName);
			this.groEmission.Controls.Add(this.labQuantity);
			this.groEmission.Controls.Add(this.texQuantity);
			this.groEmission.Controls.Add(this.labQuantityUnit);
			this.groEmission.Location = new System.Drawing.Point(8, 8);
			this.groEmission.Name = "groEmission";
			this.groEmission.Size = new System.Drawing.Size(376, 104);
			this.groEmission.TabIndex = 0;
			this.groEmission.TabStop = false;
			this.groEmission.Text = "Emise";
			// 
			// labSource
			// 
			this.labSource.AutoSize = true;
			this.labSource.Location = new System.Drawing.Point(16, 24);
			this.labSource.Name = "labSource";
			this.labSource.TabIndex = 0;
			this.labSource.Text = "Zdroj:";
			// 
			// labSourceName
			// 
			this.labSourceName.AutoEllipsis = true;
			this.labSourceName.Location = new System.Drawing.Point(184, 24);
			this.labSourceName.Name = "labSourceName";
			this.labSourceName.Size = new System.Drawing.Size(184, 16);
			this.labSourceName.TabIndex = 1;
			// 
			// labComponent
			// 
			this.labComponent.AutoSize = true;
			this.labComponent.Location = new System.Drawing.Point(16, 46);
			this.labComponent.Name = "labComponent";
			this.labComponent.TabIndex = 2;
			this.labComponent.Text = "Veličina:";
			// 
			// labComponentName
			// 
			this.labComponentName.AutoEllipsis = true;
			this.labComponentName.Location = new System.Drawing.Point(184, 46);
			this.labComponentName.Name = "labComponentName";
			this.labComponentName.Size = new System.Drawing.Size(184, 16);
			this.labComponentName.TabIndex = 3;
			// 
			// labQuantity
			// 
			this.labQuantity.AutoSize = true;
			this.labQuantity.Location = new System.Drawing.Point(16, 72);
			this.labQuantity.Name = "labQuantity";
			this.labQuantity.TabIndex = 4;
			this.labQuantity.Text = "&Množství emise (q):";
			// 
			// texQuantity
			// 
			this.texQuantity.DataType = typeof(double);
			this.texQuantity.Location = new System.Drawing.Point(184, 69);
			this.texQuantity.Name = "texQuantity";
			this.texQuantity.Size = new System.Drawing.Size(104, 20);
			this.texQuantity.TabIndex = 5;
			this.texQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labQuantityUnit
			// 
			this.labQuantityUnit.AutoSize = true;
			this.labQuantityUnit.Location = new System.Drawing.Point(296, 72);
			this.labQuantityUnit.Name = "labQuantityUnit";
			this.labQuantityUnit.TabIndex = 6;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.butOk);
			this.pnlButtons.Controls.Add(this.butCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 112);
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
			// frmPollutionSourceComponentGasEdit
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(392, 152);
			this.Controls.Add(this.groEmission);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPollutionSourceComponentGasEdit";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Emise ze zdroje";
			this.groEmission.ResumeLayout(false);
			this.groEmission.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.texQuantity)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zapíše emitované množství. Odvozené formuláře nejprve zkontrolují svoje údaje, pak
		/// volají základ a zapíší je.
		/// </summary>
		protected virtual void Confirm()
		{
			// Derived overrides call this after their own checks, so the quantity is written only
			// when those checks pass.
			m_PollutionSourceWithComponent.Quantity = Convert.ToDouble(texQuantity.Value);
		}

		/// <summary>
		/// OK: zapíše údaje a zavře dialog; chyba zadání dialog ponechá otevřený.
		/// </summary>
		private void butOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				Confirm();
				// DialogResult is set before Close so the caller sees OK. The Cancel button
				// instead closes with its own Cancel result.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// The exception text is the user's only feedback, so a derived check should throw
				// with a message the user can read.
				MessageBox.Show(this, ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion
	}
}
