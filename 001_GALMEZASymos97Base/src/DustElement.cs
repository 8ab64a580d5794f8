/*
 * Stores a diameter and a representation value as a pair and persists them as attributes of one
 * child element. Both constructors are internal, so instances are created only inside this
 * assembly; the parameterless one starts both values at zero.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Xml;
	using GALMEZA.Symos97.Common;
	using GALMEZA.Library;
	
	public class DustElement : MutableObjects, IXmlPersistency
	{
		#region [- Consts and Fields -]
		
		private const string nodeKeyGeneral = "DustElement";
		private const string attrKeyDiameter = "diameter";
		private const string attrKeyRepresentation = "representation";
		
		private double m_Diameter;
		private double m_Representation;
		
		#endregion
		
		
		#region [- Constructors -]
		
		internal DustElement()
			: 
			this(0, 0)
		{
		}
		
		internal DustElement(double diameter, double representation)
		{
			m_Diameter = diameter;
			m_Representation = representation;
		}
		
		#endregion
		
		
		#region [- Properties -]
		
		public double Diameter
		{
			get
			{
				return m_Diameter; 
			}
			set
			{
				base.SetValue(ref m_Diameter, value);
			}
		}
		
		public double Representation
		{
			get
			{
				return m_Representation; 
			}
			set
			{
				base.SetValue(ref m_Representation, value);
			}
		}
		
		#endregion
		
		
		#region [- Methods -]
		
		public override string ToString()
		{
			// Returns a bracketed pair: diameter 5 and representation 10 give "[5; 10]".
			return String.Format("[{0}; {1}]", m_Diameter, m_Representation);
		}
		
		#endregion
		
		#region [- IXmlPersistency Members -]
		
		public void Load(XmlNode node)
		{
			// Mirrors Save by looking for the child element under the given node. When that
			// element is missing, both values stay as they are, and the change state is cleared
			// either way.
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				m_Diameter = MyXml.GetAttribute(child, attrKeyDiameter, m_Diameter);
				m_Representation = MyXml.GetAttribute(child, attrKeyRepresentation, m_Representation);
			}
			base.SetChange(false);
		}
		
		public void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			MyXml.SetAttribute(child, attrKeyDiameter, m_Diameter);
			MyXml.SetAttribute(child, attrKeyRepresentation, m_Representation);
			node.AppendChild(child);
			base.SetChange(false);
		}
		
		#endregion
	}
}
