// Stand-in for ComponentOne C1Chart (not the vendor's product): a control that keeps the chart settings the
// SYMOS'97 code sets and draws them with GDI+: an XY plot (lines or splines, holes, axes, trend lines) or
// a radar (filled, stacked), with header, legend and point labels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Graf: XY nebo radar jedne skupiny serii.
	/// </summary>
	public class C1Chart : Control, ISupportInitialize
	{
		/// <summary>Souradnice bodu serii v pixelech z posledniho kresleni (pro popisky).</summary>
		private readonly List<PointF[]> m_Mapped = new List<PointF[]>();

		public C1Chart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			ChartArea = new ChartArea(this);
			ChartGroups = new ChartGroups(this);
			ChartLabels = new ChartLabels(this);
			Header = new Title(this);
			Legend = new Legend(this);
		}

		#region Vlastnosti

		public ChartArea ChartArea { get; }
		public ChartGroups ChartGroups { get; }
		public ChartLabels ChartLabels { get; }
		public Title Header { get; }
		public Legend Legend { get; }
		public Style Style { get; } = new Style();
		/// <summary>
		/// This stub stores the Interaction settings but handles no mouse input. In C1Chart,
		/// enabled interaction lets the user zoom, scroll or rotate the chart.
		/// </summary>
		public Interaction Interaction { get; } = new Interaction();
		/// <summary>
		/// The drawing never reads DataSource. All data comes from the series point arrays, unlike
		/// C1Chart, which can bind series to a data source.
		/// </summary>
		public object DataSource { get; set; }
		/// <summary>Ulozene nastaveni navrhare; obsah se nepouziva.</summary>
		public string PropBag { get; set; }
		public bool UseAntiAliasedGraphics { get; set; } = true;
		public bool UseAntiAliasedText { get; set; } = true;

		public void BeginInit() { }
		/// <summary>
		/// EndInit only repaints. BeginInit does nothing here, so settings take effect at once
		/// rather than being held back until EndInit.
		/// </summary>
		public void EndInit() { Invalidate(); }

		#endregion

		#region Obrazek

		/// <summary>Vraci graf nakresleny do bitmapy dane velikosti.</summary>
		public Image GetImage(ImageFormat imageFormat, Size size)
		{
			// The imageFormat argument is ignored here, so the result is always a Bitmap. In
			// C1Chart, the requested format decides the kind of image, for example a metafile for
			// Emf.
			Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using (Graphics g = Graphics.FromImage(bmp))
				Draw(g, new Rectangle(Point.Empty, bmp.Size));
			return bmp;
		}

		/// <summary>Vlozi obrazek grafu do schranky.</summary>
		public void SaveImage(ImageFormat imageFormat)
		{
			// The image always goes to the clipboard as a bitmap of the current client size,
			// whatever format is asked for. C1Chart puts it there in the requested format.
			Clipboard.SetImage(GetImage(imageFormat, ClientSize));
		}

		#endregion

		#region Kresleni

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics, ClientRectangle);
		}

		private void Draw(Graphics g, Rectangle bounds)
		{
			g.SmoothingMode = UseAntiAliasedGraphics ? SmoothingMode.AntiAlias : SmoothingMode.None;
			g.TextRenderingHint = UseAntiAliasedText ? System.Drawing.Text.TextRenderingHint.AntiAlias
				: System.Drawing.Text.TextRenderingHint.SystemDefault;
			using (SolidBrush b = new SolidBrush(BackColor))
				g.FillRectangle(b, bounds);
			if (Style.Border.BorderStyle != BorderStyleEnum.None)
				ControlPaint.DrawBorder3D(g, bounds, Style.Border.BorderStyle == BorderStyleEnum.Inset
					? Border3DStyle.Sunken : Border3DStyle.Etched);
			RectangleF r = RectangleF.Inflate(bounds, -4, -4);
			m_Mapped.Clear();

			// nadpis
			if (Header.Visible && !string.IsNullOrEmpty(Header.Text))
			{
				Font hf = Header.Style.Font ?? Font;
				SizeF s = g.MeasureString(Header.Text, hf, (int)r.Width);
				using (SolidBrush b = new SolidBrush(ForeColor))
					g.DrawString(Header.Text, hf, b, new RectangleF(r.X, r.Y, r.Width, s.Height),
						new StringFormat { Alignment = StringAlignment.Center });
				r = RectangleF.FromLTRB(r.Left, r.Top + s.Height + 4, r.Right, r.Bottom);
			}

			// legenda vpravo
			ChartGroup grp = ChartGroups.Group0;
			IList<ChartDataSeries> list = grp.ChartData.SeriesList;
			bool filled = grp.ChartType == Chart2DTypeEnum.Radar && grp.Radar.Filled;
			if (Legend.Visible && list.Count > 0)
			{
				float fh = Font.GetHeight(g), w = string.IsNullOrEmpty(Legend.Text) ? 0 : g.MeasureString(Legend.Text, Font).Width;
				foreach (ChartDataSeries s in list)
					w = Math.Max(w, g.MeasureString(s.Label ?? "", Font).Width + fh + 6);
				int rows = list.Count + (string.IsNullOrEmpty(Legend.Text) ? 0 : 1);
				RectangleF lr = new RectangleF(r.Right - w - 8, r.Top + (r.Height - rows * fh - 8) / 2, w + 8, rows * fh + 8);
				DrawFrame(g, lr, Legend.Style);
				float y = lr.Top + 4;
				using (SolidBrush tb = new SolidBrush(ForeColor))
				{
					if (!string.IsNullOrEmpty(Legend.Text))
					{
						g.DrawString(Legend.Text, Font, tb, lr.Left + 4, y);
						y += fh;
					}
					foreach (ChartDataSeries s in list)
					{
						RectangleF sw = new RectangleF(lr.Left + 4, y + 2, fh - 4, fh - 4);
						using (SolidBrush sb = new SolidBrush(filled ? s.FillStyle.Color1 : s.LineStyle.Color))
							g.FillRectangle(sb, sw);
						g.DrawRectangle(Pens.Black, sw.X, sw.Y, sw.Width, sw.Height);
						g.DrawString(s.Label ?? "", Font, tb, sw.Right + 4, y);
						y += fh;
					}
				}
				r.Width -= lr.Width + 6;
			}

			if (r.Width > 20 && r.Height > 20)
			{
				if (grp.ChartType == Chart2DTypeEnum.Radar)
					DrawRadar(g, r, grp);
				else
					DrawXY(g, r, grp);
			}

			// popisky u bodu
			foreach (Label l in ChartLabels.LabelsCollection)
			{
				AttachMethodData d = l.AttachMethodData;
				if (!l.Visible || string.IsNullOrEmpty(l.Text) || d.GroupIndex != 0 || d.SeriesIndex < 0 ||
					d.SeriesIndex >= m_Mapped.Count || d.PointIndex < 0 || d.PointIndex >= m_Mapped[d.SeriesIndex].Length)
					continue;
				PointF q = m_Mapped[d.SeriesIndex][d.PointIndex];
				if (float.IsNaN(q.Y))
					continue;
				SizeF s = g.MeasureString(l.Text, Font);
				RectangleF lr = new RectangleF(Math.Min(q.X + l.Offset, bounds.Right - s.Width - 8),
					Math.Min(q.Y + l.Offset, bounds.Bottom - s.Height - 6), s.Width + 4, s.Height + 2);
				g.DrawLine(Pens.Black, q, lr.Location);
				DrawFrame(g, lr, l.Style);
				using (SolidBrush b = new SolidBrush(l.Style.ForeColor.IsEmpty ? ForeColor : l.Style.ForeColor))
					g.DrawString(l.Text, Font, b, lr.X + 2, lr.Y + 1);
			}
		}

		/// <summary>Kresli graf XY: osy s popisy a mrizkou, serie jako cary, trendy.</summary>
		private void DrawXY(Graphics g, RectangleF r, ChartGroup grp)
		{
			Axis ax = ChartArea.AxisX, ay = ChartArea.AxisY;
			double hole = grp.ChartData.Hole;
			double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
			foreach (ChartDataSeries s in grp.ChartData.SeriesList)
				foreach (PointF p in s.PointData.m_Points)
					if (p.Y != hole && p.X != hole)
					{
						x0 = Math.Min(x0, p.X); x1 = Math.Max(x1, p.X);
						y0 = Math.Min(y0, p.Y); y1 = Math.Max(y1, p.Y);
					}
			if (x0 > x1) { x0 = y0 = 0; x1 = y1 = 1; }
			double dx0 = x0, dx1 = x1;
			if (!ax.AutoMin) x0 = ax.Min;
			if (!ay.AutoMin) y0 = ay.Min;
			double sx = NiceStep(x1 - x0, 5), sy = NiceStep(y1 - y0, 5);
			if (ax.AutoMin) x0 = Math.Floor(x0 / sx) * sx;
			if (ay.AutoMin) y0 = Math.Floor(y0 / sy) * sy;
			x1 = Math.Max(Math.Ceiling(x1 / sx) * sx, x0 + sx);
			y1 = Math.Max(Math.Ceiling(y1 / sy) * sy, y0 + sy);

			float fh = Font.GetHeight(g), lw = 0;
			foreach (KeyValuePair<double, string> a in Annos(ay, y0, y1, sy))
				lw = Math.Max(lw, g.MeasureString(a.Value, Font).Width);
			RectangleF p0 = RectangleF.FromLTRB(r.Left + lw + 6 + (string.IsNullOrEmpty(ay.Text) ? 0 : fh + 2), r.Top + fh / 2,
				r.Right - 16, r.Bottom - fh - 6 - (string.IsNullOrEmpty(ax.Text) ? 0 : fh + 2));
			if (p0.Width < 10 || p0.Height < 10)
				return;
			Func<double, double, PointF> map = (x, y) => new PointF((float)(p0.Left + (x - x0) / (x1 - x0) * p0.Width),
				(float)(p0.Bottom - (y - y0) / (y1 - y0) * p0.Height));

			if (!ChartArea.PlotArea.BackColor.IsEmpty)
				using (SolidBrush b = new SolidBrush(ChartArea.PlotArea.BackColor))
					g.FillRectangle(b, p0);
			using (SolidBrush tb = new SolidBrush(ForeColor))
			{
				StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
				foreach (KeyValuePair<double, string> a in Annos(ax, x0, x1, sx))
				{
					PointF q = map(a.Key, y0);
					if (ax.GridMajor.Visible)
						g.DrawLine(Pens.LightGray, q.X, p0.Top, q.X, p0.Bottom);
					g.DrawLine(Pens.Black, q.X, q.Y, q.X, q.Y + 3);
					g.DrawString(a.Value, Font, tb, q.X, q.Y + 3, center);
				}
				foreach (KeyValuePair<double, string> a in Annos(ay, y0, y1, sy))
				{
					PointF q = map(x0, a.Key);
					if (ay.GridMajor.Visible)
						g.DrawLine(Pens.LightGray, p0.Left, q.Y, p0.Right, q.Y);
					g.DrawLine(Pens.Black, q.X - 3, q.Y, q.X, q.Y);
					g.DrawString(a.Value, Font, tb, q.X - 3 - g.MeasureString(a.Value, Font).Width, q.Y - fh / 2);
				}
				if (!string.IsNullOrEmpty(ax.Text))
					g.DrawString(ax.Text, Font, tb, p0.Left + p0.Width / 2, p0.Bottom + fh + 6, center);
				if (!string.IsNullOrEmpty(ay.Text))
				{
					GraphicsState st = g.Save();
					g.TranslateTransform(r.Left, p0.Top + p0.Height / 2);
					g.RotateTransform(-90);
					g.DrawString(ay.Text, Font, tb, 0, 0, center);
					g.Restore(st);
				}
			}
			using (Pen axp = new Pen(Color.Black, ax.Thickness))
				g.DrawLine(axp, p0.Left, p0.Bottom, p0.Right, p0.Bottom);
			using (Pen ayp = new Pen(Color.Black, ay.Thickness))
				g.DrawLine(ayp, p0.Left, p0.Top, p0.Left, p0.Bottom);

			// serie; diry rozdeli caru na useky
			g.SetClip(RectangleF.Inflate(p0, 1, 1));
			foreach (ChartDataSeries s in grp.ChartData.SeriesList)
			{
				PointF[] pts = s.PointData.m_Points, m = new PointF[pts.Length];
				List<PointF> seg = new List<PointF>();
				using (Pen pen = new Pen(s.LineStyle.Color, s.LineStyle.Thickness))
					for (int i = 0; i <= pts.Length; i++)
					{
						bool valid = i < pts.Length && pts[i].X != hole && pts[i].Y != hole;
						if (i < pts.Length)
							m[i] = valid ? map(pts[i].X, pts[i].Y) : new PointF(float.NaN, float.NaN);
						if (valid)
							seg.Add(m[i]);
						else
						{
							DrawSegment(g, pen, seg, s);
							seg.Clear();
						}
					}
				m_Mapped.Add(m);
			}
			foreach (TrendLine tl in grp.ChartData.TrendsList)
			{
				if (!tl.Visible || tl.SeriesIndex < 0 || tl.SeriesIndex >= grp.ChartData.SeriesList.Count)
					continue;
				double n = 0, sumX = 0, sumY = 0, sumXX = 0, sumXY = 0;
				foreach (PointF p in grp.ChartData.SeriesList[tl.SeriesIndex].PointData.m_Points)
					if (p.X != hole && p.Y != hole)
					{
						n++; sumX += p.X; sumY += p.Y; sumXX += (double)p.X * p.X; sumXY += (double)p.X * p.Y;
					}
				double den = n * sumXX - sumX * sumX;
				if (n < 2 || den == 0)
					continue;
				double k = (n * sumXY - sumX * sumY) / den, q = (sumY - k * sumX) / n;
				using (Pen pen = new Pen(tl.LineStyle.Color, tl.LineStyle.Thickness))
					g.DrawLine(pen, map(dx0, q + k * dx0), map(dx1, q + k * dx1));
			}
			g.ResetClip();
		}

		/// <summary>Kresli usek serie XY (primky nebo spline) a jeho symboly.</summary>
		private static void DrawSegment(Graphics g, Pen pen, List<PointF> seg, ChartDataSeries s)
		{
			if (seg.Count > 1)
			{
				if (s.FitType == FitTypeEnum.Spline)
					g.DrawCurve(pen, seg.ToArray());
				else
					g.DrawLines(pen, seg.ToArray());
			}
			int size = s.SymbolStyle.Size;
			if (size > 0)
				using (SolidBrush b = new SolidBrush(s.SymbolStyle.Color.IsEmpty ? s.LineStyle.Color : s.SymbolStyle.Color))
					foreach (PointF p in seg)
						g.FillEllipse(b, p.X - size / 2f, p.Y - size / 2f, size, size);
		}

		/// <summary>
		/// Kresli radar: body serie rovnomerne po kruhu od severu (Reversed = po smeru hodinovych rucicek),
		/// hodnota = vzdalenost od stredu; Stacked scita serie, Filled vyplnuje mnohouhelniky.
		/// </summary>
		private void DrawRadar(Graphics g, RectangleF r, ChartGroup grp)
		{
			Axis ax = ChartArea.AxisX, ay = ChartArea.AxisY;
			IList<ChartDataSeries> list = grp.ChartData.SeriesList;
			double[][] v = new double[list.Count][];
			double max = 0, min = 0;
			int n = 0;
			for (int s = 0; s < list.Count; s++)
			{
				PointF[] pts = list[s].PointData.m_Points;
				v[s] = new double[pts.Length];
				for (int i = 0; i < pts.Length; i++)
				{
					v[s][i] = (pts[i].Y == grp.ChartData.Hole ? 0 : pts[i].Y)
						+ (grp.Stacked && s > 0 && i < v[s - 1].Length ? v[s - 1][i] : 0);
					max = Math.Max(max, v[s][i]);
					min = Math.Min(min, v[s][i]);
				}
				n = Math.Max(n, pts.Length);
			}
			if (!ay.AutoMin)
				min = ay.Min;
			double step = NiceStep(max - min, 4);
			max = Math.Max(min + step, Math.Ceiling(max / step) * step);

			if (n == 0)
				return;
			// osa X: hodnoty X prvni serie rovnomerne po kruhu
			PointF[] first = list[0].PointData.m_Points;
			double xs = first.Length > 1 ? first[0].X : 0, span = first.Length > 1 ? (first[first.Length - 1].X - xs) * first.Length / (first.Length - 1) : 360;
			if (span <= 0)
				span = 360;
			float fh = Font.GetHeight(g), lw = 0;
			foreach (KeyValuePair<double, string> a in Annos(ax, xs, xs + span - span / n, span / n))
				lw = Math.Max(lw, g.MeasureString(a.Value, Font).Width);
			float rad = Math.Min(r.Width / 2 - lw, r.Height / 2 - fh) - 4;
			if (rad < 5)
				return;
			PointF c = new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
			Func<double, double, PointF> polar = (deg, val) =>
			{
				double a = (ax.Reversed ? deg : -deg) * Math.PI / 180, rr = Math.Max(0, val - min) / (max - min) * rad;
				return new PointF(c.X + (float)(rr * Math.Sin(a)), c.Y - (float)(rr * Math.Cos(a)));
			};

			if (!ChartArea.PlotArea.BackColor.IsEmpty)
				using (SolidBrush b = new SolidBrush(ChartArea.PlotArea.BackColor))
					g.FillEllipse(b, c.X - rad, c.Y - rad, 2 * rad, 2 * rad);
			Action grid = () =>
			{
				using (SolidBrush tb = new SolidBrush(ForeColor))
				using (Pen sp = new Pen(Color.Gray, ax.Thickness))
				{
					for (int k = 1; min + k * step / 2 <= max + step / 4; k++)
					{
						float rr = (float)(k * step / 2 / (max - min) * rad);
						if (k % 2 == 0 ? ay.GridMajor.Visible : ay.GridMinor.Visible)
							g.DrawEllipse(k % 2 == 0 ? Pens.Gray : Pens.LightGray, c.X - rr, c.Y - rr, 2 * rr, 2 * rr);
					}
					foreach (KeyValuePair<double, string> a in Annos(ax, xs, xs + span - span / n, span / n))
					{
						double deg = (a.Key - xs) / span * 360;
						if (ax.GridMajor.Visible)
							g.DrawLine(sp, c, polar(deg, max));
						PointF q = polar(deg, max);
						SizeF ts = g.MeasureString(a.Value, Font);
						double ang = (ax.Reversed ? deg : -deg) * Math.PI / 180;
						g.DrawString(a.Value, Font, tb, q.X + (float)Math.Sin(ang) * (ts.Width / 2 + 2) - ts.Width / 2,
							q.Y - (float)Math.Cos(ang) * (ts.Height / 2 + 2) - ts.Height / 2);
					}
					foreach (KeyValuePair<double, string> a in Annos(ay, min, max, step))
					{
						PointF q = polar(0, a.Key);
						g.DrawString(a.Value, Font, tb, q.X + 2, q.Y);
					}
				}
			};
			if (!ax.OnTop)
				grid();
			for (int s = 0; s < list.Count; s++)
				m_Mapped.Add(new PointF[v[s].Length]);
			for (int s = list.Count - 1; s >= 0; s--)
			{
				ChartDataSeries cs = list[s];
				PointF[] m = m_Mapped[s];
				for (int i = 0; i < m.Length; i++)
					m[i] = polar(360.0 * i / n, v[s][i]);
				if (m.Length < 3)
					continue;
				bool spline = cs.FitType == FitTypeEnum.Spline;
				if (grp.Radar.Filled)
				{
					RectangleF bb = RectangleF.Inflate(new RectangleF(c.X - rad, c.Y - rad, 2 * rad, 2 * rad), 1, 1);
					using (Brush b = cs.FillStyle.FillType == FillTypeEnum.Gradient && !cs.FillStyle.Color2.IsEmpty
						? (Brush)new LinearGradientBrush(bb, cs.FillStyle.Color1, cs.FillStyle.Color2, 90f)
						: new SolidBrush(cs.FillStyle.Color1))
					{
						if (spline)
							g.FillClosedCurve(b, m);
						else
							g.FillPolygon(b, m);
					}
				}
				using (Pen pen = new Pen(cs.LineStyle.Color, cs.LineStyle.Thickness))
				{
					if (spline)
						g.DrawClosedCurve(pen, m);
					else
						g.DrawPolygon(pen, m);
				}
			}
			if (ax.OnTop)
				grid();
		}

		/// <summary>Vykresli pozadi a ramecek prvku (legenda, popisek).</summary>
		private static void DrawFrame(Graphics g, RectangleF r, Style style)
		{
			int rd = Math.Max(0, Math.Min(style.Border.Rounding.All * 2, (int)Math.Min(r.Width, r.Height)));
			using (GraphicsPath path = new GraphicsPath())
			{
				if (rd > 0)
				{
					path.AddArc(r.Left, r.Top, rd, rd, 180, 90);
					path.AddArc(r.Right - rd, r.Top, rd, rd, 270, 90);
					path.AddArc(r.Right - rd, r.Bottom - rd, rd, rd, 0, 90);
					path.AddArc(r.Left, r.Bottom - rd, rd, rd, 90, 90);
					path.CloseFigure();
				}
				else
					path.AddRectangle(r);
				if (!style.BackColor.IsEmpty)
					using (SolidBrush b = new SolidBrush(style.BackColor))
						g.FillPath(b, path);
				if (style.Border.BorderStyle != BorderStyleEnum.None)
					using (Pen p = new Pen(style.Border.BorderStyle == BorderStyleEnum.Inset ? SystemColors.ControlDark
						: SystemColors.ControlDarkDark, Math.Max(1, style.Border.Thickness)))
						g.DrawPath(p, path);
			}
		}

		/// <summary>Popisy osy: ValueLabels, jsou-li zadany, jinak hodnoty po kroku step.</summary>
		private static IEnumerable<KeyValuePair<double, string>> Annos(Axis axis, double min, double max, double step)
		{
			if (axis.AnnoMethod == AnnotationMethodEnum.ValueLabels && axis.ValueLabels.Count > 0)
			{
				foreach (ValueLabel vl in axis.ValueLabels)
					yield return new KeyValuePair<double, string>(vl.NumericValue, vl.Text);
				yield break;
			}
			for (int k = 0; min + k * step <= max + step / 4; k++)
			{
				double val = Math.Round((min + k * step) / step) * step;
				yield return new KeyValuePair<double, string>(val, val.ToString("0.####"));
			}
		}

		/// <summary>Zaokrouhleny krok (1, 2, 5 x 10^n), aby rozsah dal asi count dilku.</summary>
		private static double NiceStep(double range, int count)
		{
			double raw = range / count;
			if (!(raw > 0) || double.IsInfinity(raw))
				return 1;
			double mag = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / mag;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * mag;
		}

		#endregion
	}
}
