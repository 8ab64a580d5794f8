/*
 * Dialog that edits a wind rose's description and its number of directions (4, 8, 12, 16, 24 or
 * 36). On Load, RefreshData copies the wind rose into the radio buttons and text box and then
 * disables OK. Any later edit to the text or a radio button enables OK again. OK writes the
 * description and the checked count back into the same WindRose object given to the constructor,
 * sets DialogResult.OK and closes. Storno only returns Cancel and leaves the object untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Zobrazeni a editace vetrne ruzice.
	/// </summary>
	public class frmWindRoseEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// The wind rose is edited in place. It is null when the designer constructor is used; the
		/// dialog then shows defaults and OK changes nothing.
		/// </summary>
		private GALMEZA.Symos97.Base.WindRose m_WindRose;

		private System.Windows.Forms.RadioButton radDirectionCount4;
		private System.Windows.Forms.GroupBox groDirectionCount;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.PictureBox picWarning;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private C1.Win.C1Input.C1TextBox texDescription;
		private System.Windows.Forms.RadioButton radDirectionCount8;
		private System.Windows.Forms.RadioButton radDirectionCount12;
		private System.Windows.Forms.RadioButton radDirectionCount16;
    private System.Windows.Forms.RadioButton radDirectionCount36;
    private System.Windows.Forms.RadioButton radDirectionCount24;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Konstruktor pouzivany pri tvorbe formulare designerem
		/// </summary>
		public frmWindRoseEdit()				
		{
			InitializeComponent();
		}

		/// <summary>
		/// Celkovy konstruktor pouzivany programove.
		/// </summary>
		/// <param name="windRose">reference na editovany objekt windRose</param>
		public frmWindRoseEdit(GALMEZA.Symos97.Base.WindRose windRose): this()
		{
			m_WindRose = windRose;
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWindRoseEdit));
			this.radDirectionCount4 = new System.Windows.Forms.RadioButton();
			this.radDirectionCount8 = new System.Windows.Forms.RadioButton();
			this.radDirectionCount12 = new System.Windows.Forms.RadioButton();
			this.radDirectionCount16 = new System.Windows.Forms.RadioButton();
			this.groDirectionCount = new System.Windows.Forms.GroupBox();
      this.radDirectionCount36 = new System.Windows.Forms.RadioButton();
      this.radDirectionCount24 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.picWarning = new System.Windows.Forms.PictureBox();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.texDescription = new C1.Win.C1Input.C1TextBox();
      this.groDirectionCount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texDescription)).BeginInit();
			this.SuspendLayout();

			//
			// radDirectionCount4
			//
			this.radDirectionCount4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDirectionCount4.Location = new System.Drawing.Point(16, 24);
			this.radDirectionCount4.Name = "radDirectionCount4";
			this.radDirectionCount4.Size = new System.Drawing.Size(96, 16);
			this.radDirectionCount4.TabIndex = 0;
			this.radDirectionCount4.Tag = "4";
			this.radDirectionCount4.Text = "4 (krok 90°)";
			this.radDirectionCount4.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
			//
			// radDirectionCount8
			//
			this.radDirectionCount8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDirectionCount8.Location = new System.Drawing.Point(16, 46);
			this.radDirectionCount8.Name = "radDirectionCount8";
			this.radDirectionCount8.Size = new System.Drawing.Size(144, 16);
			this.radDirectionCount8.TabIndex = 1;
			this.radDirectionCount8.Tag = "8";
			this.radDirectionCount8.Text = "8 (krok 45°, standardní)";
			this.radDirectionCount8.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
			//
			// radDirectionCount12
			//
			this.radDirectionCount12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDirectionCount12.Location = new System.Drawing.Point(16, 68);
			this.radDirectionCount12.Name = "radDirectionCount12";
			this.radDirectionCount12.Size = new System.Drawing.Size(112, 16);
			this.radDirectionCount12.TabIndex = 2;
			this.radDirectionCount12.Tag = "12";
			this.radDirectionCount12.Text = "12 (krok 30°)";
			this.radDirectionCount12.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
			//
			// radDirectionCount16
			//
			this.radDirectionCount16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDirectionCount16.Location = new System.Drawing.Point(16, 90);
			this.radDirectionCount16.Name = "radDirectionCount16";
			this.radDirectionCount16.Size = new System.Drawing.Size(112, 16);
			this.radDirectionCount16.TabIndex = 3;
			this.radDirectionCount16.Tag = "16";
			this.radDirectionCount16.Text = "16 (krok 22.5°)";
			this.radDirectionCount16.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
			//
			// groDirectionCount
			//
			this.groDirectionCount.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
      this.groDirectionCount.Controls.Add(this.radDirectionCount36);
      this.groDirectionCount.Controls.Add(this.radDirectionCount24);
			this.groDirectionCount.Controls.Add(this.label1);
			this.groDirectionCount.Controls.Add(this.picWarning);
			this.groDirectionCount.Controls.Add(this.radDirectionCount12);
			this.groDirectionCount.Controls.Add(this.radDirectionCount16);
			this.groDirectionCount.Controls.Add(this.radDirectionCount4);
			this.groDirectionCount.Controls.Add(this.radDirectionCount8);
			this.groDirectionCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groDirectionCount.Location = new System.Drawing.Point(64, 64);
			this.groDirectionCount.Name = "groDirectionCount";
			this.groDirectionCount.Size = new System.Drawing.Size(248, 229);
			this.groDirectionCount.TabIndex = 2;
			this.groDirectionCount.TabStop = false;
			this.groDirectionCount.Text = "Počet směrů";
			//
			// radDirectionCount36
			//
			this.radDirectionCount36.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDirectionCount36.Location = new System.Drawing.Point(16, 134);
			this.radDirectionCount36.Name = "radDirectionCount36";
			this.radDirectionCount36.Size = new System.Drawing.Size(112, 16);
			this.radDirectionCount36.TabIndex = 5;
			this.radDirectionCount36.Tag = "16";
			this.radDirectionCount36.Text = "36 (krok 10°)";
			this.radDirectionCount36.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
      //
      // radDirectionCount24
      //
      this.radDirectionCount24.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radDirectionCount24.Location = new System.Drawing.Point(16, 112);
      this.radDirectionCount24.Name = "radDirectionCount24";
      this.radDirectionCount24.Size = new System.Drawing.Size(112, 16);
      this.radDirectionCount24.TabIndex = 4;
      this.radDirectionCount24.Tag = "16";
      this.radDirectionCount24.Text = "24 (krok 15°)";
      this.radDirectionCount24.CheckedChanged += new System.EventHandler(this.radDirectionCount_CheckedChanged);
			//
			// label1
			//
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.label1.Location = new System.Drawing.Point(48, 167);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 54);
			this.label1.TabIndex = 6;
			this.label1.Text = "Změna počtu směrů větrné růžice může způsobit ztrátu již zadaných údajů, každopádn" +
				"ě však vyžaduje jejich kontrolu.";
			//
			// picWarning
			//
			this.picWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picWarning.Image = ((System.Drawing.Image)(resources.GetObject("picWarning.Image")));
			this.picWarning.Location = new System.Drawing.Point(13, 167);
			this.picWarning.Name = "picWarning";
			this.picWarning.Size = new System.Drawing.Size(32, 32);
			this.picWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picWarning.TabIndex = 4;
			this.picWarning.TabStop = false;
			//
			// butOk
			//
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Enabled = false;
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(160, 301);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 3;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			//
			// butCancel
			//
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(240, 301);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 4;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			//
			// pictureBox1
			//
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(64, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Popis:";
			//
			// texDescription
			//
			this.texDescription.EmptyAsNull = true;
			this.texDescription.Location = new System.Drawing.Point(64, 24);
			this.texDescription.Name = "texDescription";
			this.texDescription.NullText = "<nezadáno>";
			this.texDescription.Size = new System.Drawing.Size(248, 20);
			this.texDescription.TabIndex = 1;
			this.texDescription.Tag = null;
			this.texDescription.TextChanged += new System.EventHandler(this.texDescription_TextChanged);
			//
			// frmWindRoseEdit
			//
			this.AcceptButton = this.butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(320, 332);
			this.ControlBox = false;
			this.Controls.Add(this.texDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groDirectionCount);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWindRoseEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Větrná růžice";
			this.Load += new System.EventHandler(this.frmWindRoseEdit_Load);
			this.groDirectionCount.ResumeLayout(false);
			this.groDirectionCount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texDescription)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

						
		private void butOk_Click(object sender, System.EventArgs e)
		{
			// With no wind rose there is nothing to write, so OK only reports success and closes.
			if (this.m_WindRose == null)
			{
				// Nastav navratovy kod
				DialogResult = DialogResult.OK;
				// Uzavri dialog
				Close();
				return;
			}
			this.m_WindRose.Description = Convert.ToString(this.texDescription.Value);

      // The radio buttons share one group box, so at most one is checked. If none is checked,
      // DirectionCount keeps its old value.
      if (radDirectionCount4.Checked)
      {
				m_WindRose.DirectionCount = 4;
			}
			else if (radDirectionCount8.Checked)
			{
				m_WindRose.DirectionCount = 8;
			}
			else if (radDirectionCount12.Checked)
			{
				m_WindRose.DirectionCount = 12;
      }
			else if (radDirectionCount16.Checked)
			{
				m_WindRose.DirectionCount = 16;
      }
      else if (radDirectionCount24.Checked)
      {
        m_WindRose.DirectionCount = 24;
      }
      else if (radDirectionCount36.Checked)
			{
        m_WindRose.DirectionCount = 36;
			}
			// Nastav navratovy kod
			DialogResult = DialogResult.OK;
			// Uzavri dialog
			Close();
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			// Nastav navratovy kod
			this.DialogResult = DialogResult.Cancel;
			// Uzavri dialog
			this.Close();
		}

		private void frmWindRoseEdit_Load(object sender, System.EventArgs e)
		{
			RefreshData();
		}

		/// <summary>
		/// Refresh all form elements
		/// </summary>
		public void RefreshData()
		{
			// A null wind rose shows as 8 directions. Any count not listed also falls to the
			// default branch, so a count of 6 shows as 8 and is saved as 8 if the user edits and
			// presses OK.
			switch (m_WindRose == null ? 8 : m_WindRose.DirectionCount)
			{
				case 4:
          this.radDirectionCount4.Checked = true;
					break;
				case 12:
          this.radDirectionCount12.Checked = true;
					break;
				case 16:
          this.radDirectionCount16.Checked = true;
					break;
        case 24:
          this.radDirectionCount24.Checked = true;
          break;
        case 36:
          this.radDirectionCount36.Checked = true;
          break;
        case 8:
				default:
          this.radDirectionCount8.Checked = true;
					break;
			}
			this.texDescription.Value = (m_WindRose == null) ? (object)null : m_WindRose.Description;
			// This must stay last. Checking a radio button and setting the text above both fire
			// the change handlers that enable OK, so OK is disabled only after the form is filled.
			this.butOk.Enabled  = false;
		}

		private void texDescription_TextChanged(object sender, System.EventArgs e)
		{
			this.butOk.Enabled  = true;
		}

		/// <summary>
		/// This fires for the button being cleared and for the one being checked; either way the
		/// dialog counts as edited.
		/// </summary>
		private void radDirectionCount_CheckedChanged(object sender, System.EventArgs e)
		{
			this.butOk.Enabled  = true;
		}

	}
}
