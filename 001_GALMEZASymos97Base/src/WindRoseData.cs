using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Frequency of  combination of stality class, wind speed and  direction.
	/// </summary>
	public class WindRoseData : MutableObjects, IXmlPersistency
	{
		/// <summary>
		/// Minimum of value.
		/// </summary>
		public  const double MinValue = 0.0;
		/// <summary>
		/// Maximum value.
		/// </summary>
		public	const	double		MaxValue = 100.0;

		const string nodeKeyGeneral     = "WindRoseData";

		private const string	attrKeyStabilityClassId		= "stabilityClassId";
		private const string	attrKeyWindSpeedId			= "windSpeedId";
		private const string	attrKeyDirection			= "direction";
		private const string	attrKeyValue				= "value";

		private StabilityClass	m_StabilityClass;
		private WindSpeed		m_WindSpeed;
		private int				m_Direction;
		private double			m_Value;

		/// <summary>
		/// Create new data.
		/// </summary>
		/// <param name="stabilityClass">stability class</param>
		/// <param name="windSpeed">wind speed</param>
		/// <param name="direction">direction</param>
		/// <param name="value">value</param>
		public WindRoseData( StabilityClass stabilityClass,   WindSpeed windSpeed, int direction, double value)
		{
			m_StabilityClass	= stabilityClass;
			m_WindSpeed			= windSpeed;
			m_Direction			= direction;
			m_Value				= value;
		}

		/// <summary>
		/// Create new data from XmlNode.
		/// </summary>
		/// <param name="node">xmlNode</param>
		/// <param name="stabilityClassColl">referenced stability class collection</param>
		/// <param name="windSpeedColl">referenced wind speed collection</param>
		internal WindRoseData(XmlNode node,  StabilityClassColl stabilityClassColl, WindSpeedColl windSpeedColl)
		{
			Load(node,stabilityClassColl, windSpeedColl);
		}

		/// <summary>
		/// Returns formated value.
		/// </summary>
		/// <returns>formated value</returns>
		public override string ToString()
		{
			// Formats with at least two decimal places, for example 5 gives "5.00" and 12.345
			// gives "12.35".
			return m_Value.ToString("0.#0");
		}

		/// <summary>
		/// Value of frequency in percent.
		/// </summary>
		public double Value
		{
			get { return m_Value; }
			// Values outside 0..MaxValue are handled by SetValue, using the name "Četnost".
			set { SetValue(ref m_Value,value,"Četnost", MinValue, MaxValue); }
		}
		
		/// <summary>
		/// Stability class.
		/// </summary>
		public StabilityClass StabilityClass
		{
			get{ return m_StabilityClass; }
		}
		
		/// <summary>
		/// Wind speed.
		/// </summary>
		public WindSpeed WindSpeed
		{
			get{ return m_WindSpeed; }
		}

		/// <summary>
		/// Direction (0 to N.DirectionCount)
		/// </summary>
		public int Direction
		{
			get{ return m_Direction; }
		}

		/// <summary>
		/// Load data from node.
		/// </summary>
		/// <param name="node">node</param>
		/// <param name="stabilityClassColl">stability class collection</param>
		/// <param name="windSpeedColl">wind speed collection</param>
		public void Load(XmlNode node, StabilityClassColl stabilityClassColl, WindSpeedColl windSpeedColl)
		{
			XmlNode myNode = node.SelectSingleNode(nodeKeyGeneral);
			// Each attribute falls back to the current field value when it is missing from the
			// node.
			m_Value = Library.MyXml.GetAttribute(myNode, attrKeyValue, m_Value);
			// The class and speed are looked up by the id saved in the file, so both collections
			// must already be loaded with the same ids.
			m_StabilityClass = stabilityClassColl[Library.MyXml.GetAttribute(myNode,attrKeyStabilityClassId,string.Empty)];
			m_WindSpeed = windSpeedColl[Library.MyXml.GetAttribute(myNode,attrKeyWindSpeedId,string.Empty)];
			m_Direction = Library.MyXml.GetAttribute(myNode, attrKeyDirection, m_Direction);

			SetChange(false);
		}

		/// <summary>
		/// Not use.
		/// </summary>
		/// <param name="node">node</param>
		public void Load( XmlNode node)
		{
			// Data records need the class and speed collections to resolve their ids, so loading
			// without them always throws.
			throw new Exception("Nesprávné použití funkce.");
		}

		/// <summary>
		/// Save data to node.
		/// </summary>
		/// <param name="node">node</param>
		public void Save(XmlNode node)
		{
			XmlNode _node = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,String.Empty);

			Library.MyXml.SetAttribute(_node,attrKeyValue,m_Value);
			Library.MyXml.SetAttribute(_node,attrKeyStabilityClassId,m_StabilityClass.Id);
			Library.MyXml.SetAttribute(_node,attrKeyWindSpeedId,m_WindSpeed.Id);
			Library.MyXml.SetAttribute(_node,attrKeyDirection,m_Direction);
			node.AppendChild(_node);
			SetChange(false);
		}
	}
}
