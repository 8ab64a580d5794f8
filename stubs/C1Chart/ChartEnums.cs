// Stand-in for ComponentOne C1Chart (not the vendor's product): the enumerations, with the values the
// SYMOS'97 code uses.
namespace C1.Win.C1Chart
{
	/// <summary>Zpusob popisu osy.</summary>
	public enum AnnotationMethodEnum { ValueLabels }

	/// <summary>Zpusob pripojeni popisku ke grafu.</summary>
	public enum AttachMethodEnum { DataIndex }

	/// <summary>Druh ramecku.</summary>
	public enum BorderStyleEnum { None, Inset, Groove }

	/// <summary>Typ 2D grafu.</summary>
	public enum Chart2DTypeEnum { XYPlot, Radar }

	/// <summary>Umisteni legendy.</summary>
	public enum CompassEnum { East }

	/// <summary>Druh vyplne.</summary>
	public enum FillTypeEnum { Gradient }

	/// <summary>Prokladani bodu serie.</summary>
	public enum FitTypeEnum { Line, Spline }

	/// <summary>Format popisu osy.</summary>
	public enum FormatEnum { DecimalPlaces0Percent }

	/// <summary>Srafovani vyplne.</summary>
	public enum HatchStyleEnum { Cross }

	/// <summary>Umisteni popisku vuci bodu.</summary>
	public enum LabelCompassEnum { SouthEast }

	/// <summary>Vzor cary.</summary>
	public enum LinePatternEnum { Solid }

	/// <summary>Tvar symbolu bodu.</summary>
	public enum SymbolShapeEnum { Dot }

	/// <summary>Typ trendu.</summary>
	public enum TrendLineTypeEnum { Linear }
}
