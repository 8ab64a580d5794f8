/*
 * Represents the NOx kind of emission component, whose only persisted setting is a three-valued
 * class. The class is stored on an EmissionComponentNOx wrapper element around the base component
 * element. It starts as SixDays and selects both the display code and the GetKu coefficient.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Xml;
	using GALMEZA.Library;
	
	public class EmissionComponentNOx : EmissionComponent
	{
		#region Nested type: NOxClassEnum
		
		public enum NOxClassEnum
		{
			TwentyHours,
			SixDays,
			TwoYears
		}
		#endregion
		
		#region [- Consts and Fields -]
		
		internal const string nodeKeyGeneral = "EmissionComponentNOx";
		private const string attrKeyNOxClass = "NOxClass";
		private const string attrKeyIs8HourConcentration = "is8HourConcentration";
		private const string attrKeyIsNO2ByNOx = "isNO2ByNOx";
		private const string attrKeyIsSo2asPM10 = "isSO2asPM10";
		
		private NOxClassEnum m_NOxClass = NOxClassEnum.SixDays;
		
		#endregion
		
		
		#region [- Constructors -]
		
		public EmissionComponentNOx()
			: 
			base()
		{
		}
		
		#endregion
		
		#region [- Properties -]
		
		
		public NOxClassEnum NOxClass
		{
			set
			{
				if (m_NOxClass != value)
				{
					m_NOxClass = value;
					base.SetChange();
				}
			} 
			get
			{
				return m_NOxClass;
			} 
		}
		
		public override string TypeAsString
		{
			get
			{
				return "NOx";
			} 
		}
		
		#endregion
		
		#region [- Static Methods -]
		
		/// <summary>
		/// Uses the same mapping as for the gas classes: TwentyHours gives "2H", SixDays "6D",
		/// TwoYears "2R", and anything else "?".
		/// </summary>
		public static string GetNOxClassEnumAsString(EmissionComponentNOx.NOxClassEnum classEnum)
		{
			switch (classEnum)
			{
				case EmissionComponentNOx.NOxClassEnum.TwentyHours:
					return "2H";
				case EmissionComponentNOx.NOxClassEnum.SixDays:
					return "6D";
				case EmissionComponentNOx.NOxClassEnum.TwoYears:
					return "2R";
			}
			return "?";
		}
		
		#endregion
		
		#region [- Methods -]
		
		public override string ToString()
		{
			return String.Format("Setr.v atm.: {0}", GetNOxClassEnumAsString(NOxClass));
		}
		
		/// <summary>
		/// Returns one coefficient per class; for example, the default SixDays gives 0.00000193. A
		/// value outside the enum gets the TwentyHours value.
		/// </summary>
		public double GetKu()
		{
			switch (m_NOxClass)
			{
				case EmissionComponentNOx.NOxClassEnum.TwentyHours:
					return 0.0000139;
				case EmissionComponentNOx.NOxClassEnum.SixDays:
					return 0.00000193;
				case EmissionComponentNOx.NOxClassEnum.TwoYears:
					return 0.0000000159;
			}
			return 0.0000139;
		}
		
		public override void Load(XmlNode node, WindRoseColl windRoseColl)
		{
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				// The class is parsed from the stored member name with Enum.Parse, which throws
				// for an unknown name. The current class name is passed as the default.
				m_NOxClass = (EmissionComponentNOx.NOxClassEnum)Enum.Parse(typeof(EmissionComponentNOx.NOxClassEnum), MyXml.GetAttribute(child, attrKeyNOxClass, m_NOxClass.ToString()));

				base.Load(child, windRoseColl);
			}
			
			base.SetChange(false);
		}
		
		public override void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			
			// Only the class is written on the wrapper before base.Save nests the shared element
			// inside it.
			MyXml.SetAttribute(child, attrKeyNOxClass, m_NOxClass.ToString());

			base.Save(child);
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
