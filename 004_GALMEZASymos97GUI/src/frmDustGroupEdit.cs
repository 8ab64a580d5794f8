/*
 * Edits a dust group's name and its list of elements (particle diameter and share) in a two-column
 * grid that holds a working copy. The constructor builds the columns and loads one row per
 * element. Add and Remove change only the grid. Confirm, called by OK, writes the grid back into
 * the group, reusing existing elements by position. Storno closes the form through its
 * DialogResult and leaves the group untouched. ShowButtons keeps Remove enabled only while a data
 * row is current, and it runs after every add, remove and row or column change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace prachové skupiny: název a prachové elementy (průměr částic a jejich zastoupení).
	/// Skupina se mění jen při OK.
	/// </summary>
	public class frmDustGroupEdit : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// The group under edit. It is changed only in Confirm.
		/// </summary>
		private DustGroup m_DustGroup;

		private System.Windows.Forms.Label labName;
		private C1.Win.C1Input.C1TextBox texName;
		private C1.Win.C1FlexGrid.C1FlexGrid lisDustElementColl;
		private System.Windows.Forms.Button butAdd;
		private System.Windows.Forms.Button butRemove;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private GALMEZA.Forms.RealPosition realPosition1;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Konstruktor, naplní formulář údaji skupiny.
		/// </summary>
		/// <param name="dustGroup">editovaná prachová skupina</param>
		public frmDustGroupEdit(DustGroup dustGroup)
		{
			InitializeComponent();

			// Drops the designer's default columns and leaves a single row for the captions,
			// before the two named columns are added.
			lisDustElementColl.Cols.Count = 0;
			lisDustElementColl.Rows.Count = 1;
			lisDustElementColl.AllowSorting = AllowSortingEnum.None;
			lisDustElementColl.AllowDragging = AllowDraggingEnum.None;
			// Enter moves to the next cell, so a diameter and its share can be typed in sequence.
			lisDustElementColl.KeyActionEnter = KeyActionEnum.MoveAcross;
			lisDustElementColl.Styles.EmptyArea.BackColor = SystemColors.Window;

			Column col = lisDustElementColl.Cols.Add();
			// Confirm reads cells by this name and by "representation", so renaming a column
			// breaks the write-back.
			col.Name = "diameter";
			col.Caption = "Průměr [µm]";
			col.DataType = typeof(double);
			col.Width = 120;

			col = lisDustElementColl.Cols.Add();
			col.Name = "representation";
			col.Caption = "Zastoupení [%/100]";
			col.DataType = typeof(double);
			col.Width = 120;

			m_DustGroup = dustGroup;
			texName.Value = dustGroup.Name;
			// The values are given in column order: diameter, then share.
			foreach (DustElement element in dustGroup)
				lisDustElementColl.AddItem(new object[] { element.Diameter, element.Representation });
			ShowButtons();
		}

		#endregion

		#region Methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labName = new System.Windows.Forms.Label();
			this.texName = new C1.Win.C1Input.C1TextBox();
			this.lisDustElementColl = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.butAdd = new System.Windows.Forms.Button();
			this.butRemove = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
			((System.ComponentModel.ISupportInitialize)(this.texName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lisDustElementColl)).BeginInit();
			this.SuspendLayout();
			// 
			// labName
			// 
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(8, 15);
			this.labName.Name = "labName";
			this.labName.TabIndex = 0;
			this.labName.Text = "&Název:";
			// 
			// texName
			// 
			this.texName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.texName.EmptyAsNull = true;
			this.texName.Location = new System.Drawing.Point(64, 12);
			this.texName.Name = "texName";
			this.texName.Size = new System.Drawing.Size(240, 20);
			this.texName.TabIndex = 1;
			// 
			// lisDustElementColl
			// 
			this.lisDustElementColl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lisDustElementColl.Location = new System.Drawing.Point(8, 40);
			this.lisDustElementColl.Name = "lisDustElementColl";
			this.lisDustElementColl.Size = new System.Drawing.Size(296, 200);
			this.lisDustElementColl.TabIndex = 2;
			this.lisDustElementColl.RowColChange += new System.EventHandler(this.lisDustElementColl_RowColChange);
			// 
			// butAdd
			// 
			this.butAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butAdd.Location = new System.Drawing.Point(8, 248);
			this.butAdd.Name = "butAdd";
			this.butAdd.Size = new System.Drawing.Size(72, 24);
			this.butAdd.TabIndex = 3;
			this.butAdd.Text = "&Přidat";
			this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
			// 
			// butRemove
			// 
			this.butRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butRemove.Location = new System.Drawing.Point(88, 248);
			this.butRemove.Name = "butRemove";
			this.butRemove.Size = new System.Drawing.Size(72, 24);
			this.butRemove.TabIndex = 4;
			this.butRemove.Text = "Od&ebrat";
			this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(152, 288);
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
			this.butCancel.Location = new System.Drawing.Point(232, 288);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "&Storno";
			// 
			// frmDustGroupEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(312, 320);
			this.Controls.Add(this.labName);
			this.Controls.Add(this.texName);
			this.Controls.Add(this.lisDustElementColl);
			this.Controls.Add(this.butAdd);
			this.Controls.Add(this.butRemove);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butCancel);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(320, 240);
			this.Name = "frmDustGroupEdit";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Prachová skupina";
			((System.ComponentModel.ISupportInitialize)(this.texName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lisDustElementColl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Odebrat lze jen datový řádek.
		/// </summary>
		private void ShowButtons()
		{
			// Row is below Rows.Fixed when no cell is current or the header is current, and then
			// Remove is disabled.
			butRemove.Enabled = (lisDustElementColl.Row >= lisDustElementColl.Rows.Fixed);
		}

		/// <summary>
		/// Zapíše název a elementy do skupiny. Existující elementy se přepíší v pořadí řádků,
		/// přebývající se odeberou a chybějící přidají, takže se skupina označí jako změněná jen
		/// při skutečné změně.
		/// </summary>
		private void Confirm()
		{
			// The argument false commits the cell being edited, so a value still in the editor is
			// included.
			lisDustElementColl.FinishEditing(false);
			int count = lisDustElementColl.Rows.Count - lisDustElementColl.Rows.Fixed;

			m_DustGroup.Name = Convert.ToString(texName.Value);
			// Surplus elements are removed from the end. For example, with 4 elements and 2 grid
			// rows, elements 3 and 2 are removed and elements 0 and 1 are then overwritten.
			while (m_DustGroup.Count > count)
				m_DustGroup.Remove(m_DustGroup[m_DustGroup.Count - 1]);
			for (int i = 0; i < count; i++)
			{
				Row row = lisDustElementColl.Rows[lisDustElementColl.Rows.Fixed + i];
				double diameter = Convert.ToDouble(row["diameter"]);
				double representation = Convert.ToDouble(row["representation"]);
				if (i < m_DustGroup.Count)
				{
					m_DustGroup[i].Diameter = diameter;
					m_DustGroup[i].Representation = representation;
				}
				else
				{
					// Rows beyond the existing elements become new elements, appended in row
					// order.
					m_DustGroup.Add(diameter, representation);
				}
			}
		}

		private void butOk_Click(object sender, System.EventArgs e)
		{
			// Confirm runs before the result is set, so the caller sees a written group on OK.
			Confirm();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Přidá prázdný element a otevře editaci jeho průměru.
		/// </summary>
		private void butAdd_Click(object sender, System.EventArgs e)
		{
			// The new row starts at 0 and 0, and editing opens in column 0, the diameter.
			Row row = lisDustElementColl.AddItem(new object[] { 0.0, 0.0 });
			lisDustElementColl.StartEditing(row.Index, 0);
			ShowButtons();
		}

		private void butRemove_Click(object sender, System.EventArgs e)
		{
			if (lisDustElementColl.Row >= lisDustElementColl.Rows.Fixed)
			{
				// The argument true cancels any open edit before its row disappears.
				lisDustElementColl.FinishEditing(true);
				lisDustElementColl.Rows.Remove(lisDustElementColl.Row);
			}
			ShowButtons();
		}

		private void lisDustElementColl_RowColChange(object sender, System.EventArgs e)
		{
			// Keeps the Remove button in step with the current row.
			ShowButtons();
		}

		#endregion
	}
}
