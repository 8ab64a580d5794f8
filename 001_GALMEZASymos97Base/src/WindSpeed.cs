using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Domain of wind speed.
	/// </summary>
	public class WindSpeed : MutableObjects, IXmlPersistency
	{
		private const string nodeKeyGeneral     = "WindSpeed";

		private const string	attrKeySpeed		= "speed";
		private const string	attrKeyId			= "id";

		private		double		m_Speed;

		/// <summary>
		/// Create new empty WindSpeed.
		/// </summary>
		public WindSpeed()
		{
		}

		/// <summary>
		/// Unique id.
		/// </summary>
		public string Id
		{
			get { return m_Id; }
		}
		/// <summary>
		/// A new GUID is made for each instance; Load replaces it with the saved id so data records
		/// can find this speed again.
		/// </summary>
		private		string		m_Id				= Guid.NewGuid().ToString();

		/// <summary>
		/// Create new WindSpeed.
		/// </summary>
		/// <param name="speed"></param>
		public WindSpeed(double speed)
		{
			m_Speed = speed;
		}

		/// <summary>
		/// Wind speed. default zero, >= 0
		/// </summary>
		public double Speed
		{
			get{ return m_Speed; }
			set { SetValue(ref m_Speed,value); }
		}

		/// <summary>
		/// Load data from node.
		/// </summary>
		/// <param name="node">node</param>
		public void Load(XmlNode node)
		{
			XmlNode myNode = node.SelectSingleNode(nodeKeyGeneral);
			if( myNode!=null)
			{
				m_Id = Library.MyXml.GetAttribute(myNode, attrKeyId, m_Id);
				// Reads directly into the field, which skips SetValue; the change flag is then
				// cleared below.
				m_Speed	= Library.MyXml.GetAttribute(myNode, attrKeySpeed, m_Speed);
			}
			SetChange(false);
		}

		/// <summary>
		/// Save data to node.
		/// </summary>
		/// <param name="node">node</param>
		public void Save(XmlNode node)
		{
			XmlNode _node = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,String.Empty);

			Library.MyXml.SetAttribute(_node,attrKeyId,m_Id);
			Library.MyXml.SetAttribute(_node,attrKeySpeed,m_Speed);
			node.AppendChild(_node);
			SetChange(false);
		}
	}
}
