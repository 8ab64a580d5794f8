/*
 * Represents an emission component kind with no fields of its own. On save it only adds an
 * EmissionComponentEffluvial wrapper element around the base component element, and on load it
 * expects that wrapper.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Xml;
	
	public class EmissionComponentEffluvial : EmissionComponent
	{
		#region [- Consts and Fields -]
		
		internal const string nodeKeyGeneral = "EmissionComponentEffluvial";
		
		#endregion
		
		
		#region [- Constructors -]
		
		public EmissionComponentEffluvial()
			: 
			base()
		{
		}
		
		#endregion
		
		#region [- Properties -]
		
		public override string TypeAsString
		{
			get
			{
				return "Pach";
			} 
		}
		
		#endregion
		
		#region [- Methods -]
		
		public override string ToString()
		{
			return "-";
		}
		
		public override void Load(XmlNode node, WindRoseColl windRoseColl)
		{
			// Without the wrapper element nothing is loaded, but the change state is still
			// cleared.
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				base.Load(child, windRoseColl);
			}
			base.SetChange(false);
		}
		
		public override void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			base.Save(child);
			node.AppendChild(child);
			base.SetChange(false);
		}
		
		#endregion
	}
}
