using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// (rozpracováno)
	/// </summary>
	public class frmDustGroupEdit : Form
	{
		private System.ComponentModel.IContainer components = null;

		public frmDustGroupEdit(DustGroup dustGroup)
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
