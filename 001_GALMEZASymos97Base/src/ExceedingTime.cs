/*
 * Accumulates a time value for one concentration threshold. During a pass, Compare latches the
 * first alfa whose value exceeds the threshold, separately for a first and a second value.
 * AddToExceedingTime then adds a share based on the latched alfa and resets the latches for the
 * next pass. Saved data holds only the threshold and the time.
 */
namespace GALMEZA.Symos97.Base
{
	using System.Xml;
	using GALMEZA.Symos97.Base;
	using GALMEZA.Symos97.Common;
	using GALMEZA.Library;
	
	public class ExceedingTime : IXmlPersistency
	{
		#region [- Consts and Fields -]
		
		private double m_Time;
		private double m_Concentration;
		
		private const string attrKeyConcentration = "concentration";
		private const string attrKeyTime = "time";
		
		// Vnitrni baliky pro vypocty
		private bool m_IsLock1;
		private bool m_IsLock2;
		private double m_Alfa1;
		private double m_Alfa2;
		
		#endregion
		
		#region [- Constructors -]
		
		internal ExceedingTime(double concentration, double time)
		{
			m_Concentration = concentration;
			m_Time = time;
			
			m_IsLock1 = false;
			m_IsLock2 = false;
		}
		
		internal ExceedingTime(double concentration)
			: 
			this(concentration, 0)
		{
		}
		
		internal ExceedingTime(XmlNode node)
			: 
			this(0, 0)
		{
			m_Concentration = MyXml.GetAttribute(node, attrKeyConcentration, m_Concentration);
			m_Time = MyXml.GetAttribute(node, attrKeyTime, m_Time);
		}
		
		#endregion
		
		
		#region [- Properties -]
		
		public double Time
		{
			get
			{
				return m_Time; 
			}
		}
		
		public double Concentration
		{
			get
			{
				return m_Concentration; 
			}
		}
		
		#endregion
		
		#region [- Methods -]
		
		internal void Compare(double value1, double alfa)
		{
			// Only the first exceeding call after a reset is kept; later calls leave m_Alfa1
			// unchanged.
			if ((!m_IsLock1) && (value1 > m_Concentration))
			{
				m_Alfa1 = alfa;
				m_IsLock1 = true;
			}
		}
		
		internal void Compare(double value1, double value2, double alfa)
		{
			Compare(value1, alfa);
			
			//2h konc.
			
			if ((!m_IsLock2) && (value2 > m_Concentration))
			{
				m_Alfa2 = alfa;
				m_IsLock2 = true;
			}
		}
		
		internal void AddToExceedingTime(double c, double frequency)
		{
			// Vytvoreni konc. casu
			m_Time += 8760 * ((c <= 160) ? m_Alfa1 : m_Alfa2) * frequency / 100;
			
			// Inicilzace promennych
			m_Alfa1 = 0;
			m_Alfa2 = 0;
			m_IsLock1 = false;
			m_IsLock2 = false;
		}
		
		internal void AddToExceedingTime(double frequency)
		{
			// Passing c as 0 always selects the first latched alfa.
			AddToExceedingTime(0, frequency);
		}
		#endregion
		
		#region [- IXmlPersistency Members -]
		
		/// <summary>
		/// This method is empty; stored values are read by the XmlNode constructor instead.
		/// </summary>
		public void Load(XmlNode node)
		{
		}
		
		public void Save(XmlNode node)
		{
			// The attributes go straight onto the given node, not onto a new child element.
			MyXml.SetAttribute(node, attrKeyConcentration, m_Concentration);
			MyXml.SetAttribute(node, attrKeyTime, m_Time);
		}
		#endregion
	}
}
