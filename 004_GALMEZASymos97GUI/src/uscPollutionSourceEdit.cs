using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// (rozpracováno)
	/// </summary>
	public class uscPollutionSourceEdit : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public uscPollutionSourceEdit()
		{
			InitializeComponent();
		}

		public delegate void ObjectChangedCallBack(object sender, PollutionSource pollutionSource);
		public event ObjectChangedCallBack OnObjectChanged;
		public bool ReadOnly { get; set; }

		public void Init(PollutionSource pollutionSource, Project project)
		{
		}

		public void Confirm()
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
