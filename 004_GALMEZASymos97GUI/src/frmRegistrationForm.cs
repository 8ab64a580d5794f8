/*
 * Lets the user check the HASP key and update it with a registration code, with LicenceManager
 * handling all key access. The key number is read again whenever the selected key type changes.
 * The register button sends the trimmed code to LicenceManager.SetLicenceCode and shows whether it
 * was accepted.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Aktualizace klíče HASP registračním kódem: zobrazí číslo a typ klíče a předá kód správci licence.
	/// </summary>
	public class frmRegistrationForm : Form
	{
		private System.Windows.Forms.Label labHaspIdCaption;
		private System.Windows.Forms.Label labHaspId;
		private System.Windows.Forms.GroupBox groHASPType;
		private System.Windows.Forms.RadioButton radLocal;
		private System.Windows.Forms.RadioButton radNetwork;
		private System.Windows.Forms.Label labCode;
		private System.Windows.Forms.TextBox texCode;
		private System.Windows.Forms.Label labAnswer;
		private System.Windows.Forms.Button butRegister;
		private System.Windows.Forms.Button butClose;
		private System.ComponentModel.IContainer components = null;

		public frmRegistrationForm()
		{
			InitializeComponent();
			radLocal.Checked = LicenceManager.HASPType == LicenceManager.HASPTypeEnum.Local;
			radNetwork.Checked = !radLocal.Checked;
			ShowHaspId();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labHaspIdCaption = new System.Windows.Forms.Label();
			this.labHaspId = new System.Windows.Forms.Label();
			this.groHASPType = new System.Windows.Forms.GroupBox();
			this.radLocal = new System.Windows.Forms.RadioButton();
			this.radNetwork = new System.Windows.Forms.RadioButton();
			this.labCode = new System.Windows.Forms.Label();
			this.texCode = new System.Windows.Forms.TextBox();
			this.labAnswer = new System.Windows.Forms.Label();
			this.butRegister = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			this.groHASPType.SuspendLayout();
			this.SuspendLayout();
			// 
			// labHaspIdCaption
			// 
			this.labHaspIdCaption.Location = new System.Drawing.Point(12, 12);
			this.labHaspIdCaption.Name = "labHaspIdCaption";
			this.labHaspIdCaption.Size = new System.Drawing.Size(110, 20);
			this.labHaspIdCaption.Text = "Číslo klíče HASP:";
			// 
			// labHaspId
			// 
			this.labHaspId.Location = new System.Drawing.Point(128, 12);
			this.labHaspId.Name = "labHaspId";
			this.labHaspId.Size = new System.Drawing.Size(250, 20);
			// 
			// groHASPType
			// 
			this.groHASPType.Controls.Add(this.radLocal);
			this.groHASPType.Controls.Add(this.radNetwork);
			this.groHASPType.Location = new System.Drawing.Point(12, 38);
			this.groHASPType.Name = "groHASPType";
			this.groHASPType.Size = new System.Drawing.Size(366, 48);
			this.groHASPType.Text = "Typ klíče";
			// 
			// radLocal
			// 
			this.radLocal.Location = new System.Drawing.Point(12, 18);
			this.radLocal.Name = "radLocal";
			this.radLocal.Size = new System.Drawing.Size(120, 22);
			this.radLocal.Text = "Lokální";
			this.radLocal.CheckedChanged += new System.EventHandler(this.radHASPType_CheckedChanged);
			// 
			// radNetwork
			// 
			this.radNetwork.Location = new System.Drawing.Point(150, 18);
			this.radNetwork.Name = "radNetwork";
			this.radNetwork.Size = new System.Drawing.Size(120, 22);
			this.radNetwork.Text = "Síťový";
			// 
			// labCode
			// 
			this.labCode.Location = new System.Drawing.Point(12, 98);
			this.labCode.Name = "labCode";
			this.labCode.Size = new System.Drawing.Size(110, 20);
			this.labCode.Text = "Registrační kód:";
			// 
			// texCode
			// 
			this.texCode.Location = new System.Drawing.Point(128, 95);
			this.texCode.Name = "texCode";
			this.texCode.Size = new System.Drawing.Size(250, 20);
			// 
			// labAnswer
			// 
			this.labAnswer.Location = new System.Drawing.Point(12, 126);
			this.labAnswer.Name = "labAnswer";
			this.labAnswer.Size = new System.Drawing.Size(366, 36);
			// 
			// butRegister
			// 
			this.butRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butRegister.Location = new System.Drawing.Point(206, 170);
			this.butRegister.Name = "butRegister";
			this.butRegister.Size = new System.Drawing.Size(84, 24);
			this.butRegister.Text = "Registrovat";
			this.butRegister.Click += new System.EventHandler(this.butRegister_Click);
			// 
			// butClose
			// 
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butClose.Location = new System.Drawing.Point(296, 170);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(82, 24);
			this.butClose.Text = "Zavřít";
			// 
			// frmRegistrationForm
			// 
			this.AcceptButton = this.butRegister;
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(390, 206);
			this.Controls.Add(this.labHaspIdCaption);
			this.Controls.Add(this.labHaspId);
			this.Controls.Add(this.groHASPType);
			this.Controls.Add(this.labCode);
			this.Controls.Add(this.texCode);
			this.Controls.Add(this.labAnswer);
			this.Controls.Add(this.butRegister);
			this.Controls.Add(this.butClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegistrationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Aktualizace klíče HASP";
			this.groHASPType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zobrazí číslo klíče HASP, nebo že klíč nebyl nalezen
		/// </summary>
		private void ShowHaspId()
		{
			int haspId = LicenceManager.GetHaspId();
			// A value of -1 from GetHaspId is shown as "key not found" instead of a number.
			labHaspId.Text = (haspId == -1) ? "klíč nebyl nalezen" : haspId.ToString();
		}

		/// <summary>
		/// Only radLocal is wired to this handler, which is enough because choosing Network
		/// unchecks radLocal. The type is stored before the number is read, so ShowHaspId queries
		/// the newly selected key.
		/// </summary>
		private void radHASPType_CheckedChanged(object sender, EventArgs e)
		{
			LicenceManager.HASPType = radLocal.Checked ? LicenceManager.HASPTypeEnum.Local : LicenceManager.HASPTypeEnum.Network;
			ShowHaspId();
		}

		/// <summary>
		/// Předá registrační kód správci licence a zobrazí jeho odpověď
		/// </summary>
		private void butRegister_Click(object sender, EventArgs e)
		{
			// A null or empty answer counts as rejection; any other answer is shown inside the
			// success message.
			string answer = LicenceManager.SetLicenceCode(texCode.Text.Trim());
			labAnswer.Text = string.IsNullOrEmpty(answer)
				? "Registrační kód nebyl přijat."
				: "Klíč HASP byl aktualizován (" + answer + ").";
		}
	}
}
