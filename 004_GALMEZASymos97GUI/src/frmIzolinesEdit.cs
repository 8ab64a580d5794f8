using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// (rozpracováno)
	/// </summary>
	public class frmIzolinesEdit : Form
	{
		private System.ComponentModel.IContainer components = null;

		public frmIzolinesEdit(List<string> columns, string valueColumn, SimulationResult simulationResult, ValueLayerDesignColl valueLayerDesignColl, int trianglKoef, int countOfNeightbor, int izolineWidth)
		{
			InitializeComponent();
		}

		public ValueLayerDesignColl ValueLayerDesignColl { get; private set; }
		public string ValueColumn { get; private set; }
		public int TrianglKoef { get; private set; }
		public int CountOfNeightbor { get; private set; }
		public int IzolineWidth { get; private set; }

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
