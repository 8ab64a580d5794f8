/*
 * An editor for the project description (name, author, description, coordinate system) that writes
 * each field change straight into the project's ProjectDescription from the control's change
 * events. RefreshData fills the fields from the project with m_IsRefreshing set, so the change
 * events raised by that filling are not written back. The coordinate-system list has three fixed
 * entries, and their positions (0 S42, 1 JTSK, 2 custom) are relied on both when a system is shown
 * and when the user picks one. The layout is built in code by AddField in rows 26 pixels apart.
 */
using System;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Popis projektu (název, autor, popis, souřadný systém) editovaný přímo v projektu;
	/// každá změna pole se hned zapíše do ProjectDescription.
	/// </summary>
	public class uscProjectDescriptionEdit : UserControl, IProjectEdit
	{
		#region Private

		/// <summary>
		/// Položka výběru souřadného systému pro uživatelský (nepředdefinovaný) systém
		/// </summary>
		private const string m_OtherSystemText = "Jiný souřadný systém";

		/// <summary>
		/// Null disables the control, and every change handler checks for it.
		/// </summary>
		private Project m_Project;
		/// <summary>
		/// true během plnění polí z projektu: změny polí se pak do projektu nezapisují
		/// </summary>
		private bool m_IsRefreshing;

		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtAuthor;
		private System.Windows.Forms.TextBox txtCreateTime;
		private System.Windows.Forms.TextBox txtLastModificationTime;
		private System.Windows.Forms.ComboBox cboSystemOfCoordinates;
		private System.Windows.Forms.TextBox txtSystemName;
		private System.Windows.Forms.TextBox txtSystemDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.ComponentModel.IContainer components = null;

		#endregion Private

		/// <summary>
		/// Konstruktor
		/// </summary>
		public uscProjectDescriptionEdit()
		{
			InitializeComponent();

			// The order of these three entries sets the indices 0, 1 and 2 that
			// ShowSystemOfCoordinates and SystemOfCoordinates_Changed work with.
			cboSystemOfCoordinates.Items.Add(SystemOfCoordinates.S42);
			cboSystemOfCoordinates.Items.Add(SystemOfCoordinates.JTSK);
			cboSystemOfCoordinates.Items.Add(m_OtherSystemText);
			// With no project the fields are cleared and the control is disabled.
			RefreshData();
		}

		#region Component Designer generated code
		/// <summary>
		/// Uvolnění prostředků
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtAuthor = new System.Windows.Forms.TextBox();
			this.txtCreateTime = new System.Windows.Forms.TextBox();
			this.txtLastModificationTime = new System.Windows.Forms.TextBox();
			this.cboSystemOfCoordinates = new System.Windows.Forms.ComboBox();
			this.txtSystemName = new System.Windows.Forms.TextBox();
			this.txtSystemDescription = new System.Windows.Forms.TextBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// Velikost se nastaví před přidáním polí, aby ukotvení vpravo počítalo s konečnou šířkou
			this.Size = new System.Drawing.Size(496, 344);
			// 
			// pole popisu
			// 
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.ReadOnly = true;
			this.txtName.Name = "txtName";
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			this.txtAuthor.Name = "txtAuthor";
			this.txtAuthor.TextChanged += new System.EventHandler(this.txtAuthor_TextChanged);
			this.txtCreateTime.Name = "txtCreateTime";
			this.txtCreateTime.ReadOnly = true;
			this.txtLastModificationTime.Name = "txtLastModificationTime";
			this.txtLastModificationTime.ReadOnly = true;
			this.cboSystemOfCoordinates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSystemOfCoordinates.Name = "cboSystemOfCoordinates";
			this.cboSystemOfCoordinates.SelectedIndexChanged += new System.EventHandler(this.SystemOfCoordinates_Changed);
			this.txtSystemName.Name = "txtSystemName";
			this.txtSystemName.TextChanged += new System.EventHandler(this.SystemOfCoordinates_Changed);
			this.txtSystemDescription.Name = "txtSystemDescription";
			this.txtSystemDescription.TextChanged += new System.EventHandler(this.SystemOfCoordinates_Changed);
			AddField("Soubor projektu:", this.txtFileName, 0);
			AddField("Název projektu:", this.txtName, 1);
			AddField("Autor:", this.txtAuthor, 2);
			AddField("Vytvořen:", this.txtCreateTime, 3);
			AddField("Poslední uložení:", this.txtLastModificationTime, 4);
			AddField("Souřadný systém:", this.cboSystemOfCoordinates, 5);
			AddField("Název systému:", this.txtSystemName, 6);
			AddField("Popis systému:", this.txtSystemDescription, 7);
			AddField("Popis projektu:", null, 8);
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.Location = new System.Drawing.Point(8, 240);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(480, 96);
			this.txtDescription.TabIndex = this.Controls.Count;
			this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
			// 
			// uscProjectDescriptionEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(240, 344);
			this.Controls.Add(this.txtDescription);
			this.Name = "uscProjectDescriptionEdit";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Přidá popisek a pole (je-li zadáno) do řádku row; pole se roztahuje s šířkou ovládacího prvku
		/// </summary>
		private void AddField(string caption, Control input, int row)
		{
			Label label = new Label();
			label.Text = caption;
			// Row n puts the label at y = 11 + 26n and the input at y = 8 + 26n, so for row 3
			// these are 89 and 86 and the label text lines up with the box text.
			label.SetBounds(8, 11 + 26 * row, 112, 16);
			this.Controls.Add(label);
			if (input != null)
			{
				input.SetBounds(120, 8 + 26 * row, 368, 20);
				input.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				// Controls.Count already includes the label just added, so the inputs get tab
				// indices in the order of the AddField calls, for example 1 for the first input.
				input.TabIndex = this.Controls.Count;
				this.Controls.Add(input);
			}
		}

		#region IProjectEdit Members

		/// <summary>
		/// Editovaný projekt
		/// </summary>
		public Project Project
		{
			get { return m_Project; }
			// Any project change, including null, refreshes the fields at once.
			set { m_Project = value; this.RefreshData(); }
		}

		#endregion

		/// <summary>
		/// Naplní pole z popisu projektu (volá se i po uložení projektu kvůli jménu souboru a času uložení)
		/// </summary>
		public void RefreshData()
		{
			// Must be set before the first assignment below, because each Text assignment raises
			// TextChanged and would write the value back into the project.
			m_IsRefreshing = true;
			this.Enabled = (m_Project != null);
			ProjectDescription description = (m_Project != null) ? m_Project.ProjectDescription : null;
			// A project with no file name is shown as a new project.
			txtFileName.Text = (m_Project == null) ? string.Empty : (m_Project.FileName.Length == 0) ? "<Nový projekt>" : m_Project.FileName;
			txtName.Text = (description != null) ? description.Name : string.Empty;
			txtAuthor.Text = (description != null) ? description.Author : string.Empty;
			txtDescription.Text = (description != null) ? description.Description : string.Empty;
			txtCreateTime.Text = (description != null) ? description.CreateTime.ToString(Project.DefaultDateTimeFormat) : string.Empty;
			txtLastModificationTime.Text = (description != null) ? description.LastModificationTime.ToString(Project.DefaultDateTimeFormat) : string.Empty;
			// Runs while the flag is still set, so the SelectedIndexChanged event raised here does
			// not replace the project's coordinate system.
			ShowSystemOfCoordinates();
			m_IsRefreshing = false;
		}

		/// <summary>
		/// Zobrazí souřadný systém projektu; název a popis lze měnit jen u uživatelského systému
		/// </summary>
		private void ShowSystemOfCoordinates()
		{
			SystemOfCoordinates system = (m_Project != null) ? m_Project.ProjectDescription.SystemOfCoordinates : null;
			// No system gives no selection, a custom (not based) system selects entry 2, and a
			// based system selects JTSK if its name matches JTSK and S42 otherwise.
			if (system == null)
				cboSystemOfCoordinates.SelectedIndex = -1;
			else if (!system.IsBased)
				cboSystemOfCoordinates.SelectedIndex = 2;
			else
				cboSystemOfCoordinates.SelectedIndex = (system.Name == SystemOfCoordinates.JTSK.Name) ? 1 : 0;
			txtSystemName.Text = (system != null) ? system.Name : string.Empty;
			txtSystemDescription.Text = (system != null) ? system.Description : string.Empty;
			// Name and description are editable only for a custom system, because the predefined
			// systems supply their own.
			txtSystemName.ReadOnly = txtSystemDescription.ReadOnly = (system == null || system.IsBased);
		}

		#region Zápis změn do projektu

		private void txtName_TextChanged(object sender, EventArgs e)
		{
			// Each keystroke is written straight into the description unless the fields are being
			// filled from the project.
			if (!m_IsRefreshing && m_Project != null)
				m_Project.ProjectDescription.Name = txtName.Text;
		}

		private void txtAuthor_TextChanged(object sender, EventArgs e)
		{
			if (!m_IsRefreshing && m_Project != null)
				m_Project.ProjectDescription.Author = txtAuthor.Text;
		}

		private void txtDescription_TextChanged(object sender, EventArgs e)
		{
			if (!m_IsRefreshing && m_Project != null)
				m_Project.ProjectDescription.Description = txtDescription.Text;
		}

		/// <summary>
		/// Výběr předdefinovaného systému (S42, JTSK) nebo změna názvu či popisu uživatelského systému:
		/// projekt dostane nový souřadný systém, jen pokud se od stávajícího liší
		/// </summary>
		private void SystemOfCoordinates_Changed(object sender, EventArgs e)
		{
			// Nothing happens while filling, without a project, or when no entry is selected.
			if (m_IsRefreshing || m_Project == null || cboSystemOfCoordinates.SelectedIndex < 0)
				return;
			SystemOfCoordinates oldSystem = m_Project.ProjectDescription.SystemOfCoordinates;
			SystemOfCoordinates newSystem;
			switch (cboSystemOfCoordinates.SelectedIndex)
			{
				case 0: newSystem = SystemOfCoordinates.S42; break;
				case 1: newSystem = SystemOfCoordinates.JTSK; break;
				// A custom system is built from the trimmed name and description boxes.
				default: newSystem = new SystemOfCoordinates(txtSystemName.Text.Trim(), txtSystemDescription.Text.Trim()); break;
			}
			// The project's system is replaced only if IsBased, Name or Description differs;
			// choosing S42 again while S42 is set changes nothing.
			if (oldSystem == null || oldSystem.IsBased != newSystem.IsBased || oldSystem.Name != newSystem.Name || oldSystem.Description != newSystem.Description)
				m_Project.ProjectDescription.SystemOfCoordinates = newSystem;
			// Only a selection change redisplays the name, description and read-only state; edits
			// in the text boxes are left as typed.
			if (sender == cboSystemOfCoordinates)
			{
				// The flag stops the Text assignments in ShowSystemOfCoordinates from calling this
				// handler again.
				m_IsRefreshing = true;
				ShowSystemOfCoordinates();
				m_IsRefreshing = false;
			}
		}

		#endregion
	}
}
