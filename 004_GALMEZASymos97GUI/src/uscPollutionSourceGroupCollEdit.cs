using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// (rozpracováno)
	/// </summary>
	public class uscPollutionSourceGroupCollEdit : UserControl, IProjectEdit
	{
		private System.ComponentModel.IContainer components = null;

		public uscPollutionSourceGroupCollEdit()
		{
			InitializeComponent();
		}

		private Project m_Project;

		/// <summary>
		/// Projekt
		/// </summary>
		public Project Project
		{
			get { return m_Project; }
			set { m_Project = value; this.RefreshData(); }
		}

		/// <summary>
		/// Obnovi zobrazena data
		/// </summary>
		public void RefreshData()
		{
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
