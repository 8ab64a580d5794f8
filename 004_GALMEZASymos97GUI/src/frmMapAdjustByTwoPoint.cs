/*
 * Sets the world bounds of a map picture from two reference points: the user clicks two places on
 * the shared map and types the real coordinates of each. The constructor subscribes to the map's
 * MouseClick and FormClosed unsubscribes again, so clicks reach this form only while it is open.
 * Each click is stored in unzoomed picture pixels, and ShowData re-checks after every click or
 * coordinate change whether OK may be pressed. OK passes both point pairs and the picture size to
 * ComputeBounds and exposes the result through MapBounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Nemodální okno pro nastavení hranic mapy dvěma body: uživatel klepne do mapy na dva body
	/// a zadá jejich skutečné souřadnice; hranice celého obrázku se dopočtou lineárně.
	/// </summary>
	public class frmMapAdjustByTwoPoint : Form
	{
		/// <summary>Mapa, do které se klepe (sdílí ji volající)</summary>
		private uscMap m_Map;
		/// <summary>Pozice bodů v pixelech obrázku mapy (bez zvětšení), null = dosud nevybrán</summary>
		private PointF? m_Pixel1;
		private PointF? m_Pixel2;
		private RectangleF m_MapBounds;

		private System.Windows.Forms.Label labInfo;
		private System.Windows.Forms.RadioButton radPoint1;
		private System.Windows.Forms.RadioButton radPoint2;
		private System.Windows.Forms.Label labPixel1;
		private System.Windows.Forms.Label labPixel2;
		private System.Windows.Forms.Label labX;
		private System.Windows.Forms.Label labY;
		private C1.Win.C1Input.C1NumericEdit texX1;
		private C1.Win.C1Input.C1NumericEdit texY1;
		private C1.Win.C1Input.C1NumericEdit texX2;
		private C1.Win.C1Input.C1NumericEdit texY2;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Celkový konstruktor používaný programově.
		/// </summary>
		/// <param name="map">mapa, na které se body vybírají</param>
		public frmMapAdjustByTwoPoint(uscMap map)
		{
			InitializeComponent();
			m_Map = map;
			m_Map.MouseClick += new MouseEventHandler(this.map_MouseClick);
			ShowData();
		}

		/// <summary>
		/// Hranice mapy spočtené po OK (Left/Top = levý horní roh, Right/Bottom = pravý dolní roh).
		/// </summary>
		public RectangleF MapBounds
		{
			get { return m_MapBounds; }
		}

		/// <summary>
		/// Hranice celého obrázku z pixelových pozic dvou bodů a jejich skutečných souřadnic
		/// (lineární měřítko zvlášť pro X a Y; záporná šířka či výška = obrácená osa).
		/// </summary>
		public static RectangleF ComputeBounds(PointF pix1, PointF coord1, PointF pix2, PointF coord2, SizeF pictureSize)
		{
			// Each axis gets its own linear scale, coordinate units per pixel. The pixel
			// differences must be nonzero; the dialog's OK check guarantees this.
			double scaleX = ((double)coord2.X - coord1.X) / ((double)pix2.X - pix1.X);
			double scaleY = ((double)coord2.Y - coord1.Y) / ((double)pix2.Y - pix1.Y);
			// The coordinate at pixel 0 is found by stepping back from point 1. For example, pix1
			// (0,0) at (1000,5000) and pix2 (100,200) at (2000,3000) give scales 10 and -10, left
			// 1000, top 5000, and for a 400×800 picture width 4000 and height -8000.
			double left = coord1.X - pix1.X * scaleX;
			double top = coord1.Y - pix1.Y * scaleY;
			return new RectangleF((float)left, (float)top, (float)(pictureSize.Width * scaleX), (float)(pictureSize.Height * scaleY));
		}

		private void ShowData()
		{
			labPixel1.Text = m_Pixel1.HasValue ? String.Format("[{0:0}; {1:0}] px", m_Pixel1.Value.X, m_Pixel1.Value.Y) : "<neurčeno>";
			labPixel2.Text = m_Pixel2.HasValue ? String.Format("[{0:0}; {1:0}] px", m_Pixel2.Value.X, m_Pixel2.Value.Y) : "<neurčeno>";
			// Body musí ležet v různých řádcích i sloupcích obrázku a mít různé souřadnice.
			butOk.Enabled = m_Pixel1.HasValue && m_Pixel2.HasValue
				&& m_Pixel1.Value.X != m_Pixel2.Value.X && m_Pixel1.Value.Y != m_Pixel2.Value.Y
				&& Convert.ToDouble(texX1.Value) != Convert.ToDouble(texX2.Value)
				&& Convert.ToDouble(texY1.Value) != Convert.ToDouble(texY2.Value);
		}

		#region Event Handlers

		/// <summary>
		/// Klepnutí do mapy: pozice v obrázku se přepočte na pixely obrázku bez zvětšení a uloží
		/// jako vybraný bod; po prvním bodu se přejde na druhý.
		/// </summary>
		private void map_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			// Zoom is in percent, so at Zoom 200 a click at X 300 maps to picture pixel 150.
			PointF pixel = new PointF(e.X * 100f / m_Map.Zoom, e.Y * 100f / m_Map.Zoom);
			if (radPoint1.Checked)
			{
				m_Pixel1 = pixel;
				// After the first point the selection moves to point 2, so the next click sets the
				// second point; choosing Bod 1 again lets it be re-picked.
				radPoint2.Checked = true;
			}
			else
			{
				m_Pixel2 = pixel;
			}
			ShowData();
		}

		private void someValue_Changed(object sender, EventArgs e)
		{
			// Any coordinate change re-evaluates whether OK is allowed.
			ShowData();
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// Reading .Value is valid here because ShowData enables OK only when both pixels are
			// set.
			m_MapBounds = ComputeBounds(m_Pixel1.Value,
				new PointF(Convert.ToSingle(texX1.Value), Convert.ToSingle(texY1.Value)),
				m_Pixel2.Value,
				new PointF(Convert.ToSingle(texX2.Value), Convert.ToSingle(texY2.Value)),
				m_Map.MapPicture.Size);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void frmMapAdjustByTwoPoint_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Removing the handler stops the shared map from calling into this form and keeping it
			// referenced after it closes.
			m_Map.MouseClick -= new MouseEventHandler(this.map_MouseClick);
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labInfo = new System.Windows.Forms.Label();
			this.radPoint1 = new System.Windows.Forms.RadioButton();
			this.radPoint2 = new System.Windows.Forms.RadioButton();
			this.labPixel1 = new System.Windows.Forms.Label();
			this.labPixel2 = new System.Windows.Forms.Label();
			this.labX = new System.Windows.Forms.Label();
			this.labY = new System.Windows.Forms.Label();
			this.texX1 = new C1.Win.C1Input.C1NumericEdit();
			this.texY1 = new C1.Win.C1Input.C1NumericEdit();
			this.texX2 = new C1.Win.C1Input.C1NumericEdit();
			this.texY2 = new C1.Win.C1Input.C1NumericEdit();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.texX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texY1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texX2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.texY2)).BeginInit();
			this.SuspendLayout();
			// 
			// labInfo
			// 
			this.labInfo.Location = new System.Drawing.Point(8, 8);
			this.labInfo.Name = "labInfo";
			this.labInfo.Size = new System.Drawing.Size(384, 48);
			this.labInfo.Text = "Zvolte bod, klepněte na jeho polohu v mapě a zadejte jeho skutečné souřadnice. " +
				"Body nesmí ležet na společné svislé ani vodorovné přímce.";
			// 
			// labX, labY
			// 
			this.labX.Location = new System.Drawing.Point(184, 60);
			this.labX.Name = "labX";
			this.labX.Size = new System.Drawing.Size(96, 16);
			this.labX.Text = "X:";
			this.labY.Location = new System.Drawing.Point(288, 60);
			this.labY.Name = "labY";
			this.labY.Size = new System.Drawing.Size(96, 16);
			this.labY.Text = "Y:";
			// 
			// radPoint1, labPixel1, texX1, texY1
			// 
			this.radPoint1.Checked = true;
			this.radPoint1.Location = new System.Drawing.Point(8, 80);
			this.radPoint1.Name = "radPoint1";
			this.radPoint1.Size = new System.Drawing.Size(64, 20);
			this.radPoint1.TabIndex = 0;
			this.radPoint1.TabStop = true;
			this.radPoint1.Text = "Bod &1";
			this.labPixel1.Location = new System.Drawing.Point(72, 83);
			this.labPixel1.Name = "labPixel1";
			this.labPixel1.Size = new System.Drawing.Size(104, 16);
			this.texX1.DataType = typeof(double);
			this.texX1.Location = new System.Drawing.Point(184, 80);
			this.texX1.Name = "texX1";
			this.texX1.Size = new System.Drawing.Size(96, 20);
			this.texX1.TabIndex = 1;
			this.texX1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texX1.Value = 0;
			this.texX1.ValueChanged += new System.EventHandler(this.someValue_Changed);
			this.texY1.DataType = typeof(double);
			this.texY1.Location = new System.Drawing.Point(288, 80);
			this.texY1.Name = "texY1";
			this.texY1.Size = new System.Drawing.Size(96, 20);
			this.texY1.TabIndex = 2;
			this.texY1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texY1.Value = 0;
			this.texY1.ValueChanged += new System.EventHandler(this.someValue_Changed);
			// 
			// radPoint2, labPixel2, texX2, texY2
			// 
			this.radPoint2.Location = new System.Drawing.Point(8, 108);
			this.radPoint2.Name = "radPoint2";
			this.radPoint2.Size = new System.Drawing.Size(64, 20);
			this.radPoint2.TabIndex = 3;
			this.radPoint2.Text = "Bod &2";
			this.labPixel2.Location = new System.Drawing.Point(72, 111);
			this.labPixel2.Name = "labPixel2";
			this.labPixel2.Size = new System.Drawing.Size(104, 16);
			this.texX2.DataType = typeof(double);
			this.texX2.Location = new System.Drawing.Point(184, 108);
			this.texX2.Name = "texX2";
			this.texX2.Size = new System.Drawing.Size(96, 20);
			this.texX2.TabIndex = 4;
			this.texX2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texX2.Value = 0;
			this.texX2.ValueChanged += new System.EventHandler(this.someValue_Changed);
			this.texY2.DataType = typeof(double);
			this.texY2.Location = new System.Drawing.Point(288, 108);
			this.texY2.Name = "texY2";
			this.texY2.Size = new System.Drawing.Size(96, 20);
			this.texY2.TabIndex = 5;
			this.texY2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.texY2.Value = 0;
			this.texY2.ValueChanged += new System.EventHandler(this.someValue_Changed);
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(232, 140);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(72, 24);
			this.butOk.TabIndex = 6;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(312, 140);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "Storno";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// frmMapAdjustByTwoPoint
			// 
			this.ClientSize = new System.Drawing.Size(392, 172);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labInfo, this.labX, this.labY,
				this.radPoint1, this.labPixel1, this.texX1, this.texY1, this.radPoint2, this.labPixel2, this.texX2, this.texY2,
				this.butOk, this.butCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmMapAdjustByTwoPoint";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hranice mapy podle dvou bodů";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMapAdjustByTwoPoint_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.texX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texY1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texX2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.texY2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
