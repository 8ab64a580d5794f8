/*
 * Represents the gas kind of emission component, with a three-valued class and two flags. All
 * three are stored on an EmissionComponentGas wrapper element around the base component element.
 * The class drives both a short display code and the coefficient returned by GetKu.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Xml;
	using GALMEZA.Library;
	public class EmissionComponentGas : EmissionComponent
	{
		#region Nested type: GasClassEnum
		
		public enum GasClassEnum
		{
			TwentyHours,
			SixDays,
			TwoYears
		}
		#endregion
		
		#region [- Consts and Fields -]
		
		internal const string nodeKeyGeneral = "EmissionComponentGas";
		private const string attrKeyGasClass = "gasClass";
		private const string attrKeyIs8HourConcentration = "is8HourConcentration";
		private const string attrKeyIsSo2asPM10 = "isSO2asPM10";
		
		private bool m_Is8HourConcentration = false;
		private bool m_IsSO2asPM10 = false;
		private GasClassEnum m_GasClass = GasClassEnum.TwentyHours;
		
		#endregion
		
		
		#region [- Constructors -]
		
		public EmissionComponentGas()
			: 
			base()
		{
		}
		
		
		#endregion
		
		#region [- Properties -]
		
		public bool Is8HourConcentration
		{
			set
			{
				base.SetValue(ref m_Is8HourConcentration, value);
			} 
			get
			{
				return m_Is8HourConcentration;
			} 
		}
		
		public bool IsSO2asPM10
		{
			set
			{
				base.SetValue(ref m_IsSO2asPM10, value);
			} 
			get
			{
				return m_IsSO2asPM10;
			} 
		}
		
		/// <summary>
		/// The setter marks a change only when the new class differs from the current one.
		/// </summary>
		public GasClassEnum GasClass
		{
			set
			{
				if (m_GasClass != value)
				{
					m_GasClass = value;
					base.SetChange();
				}
			} 
			get
			{
				return m_GasClass;
			} 
		}
		
		public override string TypeAsString
		{
			get
			{
				return "Plyn";
			} 
		}
		
		#endregion
		
		#region [- Static Methods -]
		
		/// <summary>
		/// Maps each class to a two-character code; for example, SixDays gives "6D". "?" is
		/// returned only for a value outside the three members, such as a cast integer.
		/// </summary>
		public static string GetGasClassEnumAsString(EmissionComponentGas.GasClassEnum classEnum)
		{
			switch (classEnum)
			{
				case EmissionComponentGas.GasClassEnum.TwentyHours:
					return "2H";
				case EmissionComponentGas.GasClassEnum.SixDays:
					return "6D";
				case EmissionComponentGas.GasClassEnum.TwoYears:
					return "2R";
			}
			return "?";
		}
		
		#endregion
		
		#region [- Methods -]
		
		public override string ToString()
		{
			// Combines the class code with the two flags, each flag shown as "Ano" or "Ne".
			return String.Format("Setr.v atm.: {0}; Poč. den. SO2 jako PM10: {1}; Poč. 8 hod. konc.: {2}", GetGasClassEnumAsString(GasClass), m_IsSO2asPM10 ? "Ano" : "Ne", m_Is8HourConcentration ? "Ano" : "Ne");
		}
		
		/// <summary>
		/// Returns a fixed coefficient per class; for example, TwoYears gives 0.0000000159. A value
		/// outside the enum gets the TwentyHours coefficient.
		/// </summary>
		public double GetKu()
		{
			switch (m_GasClass)
			{
				case EmissionComponentGas.GasClassEnum.TwentyHours:
					return 0.0000139;
				case EmissionComponentGas.GasClassEnum.SixDays:
					return 0.00000193;
				case EmissionComponentGas.GasClassEnum.TwoYears:
					return 0.0000000159;
			}
			return 0.0000139;
		}
		
		public override void Load(XmlNode node, WindRoseColl windRoseColl)
		{
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				// The class is stored as the enum member name, with the current class name passed
				// as the default. Enum.Parse turns it back into the enum and throws for text that
				// names no member.
				m_GasClass = (EmissionComponentGas.GasClassEnum)Enum.Parse(typeof(EmissionComponentGas.GasClassEnum), MyXml.GetAttribute(child, attrKeyGasClass, m_GasClass.ToString()));
				m_IsSO2asPM10 = MyXml.GetAttribute(child, attrKeyIsSo2asPM10, m_IsSO2asPM10);
				m_Is8HourConcentration = MyXml.GetAttribute(child, attrKeyIs8HourConcentration, m_Is8HourConcentration);
				
				base.Load(child, windRoseColl);
			}
			
			base.SetChange(false);
		}
		
		public override void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			// Writes the name from ToString, which is the form the Enum.Parse in Load expects.
			MyXml.SetAttribute(child, attrKeyGasClass, m_GasClass.ToString());
			MyXml.SetAttribute(child, attrKeyIs8HourConcentration, m_Is8HourConcentration);
			MyXml.SetAttribute(child, attrKeyIsSo2asPM10, m_IsSO2asPM10);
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
