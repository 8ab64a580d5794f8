/*
 * A dialog that tells the user a newer program version exists. The constructor builds the controls
 * and then writes the program title and both versions into the info label. The link calls
 * MyAssembly.ShowAppInfoOnWEB and leaves the dialog open. After ShowDialog returns, the caller
 * reads NoQuestionVersion to learn whether the check box was ticked. OK is both AcceptButton and
 * CancelButton, so every way of closing it through the keyboard gives DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Library;

namespace GALMEZA.Forms
{
    /// <summary>
    ///     Dialog oznamující, že je k dispozici novější verze programu.
    /// </summary>
    public class frmNewVersionDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.LinkLabel lnkWeb;
        private System.Windows.Forms.CheckBox chkNoQuestion;
        private System.Windows.Forms.Button butOk;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Konstruktor formuláře.
        /// </summary>
        /// <param name="current">Verze spuštěného programu</param>
        /// <param name="newVersion">Nově vydaná verze</param>
        public frmNewVersionDialog(Version current, Version newVersion)
        {
            // labInfo is created here, so the text below can only be set after this call.
            InitializeComponent();

            labInfo.Text = string.Format("Byla vydána nová verze programu {0}.\r\n\r\nPoužívaná verze: {1}\r\nNová verze: {2}",
                MyAssembly.GetAssemblyTitle(), current, newVersion);
        }

        /// <summary>
        ///     Uživatel si nepřeje být na tuto verzi znovu upozorňován.
        /// </summary>
        public bool NoQuestionVersion
        {
            // This reads the check box state at the moment of the call, so read it after
            // ShowDialog returns and before the form is disposed.
            get { return chkNoQuestion.Checked; }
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
            this.labInfo = new System.Windows.Forms.Label();
            this.lnkWeb = new System.Windows.Forms.LinkLabel();
            this.chkNoQuestion = new System.Windows.Forms.CheckBox();
            this.butOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labInfo
            // 
            this.labInfo.Location = new System.Drawing.Point(12, 12);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(376, 64);
            this.labInfo.TabIndex = 0;
            // 
            // lnkWeb
            // 
            this.lnkWeb.Location = new System.Drawing.Point(12, 84);
            this.lnkWeb.Name = "lnkWeb";
            this.lnkWeb.Size = new System.Drawing.Size(376, 16);
            this.lnkWeb.TabIndex = 1;
            this.lnkWeb.TabStop = true;
            this.lnkWeb.Text = "Informace o nové verzi programu na WEBu";
            this.lnkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWeb_LinkClicked);
            // 
            // chkNoQuestion
            // 
            this.chkNoQuestion.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkNoQuestion.Location = new System.Drawing.Point(12, 112);
            this.chkNoQuestion.Name = "chkNoQuestion";
            this.chkNoQuestion.Size = new System.Drawing.Size(260, 20);
            this.chkNoQuestion.TabIndex = 2;
            this.chkNoQuestion.Text = "Na tuto verzi se již neptat";
            // 
            // butOk
            // 
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOk.Location = new System.Drawing.Point(316, 140);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(72, 24);
            this.butOk.TabIndex = 3;
            this.butOk.Text = "&Ok";
            // 
            // frmNewVersionDialog
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butOk;
            this.ClientSize = new System.Drawing.Size(400, 176);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.lnkWeb);
            this.Controls.Add(this.chkNoQuestion);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewVersionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nová verze programu";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        ///     Zobrazí informace o programu na WEBu.
        /// </summary>
        private void lnkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicking the link does not set DialogResult, so the dialog stays open.
            MyAssembly.ShowAppInfoOnWEB();
        }
    }
}
