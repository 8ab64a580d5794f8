/*
 * A fixed-size dialog that shows the program title, version, a warning text and a licence text.
 * The constructor first builds the controls through InitializeComponent and then fills the
 * caption, the title label and the version label from MyAssembly. The caller can change the
 * warning and set the licence through two properties before showing the dialog. The OK button is
 * both AcceptButton and CancelButton, so Enter and Esc close it the same way, with
 * DialogResult.OK.
 */
using System.Windows.Forms;
using GALMEZA.Library;

namespace GALMEZA.Forms
{
    /// <summary>
    ///     Dialog s informacemi o programu a s popisem licence.
    /// </summary>
    public class frmAboutFormWithLicence : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label labWarning;
        private System.Windows.Forms.Label labLicence;
        private System.Windows.Forms.TextBox txtLicence;
        private System.Windows.Forms.Button butOk;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Konstruktor formuláře; doplní název a verzi programu.
        /// </summary>
        public frmAboutFormWithLicence()
        {
            // InitializeComponent has to run first, because the lines below write into labels that
            // only exist after it.
            InitializeComponent();

            string title = MyAssembly.GetAssemblyTitle();
            // This caption replaces the designer's plain "O aplikaci" with the same words followed
            // by the assembly title.
            Text = string.Format("O aplikaci {0}", title);
            labTitle.Text = title;
            labVersion.Text = string.Format("Verze {0}", MyAssembly.GetAssemblyVersion());
        }

        /// <summary>
        ///     Text upozornění zobrazený pod verzí programu.
        /// </summary>
        public string WarningText
        {
            get { return labWarning.Text; }
            set { labWarning.Text = value; }
        }

        /// <summary>
        ///     Popis licence zobrazený v textovém poli.
        /// </summary>
        public string Licence
        {
            // The licence can only be set; the box is read-only and multiline with a vertical
            // scroll bar, so a long text scrolls.
            set { txtLicence.Text = value; }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labTitle = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.labWarning = new System.Windows.Forms.Label();
            this.labLicence = new System.Windows.Forms.Label();
            this.txtLicence = new System.Windows.Forms.TextBox();
            this.butOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labTitle.Location = new System.Drawing.Point(12, 12);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(536, 20);
            this.labTitle.TabIndex = 0;
            // 
            // labVersion
            // 
            this.labVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labVersion.Location = new System.Drawing.Point(12, 36);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(536, 16);
            this.labVersion.TabIndex = 1;
            // 
            // labWarning
            // 
            this.labWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labWarning.Location = new System.Drawing.Point(12, 60);
            this.labWarning.Name = "labWarning";
            this.labWarning.Size = new System.Drawing.Size(536, 300);
            this.labWarning.TabIndex = 2;
            this.labWarning.Text = "Upozornění: Tento počítačový program je chráněn autorským zákonem a mezinárodními smlouvami. " +
                "Neoprávněné kopírování nebo šíření tohoto programu nebo jeho části se může stát předmětem " +
                "občanskoprávního i trestního postihu.";
            // 
            // labLicence
            // 
            this.labLicence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labLicence.Location = new System.Drawing.Point(12, 364);
            this.labLicence.Name = "labLicence";
            this.labLicence.Size = new System.Drawing.Size(120, 16);
            this.labLicence.TabIndex = 3;
            this.labLicence.Text = "Licence :";
            // 
            // txtLicence
            // 
            this.txtLicence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicence.Location = new System.Drawing.Point(12, 382);
            this.txtLicence.Multiline = true;
            this.txtLicence.Name = "txtLicence";
            this.txtLicence.ReadOnly = true;
            this.txtLicence.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLicence.Size = new System.Drawing.Size(536, 88);
            this.txtLicence.TabIndex = 4;
            this.txtLicence.TabStop = false;
            // 
            // butOk
            // 
            this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOk.Location = new System.Drawing.Point(476, 480);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(72, 24);
            this.butOk.TabIndex = 5;
            this.butOk.Text = "&Ok";
            // 
            // frmAboutFormWithLicence
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butOk;
            this.ClientSize = new System.Drawing.Size(560, 512);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.labWarning);
            this.Controls.Add(this.labLicence);
            this.Controls.Add(this.txtLicence);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAboutFormWithLicence";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O aplikaci";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
