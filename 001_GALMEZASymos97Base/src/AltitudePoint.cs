/*
 * Holds one point in the plane together with an altitude, and writes or reads both as attributes
 * of a single child element. The property setters go through the base SetValue. Load and Save
 * assign the fields directly and end with SetChange(false), so an object that has just been loaded
 * or saved starts out unchanged.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Drawing;
	using System.Xml;
	using GALMEZA.Symos97.Common;
	using GALMEZA.Library;
	
	public class AltitudePoint : MutableObjects, IXmlPersistency
	{
		#region [- Consts and Fields -]
		
		private const string nodeKeyGeneral = "AltitudePoint";
		private const string attrKeyAltitude = "altitude";
		private const string attrKeyPoint = "point";
		
		private float m_Altitude;
		private PointF m_Point;
		
		
		
		#endregion
		
		#region [- Constructors -]
		public AltitudePoint()
			: 
			base()
		{
		}
		
		public AltitudePoint(PointF point, float altitude)
			: 
			base()
		{
			m_Point = point;
			m_Altitude = altitude;
		}
		#endregion
		
		#region [- Methods -]
		
		/// <summary>
		/// Joins X, Y and the altitude with commas: point (10, 20) with altitude 300 gives
		/// "10,20,300".
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0},{1},{2}", m_Point.X, m_Point.Y, m_Altitude);
		}
		#endregion
		
		#region [- Properties -]
		
		public float Altitude
		{
			get
			{
				return m_Altitude;
			}
			set
			{
				base.SetValue(ref m_Altitude, value);
			}
		}
		
		public PointF Point
		{
			get
			{
				return m_Point;
			}
			set
			{
				base.SetValue(ref m_Point, value);
			}
		}
		#endregion
		
		#region [- IXmlPersistency Members -]
		/// <summary>
		/// Calls made through the IXmlPersistency interface land here and throw; only calls on the
		/// class type reach the public Load below.
		/// </summary>
		void IXmlPersistency.Load(XmlNode node)
		{
			throw new System.InvalidOperationException("Unsupported method.");
		}
		
		public virtual void Load(XmlNode node)
		{
			// Reads the child element that Save appends. If that element is absent, both fields
			// keep their current values.
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				m_Altitude = MyXml.GetAttribute(child, attrKeyAltitude, m_Altitude);
				m_Point = XmlPersistency.GetAttribute(child, attrKeyPoint, m_Point);
			}
			
			base.SetChange(false);
		}
		
		public virtual void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			MyXml.SetAttribute(child, attrKeyAltitude, m_Altitude);
			XmlPersistency.SetAttribute(child, attrKeyPoint, m_Point);
			
			node.AppendChild(child);
			base.SetChange(false);
		}
		
		#endregion
		
		#region [- Handlers (Member) -]
		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
		#endregion
	}
}
