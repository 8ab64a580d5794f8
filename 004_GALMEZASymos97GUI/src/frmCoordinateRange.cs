/*
 * Shows a read-only summary of a CoordinateRange: the four X and Y limits, formatted by ShowItem,
 * and the protocol listing the items each limit comes from. The caller chooses, through withOK,
 * between a take-over dialog with OK and Storno and a plain viewer with a single Zavřít button. OK
 * is enabled only when all four limits have an item. The buttons only set DialogResult and close
 * the form, so the caller reads the range itself after an OK result.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Zobrazení rozsahu souřadnic zdrojů a referenčních bodů projektu: mezní hodnoty X a Y,
	/// prvek, ze kterého každá pochází, a celý protokol. S tlačítkem OK slouží k převzetí rozsahu
	/// (hranice mapy); rozsah si po OK čte volající sám.
	/// </summary>
	public class frmCoordinateRange : Form
	{
		private System.Windows.Forms.Label labMinX;
		private System.Windows.Forms.Label labMaxX;
		private System.Windows.Forms.Label labMinY;
		private System.Windows.Forms.Label labMaxY;
		private System.Windows.Forms.TextBox texMinX;
		private System.Windows.Forms.TextBox texMaxX;
		private System.Windows.Forms.TextBox texMinY;
		private System.Windows.Forms.TextBox texMaxY;
		private System.Windows.Forms.Label labProtocol;
		private System.Windows.Forms.TextBox texProtocol;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Celkový konstruktor používaný programově.
		/// </summary>
		/// <param name="coordinateRange">zobrazený rozsah souřadnic</param>
		/// <param name="withOK">true = tlačítka OK a Storno (převzetí rozsahu), false = jen Zavřít</param>
		public frmCoordinateRange(CoordinateRange coordinateRange, bool withOK)
		{
			InitializeComponent();

			// Each limit goes through ShowItem, so a limit with no item shows the placeholder text
			// rather than its extreme value.
			ShowItem(texMinX, coordinateRange.MinX);
			ShowItem(texMaxX, coordinateRange.MaxX);
			ShowItem(texMinY, coordinateRange.MinY);
			ShowItem(texMaxY, coordinateRange.MaxY);
			texProtocol.Text = coordinateRange.Protocol;

			// In viewer mode OK is hidden, and Cancel is the only way out.
			butOk.Visible = withOK;
			// Bez zdrojů a bodů zůstávají meze na krajních hodnotách float, nelze je převzít.
			butOk.Enabled = coordinateRange.MinX.Item != null && coordinateRange.MinY.Item != null
				&& coordinateRange.MaxX.Item != null && coordinateRange.MaxY.Item != null;
			butCancel.Text = withOK ? "Storno" : "Zavřít";
			// Enter triggers OK when taking over a range and closes the viewer otherwise. Escape
			// always maps to butCancel through CancelButton.
			AcceptButton = withOK ? butOk : butCancel;
		}

		/// <summary>
		/// Hodnota meze, nebo "&lt;nelze určit&gt;", když žádný prvek souřadnici nemá.
		/// </summary>
		private static void ShowItem(TextBox textBox, CoordinateRange.CoordinateRangeItem item)
		{
			// The format "0.#0" forces two decimals in the current culture, so 1234.5 is shown as
			// "1234.50".
			textBox.Text = item.Item == null ? "<nelze určit>" : item.Value.ToString("0.#0");
		}

		#region Event Handlers

		private void butOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before Close is what the caller checks to accept the range.
			DialogResult = DialogResult.OK;
			Close();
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
			// Only the components container is disposed here. The controls are disposed by the
			// base Form.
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
			this.labMinX = new System.Windows.Forms.Label();
			this.labMaxX = new System.Windows.Forms.Label();
			this.labMinY = new System.Windows.Forms.Label();
			this.labMaxY = new System.Windows.Forms.Label();
			this.texMinX = new System.Windows.Forms.TextBox();
			this.texMaxX = new System.Windows.Forms.TextBox();
			this.texMinY = new System.Windows.Forms.TextBox();
			this.texMaxY = new System.Windows.Forms.TextBox();
			this.labProtocol = new System.Windows.Forms.Label();
			this.texProtocol = new System.Windows.Forms.TextBox();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labMinX, labMaxX, labMinY, labMaxY
			// 
			this.labMinX.Location = new System.Drawing.Point(8, 11);
			this.labMinX.Name = "labMinX";
			this.labMinX.Size = new System.Drawing.Size(48, 16);
			this.labMinX.Text = "X min:";
			this.labMaxX.Location = new System.Drawing.Point(200, 11);
			this.labMaxX.Name = "labMaxX";
			this.labMaxX.Size = new System.Drawing.Size(48, 16);
			this.labMaxX.Text = "X max:";
			this.labMinY.Location = new System.Drawing.Point(8, 39);
			this.labMinY.Name = "labMinY";
			this.labMinY.Size = new System.Drawing.Size(48, 16);
			this.labMinY.Text = "Y min:";
			this.labMaxY.Location = new System.Drawing.Point(200, 39);
			this.labMaxY.Name = "labMaxY";
			this.labMaxY.Size = new System.Drawing.Size(48, 16);
			this.labMaxY.Text = "Y max:";
			// 
			// texMinX, texMaxX, texMinY, texMaxY
			// 
			this.texMinX.Location = new System.Drawing.Point(56, 8);
			this.texMinX.Name = "texMinX";
			this.texMinX.ReadOnly = true;
			this.texMinX.TabStop = false;
			this.texMinX.Size = new System.Drawing.Size(128, 20);
			this.texMinX.TabIndex = 0;
			this.texMinX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texMaxX.Location = new System.Drawing.Point(248, 8);
			this.texMaxX.Name = "texMaxX";
			this.texMaxX.ReadOnly = true;
			this.texMaxX.TabStop = false;
			this.texMaxX.Size = new System.Drawing.Size(128, 20);
			this.texMaxX.TabIndex = 1;
			this.texMaxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texMinY.Location = new System.Drawing.Point(56, 36);
			this.texMinY.Name = "texMinY";
			this.texMinY.ReadOnly = true;
			this.texMinY.TabStop = false;
			this.texMinY.Size = new System.Drawing.Size(128, 20);
			this.texMinY.TabIndex = 2;
			this.texMinY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texMaxY.Location = new System.Drawing.Point(248, 36);
			this.texMaxY.Name = "texMaxY";
			this.texMaxY.ReadOnly = true;
			this.texMaxY.TabStop = false;
			this.texMaxY.Size = new System.Drawing.Size(128, 20);
			this.texMaxY.TabIndex = 3;
			this.texMaxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labProtocol
			// 
			this.labProtocol.AutoSize = true;
			this.labProtocol.Location = new System.Drawing.Point(8, 64);
			this.labProtocol.Name = "labProtocol";
			this.labProtocol.Text = "&Prvky určující rozsah:";
			// 
			// texProtocol
			// 
			this.texProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.texProtocol.Location = new System.Drawing.Point(8, 80);
			this.texProtocol.Multiline = true;
			this.texProtocol.Name = "texProtocol";
			this.texProtocol.ReadOnly = true;
			this.texProtocol.TabStop = false;
			this.texProtocol.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.texProtocol.Size = new System.Drawing.Size(368, 136);
			this.texProtocol.TabIndex = 4;
			this.texProtocol.WordWrap = false;
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(224, 224);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 5;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(304, 224);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// frmCoordinateRange
			// 
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(384, 256);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labMinX, this.texMinX, this.labMaxX, this.texMaxX,
				this.labMinY, this.texMinY, this.labMaxY, this.texMaxY, this.labProtocol, this.texProtocol, this.butOk, this.butCancel });
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCoordinateRange";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rozsah souřadnic";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
