/*
 * Collects an output image path, format, pixel width, grid step and two colors, then on OK asks
 * SituationMap.CreateBlindMap to draw a map over the project's coordinate range. The color buttons
 * show the chosen color as their BackColor and copy it into m_GridColor or m_BackgroundColor,
 * which butOk_Click reads. When SetIntoProject is checked, the file name and bounds are then
 * stored in the project's SituationMap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Vytvoření slepé mapy přes rozsah souřadnic projektu, volitelně nastavené jako situační mapa projektu.
	/// </summary>
	public class frmBlindMap : Form
	{
		private Project m_Project;
		private Color m_GridColor = Color.Silver;
		private Color m_BackgroundColor = Color.White;
		private System.Windows.Forms.Label labFileName;
		private System.Windows.Forms.TextBox texFileName;
		private System.Windows.Forms.Button butFileName;
		private System.Windows.Forms.Label labFormat;
		private System.Windows.Forms.ComboBox lisFormat;
		private System.Windows.Forms.Label labWidth;
		private C1.Win.C1Input.C1NumericEdit texWidth;
		private System.Windows.Forms.Label labGridStep;
		private C1.Win.C1Input.C1NumericEdit texGridStep;
		private System.Windows.Forms.Button butGridColor;
		private System.Windows.Forms.Button butBackgroundColor;
		private System.Windows.Forms.CheckBox cheSetIntoProject;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		public frmBlindMap(Project project)
		{
			m_Project = project;
			InitializeComponent();
			// The combo holds the ImageFormat objects themselves, so butOk_Click casts
			// SelectedItem straight back to ImageFormat; selecting index 0 (Jpeg) keeps that item
			// from being null.
			lisFormat.Items.AddRange(new object[] { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Gif });
			lisFormat.SelectedIndex = 0;
			butGridColor.BackColor = m_GridColor;
			butBackgroundColor.BackColor = m_BackgroundColor;
		}

		/// <summary>
		/// Nastavit vytvořenou mapu jako situační mapu projektu
		/// </summary>
		public bool SetIntoProject
		{
			get { return cheSetIntoProject.Checked; }
			set { cheSetIntoProject.Checked = value; }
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
			this.labFileName = new System.Windows.Forms.Label();
			this.texFileName = new System.Windows.Forms.TextBox();
			this.butFileName = new System.Windows.Forms.Button();
			this.labFormat = new System.Windows.Forms.Label();
			this.lisFormat = new System.Windows.Forms.ComboBox();
			this.labWidth = new System.Windows.Forms.Label();
			this.texWidth = new C1.Win.C1Input.C1NumericEdit();
			this.labGridStep = new System.Windows.Forms.Label();
			this.texGridStep = new C1.Win.C1Input.C1NumericEdit();
			this.butGridColor = new System.Windows.Forms.Button();
			this.butBackgroundColor = new System.Windows.Forms.Button();
			this.cheSetIntoProject = new System.Windows.Forms.CheckBox();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labFileName
			// 
			this.labFileName.Location = new System.Drawing.Point(12, 15);
			this.labFileName.Name = "labFileName";
			this.labFileName.Size = new System.Drawing.Size(110, 20);
			this.labFileName.Text = "Soubor obrázku:";
			// 
			// texFileName
			// 
			this.texFileName.Location = new System.Drawing.Point(128, 12);
			this.texFileName.Name = "texFileName";
			this.texFileName.Size = new System.Drawing.Size(220, 20);
			// 
			// butFileName
			// 
			this.butFileName.Location = new System.Drawing.Point(352, 11);
			this.butFileName.Name = "butFileName";
			this.butFileName.Size = new System.Drawing.Size(28, 22);
			this.butFileName.Text = "...";
			this.butFileName.Click += new System.EventHandler(this.butFileName_Click);
			// 
			// labFormat
			// 
			this.labFormat.Location = new System.Drawing.Point(12, 44);
			this.labFormat.Name = "labFormat";
			this.labFormat.Size = new System.Drawing.Size(110, 20);
			this.labFormat.Text = "Formát:";
			// 
			// lisFormat
			// 
			this.lisFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lisFormat.Location = new System.Drawing.Point(128, 41);
			this.lisFormat.Name = "lisFormat";
			this.lisFormat.Size = new System.Drawing.Size(100, 21);
			// 
			// labWidth
			// 
			this.labWidth.Location = new System.Drawing.Point(12, 73);
			this.labWidth.Name = "labWidth";
			this.labWidth.Size = new System.Drawing.Size(110, 20);
			this.labWidth.Text = "Šířka [pixel]:";
			// 
			// texWidth
			// 
			this.texWidth.DataType = typeof(int);
			this.texWidth.FormatType = C1.Win.C1Input.FormatTypeEnum.RegularInteger;
			this.texWidth.Location = new System.Drawing.Point(128, 70);
			this.texWidth.Name = "texWidth";
			this.texWidth.Size = new System.Drawing.Size(100, 20);
			this.texWidth.Value = 1000;
			// 
			// labGridStep
			// 
			this.labGridStep.Location = new System.Drawing.Point(12, 102);
			this.labGridStep.Name = "labGridStep";
			this.labGridStep.Size = new System.Drawing.Size(110, 20);
			this.labGridStep.Text = "Krok mřížky [m]:";
			// 
			// texGridStep
			// 
			this.texGridStep.DataType = typeof(double);
			this.texGridStep.Location = new System.Drawing.Point(128, 99);
			this.texGridStep.Name = "texGridStep";
			this.texGridStep.Size = new System.Drawing.Size(100, 20);
			this.texGridStep.Value = 100.0;
			// 
			// butGridColor
			// 
			this.butGridColor.Location = new System.Drawing.Point(240, 70);
			this.butGridColor.Name = "butGridColor";
			this.butGridColor.Size = new System.Drawing.Size(140, 22);
			this.butGridColor.Text = "Barva mřížky";
			this.butGridColor.Click += new System.EventHandler(this.butColor_Click);
			// 
			// butBackgroundColor
			// 
			this.butBackgroundColor.Location = new System.Drawing.Point(240, 98);
			this.butBackgroundColor.Name = "butBackgroundColor";
			this.butBackgroundColor.Size = new System.Drawing.Size(140, 22);
			this.butBackgroundColor.Text = "Barva pozadí";
			this.butBackgroundColor.Click += new System.EventHandler(this.butColor_Click);
			// 
			// cheSetIntoProject
			// 
			this.cheSetIntoProject.Checked = true;
			this.cheSetIntoProject.Location = new System.Drawing.Point(12, 130);
			this.cheSetIntoProject.Name = "cheSetIntoProject";
			this.cheSetIntoProject.Size = new System.Drawing.Size(368, 22);
			this.cheSetIntoProject.Text = "Nastavit jako situační mapu projektu";
			// 
			// butOk
			// 
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(230, 164);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(308, 164);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.Text = "Storno";
			// 
			// frmBlindMap
			// 
			this.AcceptButton = this.butOk;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(392, 200);
			this.Controls.Add(this.labFileName);
			this.Controls.Add(this.texFileName);
			this.Controls.Add(this.butFileName);
			this.Controls.Add(this.labFormat);
			this.Controls.Add(this.lisFormat);
			this.Controls.Add(this.labWidth);
			this.Controls.Add(this.texWidth);
			this.Controls.Add(this.labGridStep);
			this.Controls.Add(this.texGridStep);
			this.Controls.Add(this.butGridColor);
			this.Controls.Add(this.butBackgroundColor);
			this.Controls.Add(this.cheSetIntoProject);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBlindMap";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Slepá mapa";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void butFileName_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = SituationMap.FileFilter;
			dialog.FileName = texFileName.Text;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				texFileName.Text = dialog.FileName;
		}

		private void butColor_Click(object sender, EventArgs e)
		{
			// Both color buttons share this handler, and the sender picks the field to update; any
			// button other than butGridColor counts as the background.
			Button button = (Button)sender;
			ColorDialog dialog = new ColorDialog();
			dialog.Color = button.BackColor;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				button.BackColor = dialog.Color;
				if (button == butGridColor)
					m_GridColor = dialog.Color;
				else
					m_BackgroundColor = dialog.Color;
			}
		}

		/// <summary>
		/// Vytvoří mapu přes rozsah souřadnic projektu (sever nahoře) a případně ji nastaví do projektu
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
			try
			{
				CoordinateRange range = m_Project.GetCoordinateRange();
				// Top is MaxY and bottom is MinY, so north is at the top; e.g. X 0–500 and Y
				// 1000–2000 give X 0, Y 2000, Width 500, Height -1000.
				RectangleF bounds = RectangleF.FromLTRB(range.MinX.Value, range.MaxY.Value, range.MaxX.Value, range.MinY.Value);
				SituationMap.CreateBlindMap(texFileName.Text, (ImageFormat)lisFormat.SelectedItem, bounds,
					Convert.ToInt32(texWidth.Value), Convert.ToDouble(texGridStep.Value), m_GridColor, m_BackgroundColor);
				// The project is changed only after the image has been created, so an exception
				// from CreateBlindMap leaves it as it was.
				if (SetIntoProject)
				{
					m_Project.SituationMap.FileName = texFileName.Text;
					m_Project.SituationMap.Bounds = bounds;
				}
				// Setting DialogResult closes the modal dialog; after an error it stays open so
				// the input can be corrected.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Slepá mapa", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
