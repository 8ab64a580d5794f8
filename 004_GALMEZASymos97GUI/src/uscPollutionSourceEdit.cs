/*
 * Edits one pollution source: Init copies its values into input fields grouped by common, point
 * and line properties, and Confirm writes them back. Point and line fields sit in two overlapping
 * group boxes, and Init shows only the one that matches the source's runtime type. Every user
 * change raises OnObjectChanged, which the m_Loading flag suppresses while Init fills the fields.
 * The edited source keeps its old values until Confirm is called.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;

using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace společných vlastností zdroje znečištění a zvláštních vlastností bodového a liniového
	/// zdroje. Do zdroje se hodnoty zapíší až metodou Confirm.
	/// </summary>
	public class uscPollutionSourceEdit : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Oznámení o změně některé hodnoty uživatelem
		/// </summary>
		public delegate void ObjectChangedCallBack(object sender, PollutionSource pollutionSource);

		/// <summary>
		/// Uživatel změnil některou hodnotu
		/// </summary>
		public event ObjectChangedCallBack OnObjectChanged;

		/// <summary>
		/// Placeholder shown as the first combo entry; it is not a group or cluster, so Confirm
		/// turns it into null.
		/// </summary>
		private const string m_EmptyText = "(žádná)";

		private PollutionSource m_EditedItem;
		private Project m_Project;
		private bool m_ReadOnly;
		/// <summary>
		/// Plnění polí z Init nesmí hlásit změnu
		/// </summary>
		private bool m_Loading;

		private System.Windows.Forms.GroupBox groGeneral;
		private System.Windows.Forms.GroupBox groPoint;
		private System.Windows.Forms.GroupBox groLine;
		private C1.Win.C1Input.C1NumericEdit texNumber;
		private System.Windows.Forms.CheckBox cheEnabled;
		private System.Windows.Forms.TextBox texName;
		private System.Windows.Forms.TextBox texDescription;
		private System.Windows.Forms.ComboBox cboGroup;
		private System.Windows.Forms.ComboBox cboCluster;
		private C1.Win.C1Input.C1NumericEdit texX;
		private C1.Win.C1Input.C1NumericEdit texY;
		private C1.Win.C1Input.C1NumericEdit texAltitude;
		private C1.Win.C1Input.C1NumericEdit texAlfa;
		private C1.Win.C1Input.C1NumericEdit texPd;
		private C1.Win.C1Input.C1NumericEdit texH;
		private C1.Win.C1Input.C1NumericEdit texVs;
		private C1.Win.C1Input.C1NumericEdit texTs;
		private C1.Win.C1Input.C1NumericEdit texD;
		private C1.Win.C1Input.C1NumericEdit texW0;
		private C1.Win.C1Input.C1NumericEdit texStartX;
		private C1.Win.C1Input.C1NumericEdit texStartY;
		private C1.Win.C1Input.C1NumericEdit texEndX;
		private C1.Win.C1Input.C1NumericEdit texEndY;
		private C1.Win.C1Input.C1NumericEdit texX0el;
		private C1.Win.C1Input.C1NumericEdit texZ0el;
		private System.ComponentModel.IContainer components = null;

		public uscPollutionSourceEdit()
		{
			InitializeComponent();

			// Každá změna pole uživatelem se ohlásí (OK v nadřízeném dialogu)
			foreach (Control group in this.Controls)
			{
				foreach (Control control in group.Controls)
				{
					if (control is CheckBox) ((CheckBox)control).CheckedChanged += new EventHandler(this.some_ValueChanged);
					else if (control is ComboBox) ((ComboBox)control).SelectedIndexChanged += new EventHandler(this.some_ValueChanged);
					else if (!(control is Label)) control.TextChanged += new EventHandler(this.some_ValueChanged);
				}
			}
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groGeneral = new System.Windows.Forms.GroupBox();
			this.groPoint = new System.Windows.Forms.GroupBox();
			this.groLine = new System.Windows.Forms.GroupBox();
			this.texNumber = NewNumericEdit(typeof(int));
			this.cheEnabled = new System.Windows.Forms.CheckBox();
			this.texName = new System.Windows.Forms.TextBox();
			this.texDescription = new System.Windows.Forms.TextBox();
			this.cboGroup = new System.Windows.Forms.ComboBox();
			this.cboCluster = new System.Windows.Forms.ComboBox();
			this.texX = NewNumericEdit(typeof(float));
			this.texY = NewNumericEdit(typeof(float));
			this.texAltitude = NewNumericEdit(typeof(float));
			this.texAlfa = NewNumericEdit(typeof(double));
			this.texPd = NewNumericEdit(typeof(double));
			this.texH = NewNumericEdit(typeof(double));
			this.texVs = NewNumericEdit(typeof(double));
			this.texTs = NewNumericEdit(typeof(double));
			this.texD = NewNumericEdit(typeof(double));
			this.texW0 = NewNumericEdit(typeof(double));
			this.texStartX = NewNumericEdit(typeof(float));
			this.texStartY = NewNumericEdit(typeof(float));
			this.texEndX = NewNumericEdit(typeof(float));
			this.texEndY = NewNumericEdit(typeof(float));
			this.texX0el = NewNumericEdit(typeof(double));
			this.texZ0el = NewNumericEdit(typeof(double));
			this.groGeneral.SuspendLayout();
			this.groPoint.SuspendLayout();
			this.groLine.SuspendLayout();
			this.SuspendLayout();
			// 
			// groGeneral
			// 
			this.groGeneral.Location = new System.Drawing.Point(8, 0);
			this.groGeneral.Name = "groGeneral";
			this.groGeneral.Size = new System.Drawing.Size(456, 220);
			this.groGeneral.TabIndex = 0;
			this.groGeneral.TabStop = false;
			this.groGeneral.Text = "Základní vlastnosti";
			AddField(this.groGeneral, "Číslo:", this.texNumber, 0, 0, 86);
			this.cheEnabled.Text = "Zdroj je zapnut (počítá se)";
			this.cheEnabled.Location = new System.Drawing.Point(236, 20);
			this.cheEnabled.Size = new System.Drawing.Size(200, 20);
			this.groGeneral.Controls.Add(this.cheEnabled);
			AddField(this.groGeneral, "Název:", this.texName, 0, 1, 310);
			AddField(this.groGeneral, "Popis:", this.texDescription, 0, 2, 310);
			this.cboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			AddField(this.groGeneral, "Skupina:", this.cboGroup, 0, 3, 310);
			this.cboCluster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			AddField(this.groGeneral, "Shluk:", this.cboCluster, 0, 4, 310);
			AddField(this.groGeneral, "Souřadnice X [m]:", this.texX, 0, 5, 86);
			AddField(this.groGeneral, "Souřadnice Y [m]:", this.texY, 1, 5, 86);
			AddField(this.groGeneral, "Nadm. výška [m]:", this.texAltitude, 0, 6, 86);
			AddField(this.groGeneral, "Alfa:", this.texAlfa, 0, 7, 86);
			AddField(this.groGeneral, "Pd [h]:", this.texPd, 1, 7, 86);
			// 
			// groPoint
			// 
			this.groPoint.Location = new System.Drawing.Point(8, 228);
			this.groPoint.Name = "groPoint";
			this.groPoint.Size = new System.Drawing.Size(456, 86);
			this.groPoint.TabIndex = 1;
			this.groPoint.TabStop = false;
			this.groPoint.Text = "Speciální vlastnosti";
			AddField(this.groPoint, "Výška komína h [m]:", this.texH, 0, 0, 86);
			AddField(this.groPoint, "Objem Vs [m³∙sˉ¹]:", this.texVs, 1, 0, 86);
			AddField(this.groPoint, "Teplota spalin ts [°C]:", this.texTs, 0, 1, 86);
			AddField(this.groPoint, "Průměr d [m]:", this.texD, 1, 1, 86);
			AddField(this.groPoint, "Rychlost w0 [m∙sˉ¹]:", this.texW0, 0, 2, 86);
			// 
			// groLine
			// 
			this.groLine.Location = new System.Drawing.Point(8, 228);
			this.groLine.Name = "groLine";
			this.groLine.Size = new System.Drawing.Size(456, 86);
			this.groLine.TabIndex = 2;
			this.groLine.TabStop = false;
			this.groLine.Text = "Speciální vlastnosti";
			AddField(this.groLine, "Začátek X [m]:", this.texStartX, 0, 0, 86);
			AddField(this.groLine, "Začátek Y [m]:", this.texStartY, 1, 0, 86);
			AddField(this.groLine, "Konec X [m]:", this.texEndX, 0, 1, 86);
			AddField(this.groLine, "Konec Y [m]:", this.texEndY, 1, 1, 86);
			AddField(this.groLine, "X0el [m]:", this.texX0el, 0, 2, 86);
			AddField(this.groLine, "Z0el [m]:", this.texZ0el, 1, 2, 86);
			// 
			// uscPollutionSourceEdit
			// 
			this.Controls.Add(this.groGeneral);
			this.Controls.Add(this.groPoint);
			this.Controls.Add(this.groLine);
			this.Name = "uscPollutionSourceEdit";
			this.Size = new System.Drawing.Size(472, 336);
			this.groGeneral.ResumeLayout(false);
			this.groPoint.ResumeLayout(false);
			this.groLine.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Vlastní členy
		/// <summary>
		/// Nové číselné pole daného typu hodnoty
		/// </summary>
		private static C1NumericEdit NewNumericEdit(Type dataType)
		{
			C1NumericEdit edit = new C1NumericEdit();
			// The DataType decides the CLR type of Value, which Confirm converts back with
			// Convert.
			edit.DataType = dataType;
			edit.TextAlign = HorizontalAlignment.Right;
			edit.VisibleButtons = DropDownControlButtonFlags.None;
			return edit;
		}

		/// <summary>
		/// Vloží do skupiny popisek a pole; sloupec 0 nebo 1, řádky po 24 bodech
		/// </summary>
		private static void AddField(GroupBox group, string caption, Control input, int column, int row, int width)
		{
			Label label = new Label();
			label.Text = caption;
			// Example: column 1, row 5 puts the label at (236, 143) with width 124 and the input
			// at (360, 140).
			label.SetBounds(8 + 228 * column, 23 + 24 * row, 128 - 4 * column, 16);
			input.SetBounds(136 + 224 * column, 20 + 24 * row, width, 20);
			// Uses the count before adding, so tab order follows call order; each call adds two
			// controls.
			input.TabIndex = group.Controls.Count;
			group.Controls.Add(label);
			group.Controls.Add(input);
		}

		/// <summary>
		/// Naplní výběr prázdnou položkou a položkami kolekce a vybere danou položku
		/// </summary>
		private static void FillCombo(ComboBox combo, IEnumerable items, object selected)
		{
			combo.Items.Clear();
			combo.Items.Add(m_EmptyText);
			if (items != null)
			{
				foreach (object item in items) combo.Items.Add(item);
			}
			// A selection that is missing from the list gives IndexOf -1, which Max turns into
			// index 0, the empty entry; a null selection also picks it.
			combo.SelectedIndex = (selected == null) ? 0 : Math.Max(0, combo.Items.IndexOf(selected));
		}

		/// <summary>
		/// Zobrazí hodnoty zdroje znečištění; zvláštní vlastnosti má jen bodový a liniový zdroj
		/// </summary>
		/// <param name="pollutionSource">Editovaný zdroj znečištění</param>
		/// <param name="project">Projekt (skupiny a shluky zdrojů)</param>
		public void Init(PollutionSource pollutionSource, Project project)
		{
			m_EditedItem = pollutionSource;
			m_Project = project;
			PollutionSourcePoint point = m_EditedItem as PollutionSourcePoint;
			PollutionSourceLine line = m_EditedItem as PollutionSourceLine;

			// Setting field values fires the change handlers; the flag keeps them from reporting
			// changes the user did not make.
			m_Loading = true;
			groGeneral.Text = string.Format("Základní vlastnosti ({0} zdroj)", m_EditedItem.GetTypeAsString().ToLower());
			texNumber.Value = m_EditedItem.Number;
			cheEnabled.Checked = m_EditedItem.Enabled;
			texName.Text = m_EditedItem.Name;
			texDescription.Text = m_EditedItem.Description;
			FillCombo(cboGroup, (m_Project == null) ? null : m_Project.PollutionSourceGroupColl, m_EditedItem.PollutionSourceGroup);
			FillCombo(cboCluster, (m_Project == null) ? null : m_Project.PollutionSourceClusterColl, m_EditedItem.PollutionSourceCluster);
			texX.Value = m_EditedItem.Location.X;
			texY.Value = m_EditedItem.Location.Y;
			texAltitude.Value = m_EditedItem.Altitude;
			texAlfa.Value = m_EditedItem.Alfa;
			texPd.Value = m_EditedItem.Pd;
			// Poloha liniového zdroje je střed mezi jeho začátkem a koncem
			texX.Enabled = texY.Enabled = (line == null);
			// If the source is neither a point nor a line, both special groups stay hidden and
			// only the common fields are edited.
			groPoint.Visible = (point != null);
			groLine.Visible = (line != null);
			if (point != null)
			{
				texH.Value = point.H;
				texVs.Value = point.Vs;
				texTs.Value = point.ts;
				texD.Value = point.d;
				texW0.Value = point.w0;
			}
			if (line != null)
			{
				texStartX.Value = line.StartPoint.X;
				texStartY.Value = line.StartPoint.Y;
				texEndX.Value = line.EndPoint.X;
				texEndY.Value = line.EndPoint.Y;
				texX0el.Value = line.X0el;
				texZ0el.Value = line.Z0el;
			}
			m_Loading = false;
		}

		/// <summary>
		/// Zapíše hodnoty polí do zdroje znečištění (hodnota mimo rozsah vyvolá výjimku)
		/// </summary>
		public void Confirm()
		{
			PollutionSourcePoint point = m_EditedItem as PollutionSourcePoint;
			PollutionSourceLine line = m_EditedItem as PollutionSourceLine;

			m_EditedItem.Number = Convert.ToInt32(texNumber.Value);
			m_EditedItem.Enabled = cheEnabled.Checked;
			m_EditedItem.Name = texName.Text;
			m_EditedItem.Description = texDescription.Text;
			// The placeholder entry is a string, so the cast yields null when nothing is chosen.
			m_EditedItem.PollutionSourceGroup = cboGroup.SelectedItem as PollutionSourceGroup;
			m_EditedItem.PollutionSourceCluster = cboCluster.SelectedItem as PollutionSourceCluster;
			m_EditedItem.Altitude = Convert.ToSingle(texAltitude.Value);
			m_EditedItem.Alfa = Convert.ToDouble(texAlfa.Value);
			m_EditedItem.Pd = Convert.ToDouble(texPd.Value);
			if (point != null)
			{
				point.H = Convert.ToDouble(texH.Value);
				point.Vs = Convert.ToDouble(texVs.Value);
				point.ts = Convert.ToDouble(texTs.Value);
				point.d = Convert.ToDouble(texD.Value);
				point.w0 = Convert.ToDouble(texW0.Value);
			}
			if (line != null)
			{
				line.StartPoint = new PointF(Convert.ToSingle(texStartX.Value), Convert.ToSingle(texStartY.Value));
				line.EndPoint = new PointF(Convert.ToSingle(texEndX.Value), Convert.ToSingle(texEndY.Value));
				line.X0el = Convert.ToDouble(texX0el.Value);
				line.Z0el = Convert.ToDouble(texZ0el.Value);
				// Position is derived from the endpoints just set. For example, start (0, 0) and
				// end (100, 50) give (50, 25); the disabled X and Y fields are ignored.
				line.Location = new PointF((line.StartPoint.X + line.EndPoint.X) / 2, (line.StartPoint.Y + line.EndPoint.Y) / 2);
			}
			else
			{
				m_EditedItem.Location = new PointF(Convert.ToSingle(texX.Value), Convert.ToSingle(texY.Value));
			}
		}

		/// <summary>
		/// Vs z polí nepřekračuje teoretické maximum podle d, w0 a ts (jako PollutionSourcePoint.IsVsValid)
		/// </summary>
		public bool IsVsValid()
		{
			// Reads the fields rather than the source, so it can validate input before Confirm
			// writes it.
			return Convert.ToDouble(texVs.Value) <= PollutionSource.MaxVsTheoretic(Convert.ToDouble(texD.Value), Convert.ToDouble(texW0.Value), Convert.ToDouble(texTs.Value));
		}

		/// <summary>
		/// Pouze prohlížení (pole nelze měnit)
		/// </summary>
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				m_ReadOnly = value;
				foreach (Control group in this.Controls)
				{
					foreach (Control control in group.Controls)
					{
						// Text fields become read-only. Check boxes and combo boxes have no
						// ReadOnly property, so they are disabled instead.
						if (control is TextBoxBase) ((TextBoxBase)control).ReadOnly = value;
						else if (control is CheckBox || control is ComboBox) control.Enabled = !value;
					}
				}
			}
		}

		private void some_ValueChanged(object sender, EventArgs e)
		{
			// Passes the edited source, which still holds its old values until Confirm runs.
			if (!m_Loading && OnObjectChanged != null)
				OnObjectChanged(this, m_EditedItem);
		}
		#endregion
	}
}
