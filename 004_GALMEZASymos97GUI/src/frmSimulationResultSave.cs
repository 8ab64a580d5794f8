using System;
using System.IO;
using System.Windows.Forms;
using GALMEZA.Exporting;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Uložení výsledku výpočtu do souboru: jako výsledek simulace (*.sre) nebo jako tabulka
	/// výsledků v referenčních bodech v některém z formátů exportérů (DBF, XLS, PDF, TXT…).
	/// </summary>
	public class frmSimulationResultSave : Form
	{
		/// <summary>Ukládaný výsledek výpočtu</summary>
		private SimulationResult m_SimulationResult;

		private System.Windows.Forms.Label labResult;
		private System.Windows.Forms.Label labFormat;
		private System.Windows.Forms.ComboBox cmbFormat;
		private System.Windows.Forms.Label labFileName;
		private System.Windows.Forms.TextBox texFileName;
		private System.Windows.Forms.Button butBrowse;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Celkový konstruktor používaný programově.
		/// </summary>
		/// <param name="simulationResult">ukládaný výsledek (stačí hlavička se jménem souboru)</param>
		public frmSimulationResultSave(SimulationResult simulationResult)
		{
			InitializeComponent();
			m_SimulationResult = simulationResult;
			labResult.Text = String.Format("Výsledek: {0} – {1} ({2})", simulationResult.SimulationEngineName,
				simulationResult.EmissionComponent.Abbrev, simulationResult.EndTime);
			// Pořadí položek odpovídá filtru dialogu: 1 = *.sre, N > 1 = exportér N - 2.
			cmbFormat.Items.Add(SimulationResult.FileFilter.Split('|')[0]);
			foreach (DataTableExporter exporter in DataTableExporterCollection.ExportMachineList)
			{
				cmbFormat.Items.Add(exporter.ToString());
			}
			cmbFormat.SelectedIndex = 0;
		}

		/// <summary>
		/// Filtr dialogu: výsledek simulace a za ním všechny formáty exportérů.
		/// </summary>
		private static string DialogFilter
		{
			get { return SimulationResult.FileFilter + "|" + DataTableExporterCollection.ExportDialogFilter; }
		}

		/// <summary>
		/// Zapíše výsledek do souboru. filterIndex je index filtru dialogu (od 1): 1 = výsledek
		/// simulace (*.sre), N > 1 = exportér DataTableExporterCollection s indexem N - 2.
		/// </summary>
		public void Save(string fileName, int filterIndex)
		{
			if (filterIndex <= 1)
			{
				// Soubor výsledku obsahuje i referenční body a skupiny zdrojů projektu, ze kterého
				// vznikl; ty zde nejsou, proto se zkopíruje soubor, ve kterém výsledek je.
				if (!String.Equals(Path.GetFullPath(fileName), Path.GetFullPath(m_SimulationResult.FileName), StringComparison.OrdinalIgnoreCase))
					File.Copy(m_SimulationResult.FileName, fileName, true);
			}
			else
			{
				// Seznam výsledků obsahuje jen hlavičky, data se načtou až zde.
				if (m_SimulationResult.IsOnlyNotation)
					m_SimulationResult.Import(m_SimulationResult.FileName);
				DataTableExporterCollection.Export(m_SimulationResult.ResultColl.GetAsDataTable(), fileName, filterIndex - 2);
			}
		}

		#region Event Handlers

		private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Přípona jména souboru se přizpůsobí zvolenému formátu.
			if (texFileName.Text.Length > 0)
			{
				string ext = cmbFormat.SelectedIndex <= 0 ? SimulationResult.FileExt
					: DataTableExporterCollection.GetDataTableExporter(cmbFormat.SelectedIndex - 1).Extension;
				texFileName.Text = Path.ChangeExtension(texFileName.Text, ext);
			}
		}

		private void butBrowse_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = DialogFilter;
			dlg.FilterIndex = cmbFormat.SelectedIndex + 1;
			dlg.AddExtension = true;
			dlg.OverwritePrompt = true;
			dlg.FileName = texFileName.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				cmbFormat.SelectedIndex = dlg.FilterIndex - 1;
				texFileName.Text = dlg.FileName;
			}
		}

		private void texFileName_TextChanged(object sender, EventArgs e)
		{
			butOk.Enabled = texFileName.Text.Trim().Length > 0;
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				Save(texFileName.Text.Trim(), cmbFormat.SelectedIndex + 1);
				this.Cursor = Cursors.Default;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labResult = new System.Windows.Forms.Label();
			this.labFormat = new System.Windows.Forms.Label();
			this.cmbFormat = new System.Windows.Forms.ComboBox();
			this.labFileName = new System.Windows.Forms.Label();
			this.texFileName = new System.Windows.Forms.TextBox();
			this.butBrowse = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labResult
			// 
			this.labResult.AutoEllipsis = true;
			this.labResult.Location = new System.Drawing.Point(8, 8);
			this.labResult.Name = "labResult";
			this.labResult.Size = new System.Drawing.Size(400, 16);
			this.labResult.TabIndex = 0;
			// 
			// labFormat
			// 
			this.labFormat.AutoSize = true;
			this.labFormat.Location = new System.Drawing.Point(8, 32);
			this.labFormat.Name = "labFormat";
			this.labFormat.TabIndex = 1;
			this.labFormat.Text = "&Formát:";
			// 
			// cmbFormat
			// 
			this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormat.Location = new System.Drawing.Point(8, 48);
			this.cmbFormat.Name = "cmbFormat";
			this.cmbFormat.Size = new System.Drawing.Size(400, 21);
			this.cmbFormat.TabIndex = 2;
			this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.cmbFormat_SelectedIndexChanged);
			// 
			// labFileName
			// 
			this.labFileName.AutoSize = true;
			this.labFileName.Location = new System.Drawing.Point(8, 80);
			this.labFileName.Name = "labFileName";
			this.labFileName.TabIndex = 3;
			this.labFileName.Text = "&Soubor:";
			// 
			// texFileName
			// 
			this.texFileName.Location = new System.Drawing.Point(8, 96);
			this.texFileName.Name = "texFileName";
			this.texFileName.Size = new System.Drawing.Size(368, 20);
			this.texFileName.TabIndex = 4;
			this.texFileName.TextChanged += new System.EventHandler(this.texFileName_TextChanged);
			// 
			// butBrowse
			// 
			this.butBrowse.Location = new System.Drawing.Point(384, 95);
			this.butBrowse.Name = "butBrowse";
			this.butBrowse.Size = new System.Drawing.Size(24, 22);
			this.butBrowse.TabIndex = 5;
			this.butBrowse.Text = "…";
			this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
			// 
			// butOk
			// 
			this.butOk.Enabled = false;
			this.butOk.Location = new System.Drawing.Point(256, 128);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 6;
			this.butOk.Text = "&Uložit";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(336, 128);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// frmSimulationResultSave
			// 
			this.AcceptButton = this.butOk;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(416, 160);
			this.Controls.Add(this.labResult);
			this.Controls.Add(this.labFormat);
			this.Controls.Add(this.cmbFormat);
			this.Controls.Add(this.labFileName);
			this.Controls.Add(this.texFileName);
			this.Controls.Add(this.butBrowse);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSimulationResultSave";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uložit výsledek výpočtu";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
