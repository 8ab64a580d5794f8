/*
 * Represents the dust kind of emission component, adding one flag. The flag is stored on its own
 * EmissionComponentDust element, which wraps the base component element.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Xml;
	using GALMEZA.Library;
	
	public class EmissionComponentDust : EmissionComponent
	{
		#region [- Consts and Fields -]
		
		internal const string nodeKeyGeneral = "EmissionComponentDust";
		private const string attrKeyIsPM10Fallout = "isPM10Fallout";
		
		private bool m_IsPM10Fallout = false;
		
		#endregion
		
		
		#region [- Constructors -]
		
		public EmissionComponentDust()
			: 
			base()
		{
		}
		
		#endregion
		
		#region [- Properties -]
		
		public bool IsPM10Fallout
		{
			set
			{
				base.SetValue(ref m_IsPM10Fallout, value);
			} 
			get
			{
				return m_IsPM10Fallout;
			} 
		}
		
		public override string TypeAsString
		{
			get
			{
				return "Prach";
			} 
		}
		
		#endregion
		
		#region [- Methods -]
		
		public override string ToString()
		{
			// Shows the flag as "Ano" when it is set and "Ne" otherwise.
			return String.Format("Jako PM10: {0}", m_IsPM10Fallout ? "Ano" : "Ne");
		}
		
		public override void Load(XmlNode node, WindRoseColl windRoseColl)
		{
			// If there is no EmissionComponentDust element, base.Load is skipped as well, so none
			// of the shared fields are read. The change state is still cleared.
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				m_IsPM10Fallout = MyXml.GetAttribute(child, attrKeyIsPM10Fallout, m_IsPM10Fallout);
				base.Load(child, windRoseColl);
			}
			base.SetChange(false);
		}	
		
		public override void Save(XmlNode node)
		{
			// The flag attribute sits on the wrapper element. base.Save nests the shared
			// EmissionComponent element inside the wrapper before the wrapper is appended.
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			MyXml.SetAttribute(child, attrKeyIsPM10Fallout, m_IsPM10Fallout);
			base.Save(child);
			node.AppendChild(child);
			base.SetChange(false);
		}
		#endregion
	}
}
