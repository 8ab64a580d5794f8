/*
 * Compresses a chosen file into another file with the C1Zip stream format, or expands such a file
 * back, from a small dialog. The static Compress and Decompress methods do all the file work and
 * can be called without the form. The Compress and Decompress buttons pass them to RunJob along
 * with the paths typed or picked into the two text boxes. RunJob shows the wait cursor, reports
 * any exception in a message box, and confirms success otherwise. The Close button is the form's
 * CancelButton, so it and Esc close the form when it is shown with ShowDialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using C1.C1Zip;

namespace GALMEZA.Forms
{
    /// <summary>
    ///     Utilita pro komprimaci a dekomprimaci datových souborů (stejný formát jako
    ///     komprimované soubory projektů).
    /// </summary>
    public class frmZIPTool : System.Windows.Forms.Form
    {
        /// <summary>
        ///     Filtr souborů pro dialogy.
        /// </summary>
        private const string FileFilter =
            "Datové soubory Symos'97 (*.s97;*.sre;*.psc)|*.s97;*.sre;*.psc|Soubor Xml (*.xml)|*.xml|Všechny soubory (*.*)|*.*";

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSourceFile;
        private System.Windows.Forms.TextBox txtTargetFile;
        private System.Windows.Forms.Button butSourceFile;
        private System.Windows.Forms.Button butTargetFile;
        private System.Windows.Forms.Button butCompress;
        private System.Windows.Forms.Button butDecompress;
        private System.Windows.Forms.Button butClose;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Konstruktor formuláře.
        /// </summary>
        public frmZIPTool()
        {
            InitializeComponent();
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSourceFile = new System.Windows.Forms.TextBox();
            this.txtTargetFile = new System.Windows.Forms.TextBox();
            this.butSourceFile = new System.Windows.Forms.Button();
            this.butTargetFile = new System.Windows.Forms.Button();
            this.butCompress = new System.Windows.Forms.Button();
            this.butDecompress = new System.Windows.Forms.Button();
            this.butClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Zdrojový soubor :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtSourceFile
            // 
            this.txtSourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSourceFile.Location = new System.Drawing.Point(136, 12);
            this.txtSourceFile.Name = "txtSourceFile";
            this.txtSourceFile.Size = new System.Drawing.Size(288, 20);
            this.txtSourceFile.TabIndex = 1;
            // 
            // butSourceFile
            // 
            this.butSourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSourceFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSourceFile.Location = new System.Drawing.Point(432, 11);
            this.butSourceFile.Name = "butSourceFile";
            this.butSourceFile.Size = new System.Drawing.Size(32, 22);
            this.butSourceFile.TabIndex = 2;
            this.butSourceFile.Text = "...";
            this.butSourceFile.Click += new System.EventHandler(this.butSourceFile_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Cílový soubor :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtTargetFile
            // 
            this.txtTargetFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTargetFile.Location = new System.Drawing.Point(136, 40);
            this.txtTargetFile.Name = "txtTargetFile";
            this.txtTargetFile.Size = new System.Drawing.Size(288, 20);
            this.txtTargetFile.TabIndex = 4;
            // 
            // butTargetFile
            // 
            this.butTargetFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butTargetFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butTargetFile.Location = new System.Drawing.Point(432, 39);
            this.butTargetFile.Name = "butTargetFile";
            this.butTargetFile.Size = new System.Drawing.Size(32, 22);
            this.butTargetFile.TabIndex = 5;
            this.butTargetFile.Text = "...";
            this.butTargetFile.Click += new System.EventHandler(this.butTargetFile_Click);
            // 
            // butCompress
            // 
            this.butCompress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCompress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCompress.Location = new System.Drawing.Point(216, 80);
            this.butCompress.Name = "butCompress";
            this.butCompress.Size = new System.Drawing.Size(80, 24);
            this.butCompress.TabIndex = 6;
            this.butCompress.Text = "&Zabalit";
            this.butCompress.Click += new System.EventHandler(this.butCompress_Click);
            // 
            // butDecompress
            // 
            this.butDecompress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butDecompress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butDecompress.Location = new System.Drawing.Point(300, 80);
            this.butDecompress.Name = "butDecompress";
            this.butDecompress.Size = new System.Drawing.Size(80, 24);
            this.butDecompress.TabIndex = 7;
            this.butDecompress.Text = "&Rozbalit";
            this.butDecompress.Click += new System.EventHandler(this.butDecompress_Click);
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butClose.Location = new System.Drawing.Point(384, 80);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(80, 24);
            this.butClose.TabIndex = 8;
            this.butClose.Text = "Za&vřít";
            // 
            // frmZIPTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(472, 112);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSourceFile);
            this.Controls.Add(this.butSourceFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTargetFile);
            this.Controls.Add(this.butTargetFile);
            this.Controls.Add(this.butCompress);
            this.Controls.Add(this.butDecompress);
            this.Controls.Add(this.butClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 148);
            this.Name = "frmZIPTool";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Komprimace a dekomprimace souborů";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        ///     Zkomprimuje soubor do tvaru, v jakém se ukládají komprimované projekty.
        /// </summary>
        /// <param name="src">Zdrojový (nekomprimovaný) soubor</param>
        /// <param name="dst">Cílový soubor (přepíše se)</param>
        public static void Compress(string src, string dst)
        {
            // The source is opened before the target, so a missing or locked source throws before
            // the target is created or truncated. FileMode.Create replaces an existing target.
            using (FileStream fsRead = new FileStream(src, FileMode.Open, FileAccess.Read))
            using (FileStream fsWrite = new FileStream(dst, FileMode.Create))
            {
                // The compressor writes into fsWrite, and the whole source is copied through it in
                // one pass.
                C1ZStreamWriter zsWrite = new C1ZStreamWriter(fsWrite);
                fsRead.CopyTo(zsWrite);
                // Close runs while fsWrite is still open, so the compressed data the writer still
                // holds can reach the file before the using block disposes the stream.
                zsWrite.Close();
            }
        }

        /// <summary>
        ///     Rozbalí komprimovaný soubor do původní podoby.
        /// </summary>
        /// <param name="src">Zdrojový (komprimovaný) soubor</param>
        /// <param name="dst">Cílový soubor (přepíše se)</param>
        public static void Decompress(string src, string dst)
        {
            using (FileStream fsRead = new FileStream(src, FileMode.Open, FileAccess.Read))
            {
                // The reader decompresses from fsRead as it is read. The target is created only
                // after the source opened, so a bad source path leaves an existing target
                // untouched.
                C1ZStreamReader zsRead = new C1ZStreamReader(fsRead);
                using (FileStream fsWrite = new FileStream(dst, FileMode.Create))
                    zsRead.CopyTo(fsWrite);
                zsRead.Close();
            }
        }

        /// <summary>
        ///     Spustí komprimaci nebo dekomprimaci; chyba se jen oznámí uživateli.
        /// </summary>
        private void RunJob(Action<string, string> job, string doneText)
        {
            // The cursor is reset on both paths before the message box, so the box never appears
            // under the wait cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                // An empty text box gives an empty path, and FileStream rejects that with an
                // ArgumentException, which is reported below like any other failure.
                job(txtSourceFile.Text, txtTargetFile.Text);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // The early return skips the success message, so exactly one message box follows
                // each job.
                MessageBox.Show(this, ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor = Cursors.Default;
            // The form's own caption is used as the title of the success message.
            MessageBox.Show(this, doneText, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void butSourceFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // Both file dialogs share the same filter, so a compressed .s97/.sre/.psc file and
                // its plain counterpart can be picked with the same choices.
                dlg.Filter = FileFilter;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtSourceFile.Text = dlg.FileName;
            }
        }

        private void butTargetFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = FileFilter;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtTargetFile.Text = dlg.FileName;
            }
        }

        private void butCompress_Click(object sender, EventArgs e)
        {
            // Compress is passed as an Action<string, string>, so RunJob calls it with the source
            // path first and the target path second.
            RunJob(Compress, "Soubor byl zkomprimován.");
        }

        private void butDecompress_Click(object sender, EventArgs e)
        {
            // Decompress has the same parameter order, so the source text box must name the
            // compressed file here.
            RunJob(Decompress, "Soubor byl rozbalen.");
        }
    }
}
