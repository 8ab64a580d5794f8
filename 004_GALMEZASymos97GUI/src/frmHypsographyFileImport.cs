/*
 * Converts a text elevation grid into a binary grid file chosen by the user. Two C1 commands open
 * file dialogs that fill the input and output text boxes, and a third builds the output path from
 * the input path; it is enabled only while the input box is non-empty. OK runs
 * Go_ImportFromTXTFileToBINFile, which picks a reader from the first word of the input file. Both
 * readers write the same binary layout: a fixed header followed by one Int16 per grid cell. On
 * success binFileName receives the output path and the form closes; on failure binFileName is
 * emptied and the form stays open.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

using C1.Win.C1Command;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for frmHypsographyFileImport.
	/// </summary>
	public class frmHypsographyFileImport : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Result of the dialog, public so code outside the form can read it; butOk_Click sets it
        /// to the output path only after a successful conversion and to String.Empty after any
        /// failure.
        /// </summary>
        public string binFileName = String.Empty;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
		private C1.Win.C1Command.C1Command c1CommandTXTFILE;
        /// <summary>
        /// Starts disabled and is switched by txtTXTHypsographyFile_TextChanged, so it can only run
        /// while an input path has been entered.
        /// </summary>
        private C1.Win.C1Command.C1Command c1CommandUSEName;
        private C1.Win.C1Command.C1Command c1CommandBINFile;
        /// <summary>
        /// Output path; the conversion reads it directly, and FileMode.Create truncates the file if
        /// it already exists.
        /// </summary>
        private System.Windows.Forms.TextBox txtBINHypsographyFile;
        private System.Windows.Forms.TextBox txtTXTHypsographyFile;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Command.C1ToolBar c1ToolBar2;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1CommandLink HypsographyFileOpen;
        /// <summary>
        /// Hidden until a reader has parsed the header; it then counts one step per grid row.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;

		public frmHypsographyFileImport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmHypsographyFileImport));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBINHypsographyFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTXTHypsographyFile = new System.Windows.Forms.TextBox();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1CommandTXTFILE = new C1.Win.C1Command.C1Command();
            this.c1CommandUSEName = new C1.Win.C1Command.C1Command();
            this.c1CommandBINFile = new C1.Win.C1Command.C1Command();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1ToolBar2 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.HypsographyFileOpen = new C1.Win.C1Command.C1CommandLink();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOk
            // 
            this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOk.Location = new System.Drawing.Point(280, 112);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(72, 24);
            this.butOk.TabIndex = 8;
            this.butOk.Text = "&Ok";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCancel.Location = new System.Drawing.Point(368, 112);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(72, 24);
            this.butCancel.TabIndex = 7;
            this.butCancel.Text = "&Storno";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(168, 16);
            this.label4.TabIndex = 20;
            this.label4.Text = "Binární soubor s výškopisem :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBINHypsographyFile
            // 
            this.txtBINHypsographyFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBINHypsographyFile.Location = new System.Drawing.Point(184, 52);
            this.txtBINHypsographyFile.Name = "txtBINHypsographyFile";
            this.txtBINHypsographyFile.Size = new System.Drawing.Size(208, 20);
            this.txtBINHypsographyFile.TabIndex = 19;
            this.txtBINHypsographyFile.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "Textový soubor s výškopisem :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtTXTHypsographyFile
            // 
            this.txtTXTHypsographyFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTXTHypsographyFile.Location = new System.Drawing.Point(184, 20);
            this.txtTXTHypsographyFile.Name = "txtTXTHypsographyFile";
            this.txtTXTHypsographyFile.Size = new System.Drawing.Size(208, 20);
            this.txtTXTHypsographyFile.TabIndex = 17;
            this.txtTXTHypsographyFile.Text = "";
            this.txtTXTHypsographyFile.TextChanged += new System.EventHandler(this.txtTXTHypsographyFile_TextChanged);
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1CommandTXTFILE);
            this.c1CommandHolder1.Commands.Add(this.c1CommandUSEName);
            this.c1CommandHolder1.Commands.Add(this.c1CommandBINFile);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1CommandTXTFILE
            // 
            this.c1CommandTXTFILE.Icon = ((System.Drawing.Icon)(resources.GetObject("c1CommandTXTFILE.Icon")));
            this.c1CommandTXTFILE.Name = "c1CommandTXTFILE";
            this.c1CommandTXTFILE.Text = "Přiřadit textový soubor s výškopisem";
            this.c1CommandTXTFILE.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandTXTFILE_Click);
            // 
            // c1CommandUSEName
            // 
            this.c1CommandUSEName.Enabled = false;
            this.c1CommandUSEName.Icon = ((System.Drawing.Icon)(resources.GetObject("c1CommandUSEName.Icon")));
            this.c1CommandUSEName.Name = "c1CommandUSEName";
            this.c1CommandUSEName.Text = "Použít jméno souboru";
            this.c1CommandUSEName.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandUSEName_Click);
            // 
            // c1CommandBINFile
            // 
            this.c1CommandBINFile.Icon = ((System.Drawing.Icon)(resources.GetObject("c1CommandBINFile.Icon")));
            this.c1CommandBINFile.Name = "c1CommandBINFile";
            this.c1CommandBINFile.Text = "Přiřadit binární soubor s výškopisem";
            this.c1CommandBINFile.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandBINFile_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.c1ToolBar2);
            this.panel1.Location = new System.Drawing.Point(400, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(48, 24);
            this.panel1.TabIndex = 23;
            // 
            // c1ToolBar2
            // 
            this.c1ToolBar2.CommandHolder = null;
            this.c1ToolBar2.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink1,
            this.c1CommandLink2});
            this.c1ToolBar2.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar2.Movable = false;
            this.c1ToolBar2.Name = "c1ToolBar2";
            this.c1ToolBar2.Size = new System.Drawing.Size(48, 24);
            this.c1ToolBar2.Text = "c1ToolBar1";
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.Command = this.c1CommandTXTFILE;
            this.c1CommandLink1.Text = "Přiřadit binární soubor s výškopisem";
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.c1CommandUSEName;
            this.c1CommandLink2.SortOrder = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.c1ToolBar1);
            this.panel2.Location = new System.Drawing.Point(400, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(24, 24);
            this.panel2.TabIndex = 24;
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.CommandHolder = null;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.HypsographyFileOpen});
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(24, 24);
            this.c1ToolBar1.Text = "c1ToolBar1";
            // 
            // HypsographyFileOpen
            // 
            this.HypsographyFileOpen.Command = this.c1CommandBINFile;
            this.HypsographyFileOpen.Text = "Přiřadit binární soubor s výškopisem";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(16, 88);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(424, 16);
            this.progressBar1.TabIndex = 25;
            this.progressBar1.Visible = false;
            // 
            // frmHypsographyFileImport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(456, 142);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtBINHypsographyFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTXTHypsographyFile);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.MinimumSize = new System.Drawing.Size(464, 176);
            this.Name = "frmHypsographyFileImport";
            this.Text = "Převod textového souboru s výškopisem";
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Only copies the chosen path into the input box; the file is opened later, in the
        /// conversion. Setting Text raises TextChanged, which enables the command that builds the
        /// output name.
        /// </summary>
        private void c1CommandTXTFILE_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Soubor ve formátu Symos'97 v.2003 (*.txt)|*.txt|Soubor ve formátu Symos'97 v.2003 (*.grd)|*.grd|Všechny soubory (*.*)|*.*";
            dlg.FilterIndex = 0;
            dlg.CheckPathExists = true;
            dlg.RestoreDirectory = false;
            dlg.ValidateNames = true;
            if (dlg.ShowDialog(this) == DialogResult.OK) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                try {
                    txtTXTHypsographyFile.Text = dlg.FileName;
                } catch (Exception ex) {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Only records the chosen output path; nothing is created or checked for overwriting until
        /// OK is pressed.
        /// </summary>
        private void c1CommandBINFile_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Binární soubor ve formátu Symos'97 v.2003 (*.bin)|*.bin|Všechny soubory (*.*)|*.*";
            dlg.FilterIndex = 0;
            dlg.CheckPathExists = false;
            dlg.RestoreDirectory = false;
            dlg.ValidateNames = true;
            if (dlg.ShowDialog(this) == DialogResult.OK) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                try {
                    txtBINHypsographyFile.Text = dlg.FileName;
                } catch (Exception ex) {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces everything from the last '.' with ".bin". For example, "dem.txt" becomes
        /// "dem.bin" and "dem.grid.txt" becomes "dem.grid.bin"; a name with no dot, such as "dem",
        /// becomes "dem.bin".
        /// </summary>
        private void c1CommandUSEName_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (txtTXTHypsographyFile.Text != String.Empty) {
                if (txtTXTHypsographyFile.Text.LastIndexOf('.') != -1) {
                    txtBINHypsographyFile.Text = txtTXTHypsographyFile.Text.Substring(0, txtTXTHypsographyFile.Text.LastIndexOf('.')) + ".bin";
                } else {
                    txtBINHypsographyFile.Text = txtTXTHypsographyFile.Text + ".bin";
                }
            }
        }

        /// <summary>
        /// Keeps the name-building command usable only while there is an input path to derive from.
        /// </summary>
        private void txtTXTHypsographyFile_TextChanged(object sender, EventArgs e)
        {
            if (txtTXTHypsographyFile.Text != String.Empty) {
                c1CommandUSEName.Enabled = true;
            } else {
                c1CommandUSEName.Enabled = false;
            }
        }

        /// <summary>
        /// Returns false without writing anything if the input file is missing, or if the overwrite
        /// prompt is answered with anything other than Yes (No and Cancel both abort). It also
        /// returns false if the first word matches neither known format. Exceptions rethrown by
        /// either reader land in the catch below, so any failure during conversion ends with the
        /// cannot-open message.
        /// </summary>
        bool Go_ImportFromTXTFileToBINFile()
        {
            bool bOK = false;
            // Kontrola jestli existuje vstupni soubor
            if (!File.Exists(this.txtTXTHypsographyFile.Text)) {
                MessageBox.Show("Vstupní soubor s maticí výškopisu nenalezen !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return bOK;
            }

            //Kontrola jestli existuje vystupni soubor
            if (File.Exists(this.txtBINHypsographyFile.Text))
            {
                //vystupni soubor existuje, je treba zadat potvrzeni o prepsani
                if (MessageBox.Show("Výstupní soubor pro převod výškopisu již existuje. \nPřepsat ?", "Upozornění", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return bOK;
            }
            // Zjišteni typu importovaného souboru
            try {
                StreamReader sr = File.OpenText(this.txtTXTHypsographyFile.Text);
                // Split limit 2 isolates the text before the first space, e.g. "ncols 4" gives
                // "ncols". An empty file makes ReadLine return null, so Split throws and the catch
                // handles it.
                string[] sLine = sr.ReadLine().Split(" ".ToCharArray(), 2);
                sr.Close();
                if (sLine.Length > 0) {
                    // Lowercasing makes the test case-insensitive, so "NCOLS" and "DSAA" both
                    // match.
                    if (sLine[0].ToLower().Contains("ncols")) {
                        // jedna se o soubor ve formátu ESRI
                        bOK = ImportFromESRIFile(this.txtTXTHypsographyFile.Text);
                    } else if (sLine[0].ToLower().Contains("dsaa")) {
                        // jedna se o soubor ve formátu SURFER
                        bOK = ImportFromSURFFile(this.txtTXTHypsographyFile.Text);
                    }
                }
            } catch {
                MessageBox.Show("Vstupní soubor s maticí výškopisu nelze otevřít !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return bOK;
            }
            return bOK;
        }

        /// <summary>
        /// Expects six header lines in fixed order: columns, rows, x corner, y corner, cell size
        /// and no-data value. Each line is split into a keyword and the rest, and only the rest is
        /// used. The data lines that follow are written in file order.
        /// </summary>
        bool ImportFromESRIFile(string fileName)
        {

            //Otevreni vstupniho souboru
            StreamReader srIN;
            try {
                srIN = File.OpenText(fileName);
            } catch {
                MessageBox.Show("Vstupní soubor s maticí výškopisu nelze otevřít !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // nacteni vlastnich dat ze souboru
            string sLine;
            char[] sep = " ".ToCharArray();
            string[] ncols, nrows, xllcorner, yllcorner, cellsize, nodata_value;
            try {
                sLine = srIN.ReadLine();
                // Because the limit is 2, padding between keyword and value stays in element [1];
                // "ncols     4" gives "     4", which Trim reduces to "4". A header line without a
                // space leaves no element [1], which fails later inside the outer try.
                ncols = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                nrows = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                xllcorner = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                yllcorner = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                cellsize = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                nodata_value = sLine.Split(sep, 2);
            } catch {
                MessageBox.Show("Chyba při načtení hlavičky !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srIN.Close();
                return false;
            }

            //Otevreni vystupniho souboru
            FileStream fsOUT;
            try {
                // FileMode.Create replaces an existing file, which is why the overwrite prompt
                // comes first.
                fsOUT = new FileStream(this.txtBINHypsographyFile.Text, FileMode.Create);
            } catch {
                MessageBox.Show("Výstupní soubor pro převod výškopisu nelze otevřít !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srIN.Close();
                return false;
            }

            // Any exception from here on, such as a non-numeric header value or a short data row,
            // closes both files and is rethrown to Go_ImportFromTXTFileToBINFile.
            try {
            // Header layout written by BinaryWriter in little-endian order: Int16 0, Int32
            // columns, Int32 rows, double x, double y, double cell size, Int16 no-data, totalling
            // 36 bytes.
            BinaryWriter binWriter = new BinaryWriter(fsOUT);

            // Zapis hlavicky do bin souboru
            binWriter.Write(Convert.ToInt16(0)); //pocatek souboru
            binWriter.Write(Convert.ToInt32(ncols[1].Trim()));
            binWriter.Write(Convert.ToInt32(nrows[1].Trim()));
            binWriter.Write(Convert.ToDouble(xllcorner[1].Trim(), NumberFormatInfo.InvariantInfo));
            binWriter.Write(Convert.ToDouble(yllcorner[1].Trim(), NumberFormatInfo.InvariantInfo));
            binWriter.Write(Convert.ToDouble(cellsize[1].Trim(), NumberFormatInfo.InvariantInfo));
            // The no-data value is parsed as a double and then cast, which drops the fraction, so
            // "-9999.0" is stored as -9999.
            binWriter.Write((Int16)Convert.ToDouble(nodata_value[1].Trim(), NumberFormatInfo.InvariantInfo));

            int NumberOfColumns = Convert.ToInt32(ncols[1].Trim());
            int NumberOfRows = Convert.ToInt32(nrows[1].Trim());

            // The loop runs on the UI thread, so Refresh after each step is what lets the bar
            // repaint.
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = NumberOfRows;
            progressBar1.Step = 1;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Nacteni dat z vstupniho souboru po radkach
            for (int i = 0; i < NumberOfRows; i++) {
                string[] row;
                try {
                    sLine = srIN.ReadLine();
                    // Splits on single spaces with no limit. Values beyond NumberOfColumns are
                    // ignored, while a row with fewer values throws in the inner loop and
                    // propagates through the outer catch. A missing line leaves sLine null and is
                    // caught here.
                    row = sLine.Split(sep);
                } catch {
                    MessageBox.Show("Chyba při načtení dat !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    srIN.Close();
                    fsOUT.Close();
                    return false;
                }
                for (int j = 0; j < NumberOfColumns; j++) {
                    // Each cell is truncated to Int16, so 312.7 is stored as 312.
                    binWriter.Write((Int16)Convert.ToDouble(row[j], NumberFormatInfo.InvariantInfo));
                }
                progressBar1.PerformStep();
                this.Refresh();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            srIN.Close();
            fsOUT.Close();
            return true;
            } catch {
                srIN.Close();
                fsOUT.Close();
                throw;
            }
        }

        /// <summary>
        /// Reads a header of five lines. The first line and the fifth line are consumed but not
        /// used; the second gives columns then rows, the third the x limits, and the fourth the y
        /// limits.
        /// </summary>
        bool ImportFromSURFFile(string fileName)
        {

            //Otevreni vstupniho souboru
            StreamReader srIN;
            try {
                srIN = File.OpenText(fileName);
            } catch {
                MessageBox.Show("Vstupní soubor s maticí výškopisu nelze otevřít !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // nacteni vlastnich dat ze souboru
            string sLine;
            char[] sep = " ".ToCharArray();
            string[] dimsLine, xLimLine, yLimLine;
            try {
                sLine = srIN.ReadLine();
                // The Split result is discarded; the call only advances the reader past the line.
                sLine.Split(sep, 1);
                sLine = srIN.ReadLine();
                dimsLine = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                xLimLine = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                yLimLine = sLine.Split(sep, 2);
                sLine = srIN.ReadLine();
                sLine.Split(sep, 2);
            } catch {
                MessageBox.Show("Chyba při načtení hlavičky !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srIN.Close();
                return false;
            }

            //Otevreni vystupniho souboru
            FileStream fsOUT;
            try {
                fsOUT = new FileStream(this.txtBINHypsographyFile.Text, FileMode.Create);
            } catch {
                MessageBox.Show("Výstupní soubor pro převod výškopisu nelze otevřít !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srIN.Close();
                return false;
            }

            // The grid limits are parsed as single-precision values in the invariant culture, so
            // '.' is the decimal separator.
            try {
            // Nacteni hodnot z hlavicky
            int NumberOfColumns = Convert.ToInt32(dimsLine[0].Trim());
            int NumberOfRows = Convert.ToInt32(dimsLine[1].Trim());
            float xULL = Convert.ToSingle(xLimLine[0].Trim(), NumberFormatInfo.InvariantInfo);
            float xLLL = Convert.ToSingle(xLimLine[1].Trim(), NumberFormatInfo.InvariantInfo);
            float yULL = Convert.ToSingle(yLimLine[0].Trim(), NumberFormatInfo.InvariantInfo);
            float yLLL = Convert.ToSingle(yLimLine[1].Trim(), NumberFormatInfo.InvariantInfo);

            // Requires equal point spacing on both axes, compared exactly as floats. For example,
            // x from 0 to 90 over 10 columns gives 10, and y from 0 to 40 over 5 rows gives 10, so
            // the check passes.
            if (((xLLL - xULL) / (NumberOfColumns - 1)) != ((yLLL - yULL) / (NumberOfRows - 1))) {
                MessageBox.Show(String.Format("Vzdálenosti mezi body na osách si neodpovídají (X : {0}, Y : {1}\n", (xLLL - xULL) / (NumberOfColumns - 1), (yLLL - yULL) / (NumberOfRows - 1)), "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srIN.Close();
                fsOUT.Close();
                return false;
            }

            // The cell size is taken from the x axis, which the check above has tied to the y
            // spacing.
            float CellSize = (xLLL - xULL) / (NumberOfColumns - 1);
            // The header read here carries no no-data value, so a fixed -9999 is written; it fits
            // in Int16.
            int NoDataValue = -9999;

            // Number of text lines per grid row, at ten values per line, rounded up: 25 columns
            // gives 2, then 3 because 25 % 10 is 5.
            int asciiLine=0;
            asciiLine = NumberOfColumns/10;
            if( (NumberOfColumns % 10) != 0 ) asciiLine++;

            BinaryWriter binWriter = new BinaryWriter(fsOUT);

            // Zapis hlavicky do bin souboru
            binWriter.Write(Convert.ToInt16(0));
            binWriter.Write(Convert.ToInt32(dimsLine[0].Trim()));
            binWriter.Write(Convert.ToInt32(dimsLine[1].Trim()));
            // The lower x and y limits are written in the slots that the ESRI reader fills with
            // the corner coordinates.
            binWriter.Write(Convert.ToDouble(xLimLine[0].Trim(), NumberFormatInfo.InvariantInfo));
            binWriter.Write(Convert.ToDouble(yLimLine[0].Trim(), NumberFormatInfo.InvariantInfo));
            binWriter.Write(Convert.ToDouble(CellSize, NumberFormatInfo.InvariantInfo));
            binWriter.Write((Int16)Convert.ToDouble(NoDataValue, NumberFormatInfo.InvariantInfo));

            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = NumberOfRows;
            progressBar1.Step = 1;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


            // Every row is buffered before writing, because rows are written in reverse order.
            List<string[]> vstupniPole = new List<string[]>();
            // Nacteni dat z vstupniho souboru po radkach
            for (int i = 0; i < NumberOfRows; i++) {
                // ReadLine returns null at end of file instead of throwing, so a short file leaves
                // null entries. These fail at Split in the second loop and propagate through the
                // outer catch.
                try {
                    string[] rows = new string[asciiLine];
                    for (int j = 0; j < asciiLine; j++) {
                        rows[j] = srIN.ReadLine();
                    }
                    vstupniPole.Add(rows);
                    // One extra line after each row's value lines is read and discarded. With 25
                    // columns, each row therefore spans 4 lines: 3 lines of values and 1 skipped
                    // line.
                    sLine = srIN.ReadLine();
                } catch {
                    MessageBox.Show("Chyba při načtení dat !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    srIN.Close();
                    fsOUT.Close();
                    return false;
                }
            }
            // Nacteni dat z vstupniho souboru po desitkach
            for (int i = 0; i < NumberOfRows; i++) {
                for (int j = 0; j < asciiLine; j++) {
                    int pocet = 10;
                    // Only the last line of a row holds fewer than ten values; with 25 columns the
                    // counts are 10, 10 and 5.
                    if (j == (asciiLine - 1) && (NumberOfColumns % 10) != 0)
                        pocet = NumberOfColumns % 10; 
                    // Writes the last buffered row first; with 3 rows the order written is rows 2,
                    // 1, 0.
                    sLine = vstupniPole[NumberOfRows - i - 1][j];
                    // Limiting the split to pocet parts means that any text after the expected
                    // values stays attached to the final part.
                    string[] row = sLine.Split(sep, pocet);
                    for (int k = 0; k < pocet; k++) {
                        binWriter.Write((Int16)Convert.ToDouble(row[k], NumberFormatInfo.InvariantInfo));
                    }
                }
                progressBar1.PerformStep();
                this.Refresh();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;

            srIN.Close();
            fsOUT.Close();
            return true;
            } catch {
                srIN.Close();
                fsOUT.Close();
                throw;
            }
        }

        /// <summary>
        /// An empty path shows its own message, and because ret stays false the general failure
        /// message follows it. On success the path is published through binFileName before Close,
        /// so it is set when the form shuts.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            bool ret = false;

            if (txtTXTHypsographyFile.Text == String.Empty)
            {
                MessageBox.Show("Nebylo zadáno jméno textového souboru s výškopisem !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (txtBINHypsographyFile.Text == String.Empty)
            {
                MessageBox.Show("Nebylo zadáno jméno binárního souboru s výškopisem !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // provede konverzi souboru
                ret = Go_ImportFromTXTFileToBINFile();
            }

            if (ret)
            {
                MessageBox.Show("Převod textového souboru dokončen.", "Informace", MessageBoxButtons.OK, MessageBoxIcon.Information);
                binFileName = txtBINHypsographyFile.Text;
                Close();
            }
            else
            {
                MessageBox.Show("Převod textového souboru se nezdařil !", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                binFileName = String.Empty;
            }
        }
	}
}
