/*
 * A fixed dialog that hosts uscPollutionSourceEdit for one pollution source and its project, made
 * read-only on request. With the title-bar controls hidden, it closes through its Zavřít button or
 * the Esc key.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALMEZA.Library;
using GALMEZA.Symos97.Base;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Common;
using C1.Win.C1Chart;

#endregion

namespace GALMEZA.Symos97.GUI
{
	public class frmPollutionSourceView : System.Windows.Forms.Form
	{
		#region Private Fields

		private System.Windows.Forms.Button butClose;
		private GALMEZA.Symos97.GUI.uscPollutionSourceEdit uscPollutionSourceEdit1;
		private System.ComponentModel.Container components = null;

		#endregion 

		#region Constructor

		public frmPollutionSourceView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Calls the parameterless constructor first, so the controls exist before Init and
		/// ReadOnly are applied.
		/// </summary>
		public frmPollutionSourceView(Project project, PollutionSource pollutionSource, bool readOnly)
			: this()
		{
			this.uscPollutionSourceEdit1.Init(pollutionSource, project);
			this.uscPollutionSourceEdit1.ReadOnly = readOnly;
		}
		#endregion

		#region Private Methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.butClose = new System.Windows.Forms.Button();
			this.uscPollutionSourceEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceEdit();
			this.SuspendLayout();
			// 
			// butClose
			// 
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butClose.Location = new System.Drawing.Point(405, 358);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(80, 24);
			this.butClose.TabIndex = 1;
			this.butClose.Text = "&Zavřít";
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// uscPollutionSourceEdit1
			// 
			this.uscPollutionSourceEdit1.Location = new System.Drawing.Point(12, 12);
			this.uscPollutionSourceEdit1.Name = "uscPollutionSourceEdit1";
			this.uscPollutionSourceEdit1.ReadOnly = false;
			this.uscPollutionSourceEdit1.Size = new System.Drawing.Size(476, 340);
			this.uscPollutionSourceEdit1.TabIndex = 2;
			// 
			// frmPollutionSourceView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(492, 388);
			this.ControlBox = false;
			this.Controls.Add(this.uscPollutionSourceEdit1);
			this.Controls.Add(this.butClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmPollutionSourceView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Základní informace o zdroji znečištění";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Calling Close directly lets the button also close a modeless form, where the Cancel
		/// DialogResult alone would not.
		/// </summary>
		private void butClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

	}
}
