using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// (rozpracováno)
	/// </summary>
	public class frmEmissionComponentGasEdit : Form
	{
		private System.ComponentModel.IContainer components = null;

		public frmEmissionComponentGasEdit(EmissionComponentGas emissionComponent, WindRoseColl windRoseColl)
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
