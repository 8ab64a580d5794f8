/*
 * Lets the user edit two map-window opacities as whole percentages from 10 to 100, while the
 * settings object holds them as fractions. The constructor turns each fraction into a percentage
 * for display, and the OK handler turns it back and writes it into the MapSettings passed in.
 * Cancel closes the dialog without writing anything.
 */
using System;
using System.Windows.Forms;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Nastavení vzhledu okna mapy: průhlednost aktivního a neaktivního okna v %.
	/// Do MapSettings se hodnoty zapíší jen po OK.
	/// </summary>
	public class frmMapSettings : Form
	{
		private MapSettings m_MapSettings;

		private System.Windows.Forms.Label labActivateOpacity;
		private C1.Win.C1Input.C1NumericEdit texActivateOpacity;
		private System.Windows.Forms.Label labDeactivateOpacity;
		private C1.Win.C1Input.C1NumericEdit texDeactivateOpacity;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="map">Okno mapy, které nastavení po OK převezme</param>
		/// <param name="mapSettings">Upravované nastavení</param>
		public frmMapSettings(frmReferencePointMap map, MapSettings mapSettings)
		{
			InitializeComponent();
			m_MapSettings = mapSettings;
			// The fraction becomes a percentage rounded to a whole number for the integer editor,
			// so 0.853 shows as 85.
			texActivateOpacity.Value = Math.Round(mapSettings.ActivateOpacity * 100);
			texDeactivateOpacity.Value = Math.Round(mapSettings.DeactivateOpacity * 100);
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
			this.labActivateOpacity = new System.Windows.Forms.Label();
			this.texActivateOpacity = new C1.Win.C1Input.C1NumericEdit();
			this.labDeactivateOpacity = new System.Windows.Forms.Label();
			this.texDeactivateOpacity = new C1.Win.C1Input.C1NumericEdit();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labActivateOpacity
			// 
			this.labActivateOpacity.Location = new System.Drawing.Point(12, 15);
			this.labActivateOpacity.Name = "labActivateOpacity";
			this.labActivateOpacity.Size = new System.Drawing.Size(220, 20);
			this.labActivateOpacity.Text = "Neprůhlednost aktivního okna [%]:";
			// 
			// texActivateOpacity
			// 
			this.texActivateOpacity.DataType = typeof(int);
			this.texActivateOpacity.FormatType = C1.Win.C1Input.FormatTypeEnum.RegularInteger;
			this.texActivateOpacity.Location = new System.Drawing.Point(238, 12);
			this.texActivateOpacity.Name = "texActivateOpacity";
			this.texActivateOpacity.PostValidation.AllowDbNull = false;
			this.texActivateOpacity.PostValidation.Intervals.Add(new C1.Win.C1Input.ValueInterval(10, 100, true, true));
			this.texActivateOpacity.Size = new System.Drawing.Size(60, 20);
			this.texActivateOpacity.TabIndex = 1;
			this.texActivateOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texActivateOpacity.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// labDeactivateOpacity
			// 
			this.labDeactivateOpacity.Location = new System.Drawing.Point(12, 44);
			this.labDeactivateOpacity.Name = "labDeactivateOpacity";
			this.labDeactivateOpacity.Size = new System.Drawing.Size(220, 20);
			this.labDeactivateOpacity.Text = "Neprůhlednost neaktivního okna [%]:";
			// 
			// texDeactivateOpacity
			// 
			this.texDeactivateOpacity.DataType = typeof(int);
			this.texDeactivateOpacity.FormatType = C1.Win.C1Input.FormatTypeEnum.RegularInteger;
			this.texDeactivateOpacity.Location = new System.Drawing.Point(238, 41);
			this.texDeactivateOpacity.Name = "texDeactivateOpacity";
			this.texDeactivateOpacity.PostValidation.AllowDbNull = false;
			this.texDeactivateOpacity.PostValidation.Intervals.Add(new C1.Win.C1Input.ValueInterval(10, 100, true, true));
			this.texDeactivateOpacity.Size = new System.Drawing.Size(60, 20);
			this.texDeactivateOpacity.TabIndex = 3;
			this.texDeactivateOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texDeactivateOpacity.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
			// 
			// butOk
			// 
			this.butOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOk.Location = new System.Drawing.Point(148, 78);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 4;
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(226, 78);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 5;
			this.butCancel.Text = "Storno";
			// 
			// frmMapSettings
			// 
			this.AcceptButton = this.butOk;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(310, 114);
			this.Controls.Add(this.labActivateOpacity);
			this.Controls.Add(this.texActivateOpacity);
			this.Controls.Add(this.labDeactivateOpacity);
			this.Controls.Add(this.texDeactivateOpacity);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMapSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nastavení mapy";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Stisk OK: zapíše průhlednosti do nastavení
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
			// A null value leaves the stored opacity unchanged. Otherwise the percentage becomes a
			// fraction again, so 85 is stored as 0.85.
			if (texActivateOpacity.Value != null)
				m_MapSettings.ActivateOpacity = Convert.ToDouble(texActivateOpacity.Value) / 100;
			if (texDeactivateOpacity.Value != null)
				m_MapSettings.DeactivateOpacity = Convert.ToDouble(texDeactivateOpacity.Value) / 100;
			// Setting DialogResult on a modal form closes it and reports OK to the caller.
			DialogResult = DialogResult.OK;
		}
	}
}
