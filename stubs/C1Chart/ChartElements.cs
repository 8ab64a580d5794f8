// Stand-in for ComponentOne C1Chart (not the vendor's product): the settings objects of the chart that the
// SYMOS'97 code sets; C1Chart draws from them.
using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Win.C1Chart
{
	/// <summary>Kolekce prvku grafu; pridani a smazani prekresli graf.</summary>
	public class ChartCollection<T> : Collection<T>
	{
		internal readonly C1Chart m_Chart;
		internal ChartCollection(C1Chart chart) { m_Chart = chart; }
		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); m_Chart.Invalidate(); }
		protected override void ClearItems() { base.ClearItems(); m_Chart.Invalidate(); }
	}

	/// <summary>Styl prvku: pismo, barvy a ramecek.</summary>
	public class Style
	{
		public Font Font { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Border Border { get; } = new Border();
	}

	/// <summary>Ramecek prvku.</summary>
	public class Border
	{
		public BorderStyleEnum BorderStyle { get; set; }
		public int Thickness { get; set; } = 1;
		public Rounding Rounding { get; } = new Rounding();
	}

	/// <summary>Zaobleni rohu ramecku.</summary>
	public class Rounding
	{
		public int All { get; set; }
	}

	/// <summary>Nadpis grafu (a zaklad legendy).</summary>
	public class Title
	{
		internal readonly C1Chart m_Chart;
		private string m_Text;
		private bool m_Visible = true;
		internal Title(C1Chart chart) { m_Chart = chart; }
		public Style Style { get; } = new Style();
		public string Text { get { return m_Text; } set { m_Text = value; m_Chart.Invalidate(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; m_Chart.Invalidate(); } }
	}

	/// <summary>Legenda grafu; seznam serii s jejich barvou.</summary>
	public class Legend : Title
	{
		internal Legend(C1Chart chart) : base(chart) { Visible = false; }
		public CompassEnum Compass { get; set; }
	}

	/// <summary>Zapnuti interakce mysi.</summary>
	public class Interaction
	{
		public bool Enabled { get; set; }
	}

	/// <summary>Oblast grafu s osami.</summary>
	public class ChartArea
	{
		internal ChartArea(C1Chart chart) { AxisX = new Axis(chart); AxisY = new Axis(chart); }
		public Axis AxisX { get; }
		public Axis AxisY { get; }
		public PlotArea PlotArea { get; } = new PlotArea();
	}

	/// <summary>Vykreslovaci plocha uvnitr os.</summary>
	public class PlotArea
	{
		public Color BackColor { get; set; }
	}

	/// <summary>Osa grafu.</summary>
	public class Axis
	{
		private double m_Min;
		internal Axis(C1Chart chart) { ValueLabels = new ValueLabelsCollection(chart); }
		public string Text { get; set; }
		/// <summary>Pevne minimum osy; nastaveni vypne AutoMin.</summary>
		public double Min { get { return m_Min; } set { m_Min = value; AutoMin = false; } }
		public bool AutoMin { get; set; } = true;
		public FormatEnum AnnoFormat { get; set; }
		/// <summary>ValueLabels: popisy z ValueLabels, pokud nejake jsou, jinak cisla.</summary>
		public AnnotationMethodEnum AnnoMethod { get; set; }
		/// <summary>Mrizka a popisy osy se kresli az nad data.</summary>
		public bool OnTop { get; set; }
		/// <summary>U radaru: uhly po smeru hodinovych rucicek.</summary>
		public bool Reversed { get; set; }
		public int Thickness { get; set; } = 1;
		public GridStyle GridMajor { get; } = new GridStyle();
		public GridStyle GridMinor { get; } = new GridStyle();
		public ValueLabelsCollection ValueLabels { get; }
	}

	/// <summary>Mrizka osy.</summary>
	public class GridStyle
	{
		public bool Visible { get; set; }
	}

	/// <summary>Popis osy v dane hodnote.</summary>
	public class ValueLabel
	{
		public double NumericValue { get; set; }
		public string Text { get; set; }
	}

	/// <summary>Popisy osy.</summary>
	public class ValueLabelsCollection : ChartCollection<ValueLabel>
	{
		internal ValueLabelsCollection(C1Chart chart) : base(chart) { }
		public ValueLabel Add(double value, string text)
		{
			ValueLabel vl = new ValueLabel { NumericValue = value, Text = text };
			Add(vl);
			return vl;
		}
	}

	/// <summary>Skupiny grafu (pouziva se jen prvni).</summary>
	public class ChartGroups
	{
		internal ChartGroups(C1Chart chart) { Group0 = new ChartGroup(chart); }
		public ChartGroup Group0 { get; }
	}

	/// <summary>Skupina serii jednoho typu grafu.</summary>
	public class ChartGroup
	{
		internal ChartGroup(C1Chart chart) { ChartData = new ChartData(chart); }
		public Chart2DTypeEnum ChartType { get; set; }
		/// <summary>Hodnoty serii se scitaji (kazda serie lezi na predchozich).</summary>
		public bool Stacked { get; set; }
		public Radar Radar { get; } = new Radar();
		public ChartData ChartData { get; }
	}

	/// <summary>Nastaveni radaru.</summary>
	public class Radar
	{
		public bool Filled { get; set; }
	}

	/// <summary>Data skupiny: serie a trendy.</summary>
	public class ChartData
	{
		internal ChartData(C1Chart chart)
		{
			SeriesList = new ChartDataSeriesCollection(chart);
			TrendsList = new TrendsCollection(chart);
		}
		/// <summary>Hodnota, ktera znamena chybejici bod.</summary>
		public double Hole { get; set; } = double.NaN;
		public ChartDataSeriesCollection SeriesList { get; }
		public TrendsCollection TrendsList { get; }
	}

	/// <summary>Serie grafu.</summary>
	public class ChartDataSeriesCollection : ChartCollection<ChartDataSeries>
	{
		internal ChartDataSeriesCollection(C1Chart chart) : base(chart) { }
		public ChartDataSeries AddNewSeries()
		{
			ChartDataSeries s = new ChartDataSeries(m_Chart);
			Add(s);
			return s;
		}
	}

	/// <summary>Jedna serie bodu.</summary>
	public class ChartDataSeries
	{
		internal ChartDataSeries(C1Chart chart) { PointData = new ChartDataArray(chart); }
		public string Label { get; set; }
		public FitTypeEnum FitType { get; set; }
		public FillStyle FillStyle { get; } = new FillStyle();
		public LineStyle LineStyle { get; } = new LineStyle();
		public SymbolStyle SymbolStyle { get; } = new SymbolStyle();
		public ChartDataArray PointData { get; }
	}

	/// <summary>Body serie.</summary>
	public class ChartDataArray
	{
		private readonly C1Chart m_Chart;
		internal PointF[] m_Points = new PointF[0];
		internal ChartDataArray(C1Chart chart) { m_Chart = chart; }
		public void Clear() { m_Points = new PointF[0]; m_Chart.Invalidate(); }
		public void CopyDataIn(PointF[] data) { m_Points = (PointF[])data.Clone(); m_Chart.Invalidate(); }
	}

	/// <summary>Vypln (radaru).</summary>
	public class FillStyle
	{
		public Color Color1 { get; set; } = Color.Gray;
		/// <summary>Druha barva prechodu; prazdna = plna vypln.</summary>
		public Color Color2 { get; set; }
		public FillTypeEnum FillType { get; set; }
		public HatchStyleEnum HatchStyle { get; set; }
	}

	/// <summary>Styl cary.</summary>
	public class LineStyle
	{
		public int Thickness { get; set; } = 1;
		public Color Color { get; set; } = Color.Black;
		public LinePatternEnum Pattern { get; set; }
	}

	/// <summary>Symbol bodu; prazdna barva = barva cary.</summary>
	public class SymbolStyle
	{
		public SymbolShapeEnum Shape { get; set; }
		public int Size { get; set; } = 3;
		public Color Color { get; set; }
	}

	/// <summary>Trendy skupiny.</summary>
	public class TrendsCollection : ChartCollection<TrendLine>
	{
		internal TrendsCollection(C1Chart chart) : base(chart) { }
		public TrendLine AddNewTrendLine()
		{
			TrendLine tl = new TrendLine();
			Add(tl);
			return tl;
		}
	}

	/// <summary>Primka linearni regrese (nejmensi ctverce) jedne serie.</summary>
	public class TrendLine
	{
		public bool LegendEntry { get; set; } = true;
		public int SeriesIndex { get; set; }
		public TrendLineTypeEnum TrendLineType { get; set; }
		public bool Visible { get; set; } = true;
		public LineStyle LineStyle { get; } = new LineStyle();
	}

	/// <summary>Popisky grafu.</summary>
	public class ChartLabels
	{
		internal ChartLabels(C1Chart chart) { LabelsCollection = new LabelsCollection(chart); }
		public LabelsCollection LabelsCollection { get; }
	}

	/// <summary>Kolekce popisku.</summary>
	public class LabelsCollection : ChartCollection<Label>
	{
		internal LabelsCollection(C1Chart chart) : base(chart) { }
		public Label AddNewLabel()
		{
			Label l = new Label();
			Add(l);
			return l;
		}
	}

	/// <summary>Popisek pripojeny k bodu serie.</summary>
	public class Label
	{
		public AttachMethodEnum AttachMethod { get; set; }
		public AttachMethodData AttachMethodData { get; } = new AttachMethodData();
		public LabelCompassEnum Compass { get; set; }
		/// <summary>Odsazeni od bodu v pixelech.</summary>
		public int Offset { get; set; }
		public string Text { get; set; }
		public bool Visible { get; set; } = true;
		public Style Style { get; } = new Style();
	}

	/// <summary>Bod, ke kteremu je popisek pripojen.</summary>
	public class AttachMethodData
	{
		public int PointIndex { get; set; }
		public int SeriesIndex { get; set; }
		public int GroupIndex { get; set; }
	}
}
