/*
 * A tool window that converts an XML document with an XSL style into an output file. Three text
 * boxes hold the three paths. Each "..." button fills its box through SelectFile, which uses an
 * open dialog for the two inputs and a save dialog for the output, each with its own filter. The
 * Transformovat button passes the current texts to the static Transform method. Any exception from
 * Transform is shown in an error box, so the window stays usable after a failure. Because
 * Transform is public and static, other code can run the same conversion without opening the
 * window.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace GALMEZA.Forms
{
    /// <summary>
    ///     Utilita pro převod dokumentu XML pomocí stylu XSL na jiný formát.
    /// </summary>
    public class frmXSLTransformation : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtXmlFile;
        private System.Windows.Forms.TextBox txtXslFile;
        private System.Windows.Forms.TextBox txtOutFile;
        private System.Windows.Forms.Button butXmlFile;
        private System.Windows.Forms.Button butXslFile;
        private System.Windows.Forms.Button butOutFile;
        private System.Windows.Forms.Button butTransform;
        private System.Windows.Forms.Button butClose;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Konstruktor formuláře.
        /// </summary>
        public frmXSLTransformation()
        {
            // Besides the layout, InitializeComponent connects the Click handlers of the three
            // browse buttons and the Transformovat button.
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
            this.label3 = new System.Windows.Forms.Label();
            this.txtXmlFile = new System.Windows.Forms.TextBox();
            this.txtXslFile = new System.Windows.Forms.TextBox();
            this.txtOutFile = new System.Windows.Forms.TextBox();
            this.butXmlFile = new System.Windows.Forms.Button();
            this.butXslFile = new System.Windows.Forms.Button();
            this.butOutFile = new System.Windows.Forms.Button();
            this.butTransform = new System.Windows.Forms.Button();
            this.butClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Dokument XML :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXmlFile
            // 
            this.txtXmlFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXmlFile.Location = new System.Drawing.Point(136, 12);
            this.txtXmlFile.Name = "txtXmlFile";
            this.txtXmlFile.Size = new System.Drawing.Size(288, 20);
            this.txtXmlFile.TabIndex = 1;
            // 
            // butXmlFile
            // 
            this.butXmlFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butXmlFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butXmlFile.Location = new System.Drawing.Point(432, 11);
            this.butXmlFile.Name = "butXmlFile";
            this.butXmlFile.Size = new System.Drawing.Size(32, 22);
            this.butXmlFile.TabIndex = 2;
            this.butXmlFile.Text = "...";
            this.butXmlFile.Click += new System.EventHandler(this.butXmlFile_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Styl XSL :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXslFile
            // 
            this.txtXslFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXslFile.Location = new System.Drawing.Point(136, 40);
            this.txtXslFile.Name = "txtXslFile";
            this.txtXslFile.Size = new System.Drawing.Size(288, 20);
            this.txtXslFile.TabIndex = 4;
            // 
            // butXslFile
            // 
            this.butXslFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butXslFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butXslFile.Location = new System.Drawing.Point(432, 39);
            this.butXslFile.Name = "butXslFile";
            this.butXslFile.Size = new System.Drawing.Size(32, 22);
            this.butXslFile.TabIndex = 5;
            this.butXslFile.Text = "...";
            this.butXslFile.Click += new System.EventHandler(this.butXslFile_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Výstupní soubor :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtOutFile
            // 
            this.txtOutFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutFile.Location = new System.Drawing.Point(136, 68);
            this.txtOutFile.Name = "txtOutFile";
            this.txtOutFile.Size = new System.Drawing.Size(288, 20);
            this.txtOutFile.TabIndex = 7;
            // 
            // butOutFile
            // 
            this.butOutFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butOutFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOutFile.Location = new System.Drawing.Point(432, 67);
            this.butOutFile.Name = "butOutFile";
            this.butOutFile.Size = new System.Drawing.Size(32, 22);
            this.butOutFile.TabIndex = 8;
            this.butOutFile.Text = "...";
            this.butOutFile.Click += new System.EventHandler(this.butOutFile_Click);
            // 
            // butTransform
            // 
            this.butTransform.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butTransform.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butTransform.Location = new System.Drawing.Point(280, 112);
            this.butTransform.Name = "butTransform";
            this.butTransform.Size = new System.Drawing.Size(96, 24);
            this.butTransform.TabIndex = 9;
            this.butTransform.Text = "&Transformovat";
            this.butTransform.Click += new System.EventHandler(this.butTransform_Click);
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butClose.Location = new System.Drawing.Point(384, 112);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(80, 24);
            this.butClose.TabIndex = 10;
            this.butClose.Text = "&Zavřít";
            // 
            // frmXSLTransformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(472, 144);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtXmlFile);
            this.Controls.Add(this.butXmlFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtXslFile);
            this.Controls.Add(this.butXslFile);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtOutFile);
            this.Controls.Add(this.butOutFile);
            this.Controls.Add(this.butTransform);
            this.Controls.Add(this.butClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 180);
            this.Name = "frmXSLTransformation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XSL Transformace";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        ///     Převede dokument XML pomocí stylu XSL do výstupního souboru.
        /// </summary>
        /// <param name="xmlFile">Vstupní dokument XML</param>
        /// <param name="xslFile">Styl XSL</param>
        /// <param name="outFile">Výstupní soubor (přepíše se)</param>
        public static void Transform(string xmlFile, string xslFile, string outFile)
        {
            // A new XslCompiledTransform is made on every call, so the style file is read and
            // compiled again each time and nothing is kept between calls.
            XslCompiledTransform xslt = new XslCompiledTransform();
            // Load compiles the style. A missing file or an invalid style throws here, before the
            // output file is opened.
            xslt.Load(xslFile);
            // The input is read by its path and the result is written to outFile, which replaces
            // an existing file. Exceptions are not caught here and go to the caller.
            xslt.Transform(xmlFile, outFile);
        }

        /// <summary>
        ///     Nabídne dialog pro výběr souboru a vybrané jméno vloží do textového pole.
        /// </summary>
        private void SelectFile(TextBox textBox, FileDialog dlg, string filter)
        {
            // The using block disposes the dialog that was passed in, so each caller creates a new
            // instance and must not reuse it.
            using (dlg)
            {
                dlg.Filter = filter;
                // The form is passed as the owner, so the dialog is modal to it. If the user
                // cancels, the text box keeps its old text.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    textBox.Text = dlg.FileName;
            }
        }

        private void butXmlFile_Click(object sender, EventArgs e)
        {
            // The filter is a list of description|pattern pairs, and the first pair is the one
            // selected at first.
            SelectFile(txtXmlFile, new OpenFileDialog(), "Dokument XML (*.xml)|*.xml|Všechny soubory (*.*)|*.*");
        }

        private void butXslFile_Click(object sender, EventArgs e)
        {
            SelectFile(txtXslFile, new OpenFileDialog(), "Styl XSL (*.xsl;*.xslt)|*.xsl;*.xslt|Všechny soubory (*.*)|*.*");
        }

        private void butOutFile_Click(object sender, EventArgs e)
        {
            // Here HTML is the first pair, so it is the format offered first for the output.
            SelectFile(txtOutFile, new SaveFileDialog(),
                "Dokument HTML (*.html)|*.html|Dokument XML (*.xml)|*.xml|Textový soubor (*.txt)|*.txt|Všechny soubory (*.*)|*.*");
        }

        /// <summary>
        ///     Provede transformaci; chyba se jen oznámí uživateli.
        /// </summary>
        private void butTransform_Click(object sender, EventArgs e)
        {
            // The transformation runs on the UI thread, so the wait cursor stays on until it
            // returns.
            Cursor = Cursors.WaitCursor;
            try
            {
                Transform(txtXmlFile.Text, txtXslFile.Text, txtOutFile.Text);
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box, so the error is not shown under the
                // wait cursor. The return skips the success message. An empty or wrong path also
                // ends up here.
                Cursor = Cursors.Default;
                MessageBox.Show(this, ex.Message, "Chyba při transformaci", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor = Cursors.Default;
            // The success message uses the form's caption as its title.
            MessageBox.Show(this, "Transformace dokumentu byla dokončena.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
