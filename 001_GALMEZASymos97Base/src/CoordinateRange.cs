/*
 * Finds the bounding box of pollution sources and reference points, recording for each side the
 * extreme coordinate and the object that produced it. GetCoordinateRange creates four trackers and
 * feeds them every source location, both ends of each line source, and every reference point, then
 * wraps them in an instance. Protocol renders each tracker as a text report. Either collection may
 * be null, and the two single-argument overloads just pass null for the other.
 */
namespace GALMEZA.Symos97.Base
{
	public class CoordinateRange
	{
		/// <summary>
		/// Tracks one extreme, minimum or maximum, of one named coordinate together with the object
		/// that holds it.
		/// </summary>
		public class CoordinateRangeItem
		{
			private readonly string _CoordinateName;

			private readonly bool _IsMin;

			private object _Item;

			private float _Value;

			internal CoordinateRangeItem(string coordinateName, bool isMin)
			{
				_CoordinateName = coordinateName;
				_IsMin = isMin;
				// Starting at the opposite end of the float range lets the first offered value
				// replace it; if nothing is offered, Item stays null.
				_Value = _IsMin ? float.MaxValue : float.MinValue;
				_Item = null;
			}

			internal void SetObject(object item, float value)
			{
				// The strict comparisons keep the first object on ties: a minimum X tracker fed 5,
				// 3, 3 stores 3 together with the second object.
				if (_IsMin && value < _Value || !_IsMin && value > _Value)
				{
					_Value = value;
					_Item = item;
				}
			}

			public string CoordinateName
			{
				get
				{
					return _CoordinateName;
				}
			}

			public object Item
			{
				get
				{
					return _Item;
				}
			}

			public float Value
			{
				get
				{
					return _Value;
				}
			}

			public string Protocol
			{
				get
				{
					string itemName;
					// The line test comes before the general source test so that line sources are
					// described by their two endpoints.
					if (_Item is PollutionSourceLine)
					{
						PollutionSourceLine line = _Item as PollutionSourceLine;
						itemName = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0} zdroj č.{1} {2}-{3}", line.GetTypeAsString(), line.Number, line.StartPoint, line.EndPoint);
					}
					else if (_Item is PollutionSource)
					{
						PollutionSource source = _Item as PollutionSource;
						itemName = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0} zdroj č.{1} {2}", source.GetTypeAsString(), source.Number, source.Location);
					}
					else if (_Item is ReferencePoint)
					{
						ReferencePoint referencePoint = _Item as ReferencePoint;
						itemName = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "Ref.bod č.{0} {1}", referencePoint.Number, referencePoint.Location);
					}
					else if (this.Item != null)
					{
						itemName = Item.ToString();
					}
					else
					{
						// With no object, the report names the coordinate and the side but shows
						// no value.
						return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0} {1}: <nelze určit>", _CoordinateName, _IsMin ? "min" : "max");
					}
					return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0} {1}: {2:0.#0}\r\n{3}", _CoordinateName, _IsMin ? "min" : "max", this.Value, itemName);
				}
			}
		}

		private readonly CoordinateRangeItem _MinX;

		private readonly CoordinateRangeItem _MinY;

		private readonly CoordinateRangeItem _MaxX;

		private readonly CoordinateRangeItem _MaxY;

		/// <summary>
		/// The constructor is private, so instances come only from GetCoordinateRange.
		/// </summary>
		private CoordinateRange(CoordinateRangeItem minX, CoordinateRangeItem minY, CoordinateRangeItem maxX, CoordinateRangeItem maxY)
		{
			_MinX = minX;
			_MinY = minY;
			_MaxX = maxX;
			_MaxY = maxY;
		}

		public static CoordinateRange GetCoordinateRange(PollutionSourceColl pollutionSourceColl, ReferencePointColl referencePointColl)
		{
			CoordinateRangeItem minX = new CoordinateRangeItem("X", true);
			CoordinateRangeItem minY = new CoordinateRangeItem("Y", true);
			CoordinateRangeItem maxX = new CoordinateRangeItem("X", false);
			CoordinateRangeItem maxY = new CoordinateRangeItem("Y", false);

			if (pollutionSourceColl != null)
			{
				foreach (PollutionSource source in pollutionSourceColl)
				{
					// A line source contributes both endpoints, so its extent can set any side;
					// other sources contribute their single location.
					PollutionSourceLine line = source as PollutionSourceLine;
					if (line != null)
					{
						minX.SetObject(source, line.StartPoint.X);
						minY.SetObject(source, line.StartPoint.Y);
						maxX.SetObject(source, line.StartPoint.X);
						maxY.SetObject(source, line.StartPoint.Y);

						minX.SetObject(source, line.EndPoint.X);
						minY.SetObject(source, line.EndPoint.Y);
						maxX.SetObject(source, line.EndPoint.X);
						maxY.SetObject(source, line.EndPoint.Y);
					}
					else
					{
						minX.SetObject(source, source.Location.X);
						minY.SetObject(source, source.Location.Y);
						maxX.SetObject(source, source.Location.X);
						maxY.SetObject(source, source.Location.Y);
					}
				}
			}
			
			if (referencePointColl != null)
			{
				foreach (ReferencePoint referencePoint in referencePointColl)
				{
					minX.SetObject(referencePoint, referencePoint.Location.X);
					minY.SetObject(referencePoint, referencePoint.Location.Y);
					maxX.SetObject(referencePoint, referencePoint.Location.X);
					maxY.SetObject(referencePoint, referencePoint.Location.Y);
				}
			}

			return new CoordinateRange(minX, minY, maxX, maxY);
		}

		public static CoordinateRange GetCoordinateRange(PollutionSourceColl pollutionSourceColl)
		{
			return GetCoordinateRange(pollutionSourceColl, null);
		}

		public static CoordinateRange GetCoordinateRange(ReferencePointColl referencePointColl)
		{
			return GetCoordinateRange(null, referencePointColl);
		}

		public CoordinateRangeItem MinX
		{
			get
			{
				return _MinX;
			}
		}

		public CoordinateRangeItem MinY
		{
			get
			{
				return _MinY;
			}
		}

		public CoordinateRangeItem MaxX
		{
			get
			{
				return _MaxX;
			}
		}

		public CoordinateRangeItem MaxY
		{
			get
			{
				return _MaxY;
			}
		}

		public string Protocol
		{
			get
			{
				// Joins the four tracker reports with CRLF; each report spans two lines when an
				// object was found.
				return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0}\r\n{1}\r\n{2}\r\n{3}", _MinX.Protocol,  _MinY.Protocol, _MaxX.Protocol, _MaxY.Protocol);
			}
		}
	}
}
