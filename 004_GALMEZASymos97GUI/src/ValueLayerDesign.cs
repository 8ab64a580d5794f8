/*
 * Holds one value threshold paired with a color, and writes or reads that pair as a
 * ValueLayerDesign element with value and color attributes under a given XML node. Clone copies
 * both fields into a new instance, which is how the collection class makes deep copies of its
 * items.
 */
using System;
using System.Drawing;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;


namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Uchovava informace o designu (barva) vrstvy se zadanou hodnotou.
	/// </summary>
	public class ValueLayerDesign : IXmlPersistency, ICloneable
	{
		private const string nodeKeyGeneral = "ValueLayerDesign";
		private const string attrKeyValue = "value";
		private const string attrKeyColor = "color";

		//--------------

		private double _Value;
		private Color _Color = Color.White;

		public ValueLayerDesign(double value, Color color)
		{
			_Value = value;
			_Color = color;
		}

		public ValueLayerDesign() { }
        
		#region Properties

		public Color Color
		{
			get { return _Color; } 
			set { _Color = value; }
		}

		public double Value
		{
			get { return _Value; } 
			set { _Value = value; }
		}

		#endregion

		#region IXmlPersistency Members

		void IXmlPersistency.Save(XmlNode node)
		{
			XmlDocument doc = node.OwnerDocument;
			XmlNode item = doc.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

			MyXml.SetAttribute(item, attrKeyValue, _Value);
			MyXml.SetAttribute(item, attrKeyColor, _Color);

			node.AppendChild(item);
		}

		/// <summary>
		/// Reads only the first ValueLayerDesign child of the node; if there is none, both fields
		/// keep their current values, and those current values are also what gets passed to
		/// MyXml.GetAttribute for each attribute.
		/// </summary>
		void IXmlPersistency.Load(XmlNode node)
		{
			XmlNode item = node.SelectSingleNode(nodeKeyGeneral);

			if (item != null)
			{
				_Value = MyXml.GetAttribute(item, attrKeyValue, _Value);
				_Color = MyXml.GetAttribute(item, attrKeyColor, _Color);
			}
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new ValueLayerDesign(this.Value, this.Color);
		}

		#endregion
	}
}
