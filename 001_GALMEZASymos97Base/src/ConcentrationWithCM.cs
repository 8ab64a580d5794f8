/*
 * Pairs one concentration value with the stability class and wind speed it was reached under, and
 * writes it to XML as the two ids plus the value. The XML constructor resolves those ids back to
 * objects through the given wind rose, so the rose must already hold the same classes and speeds.
 * Class and speed are fixed after construction, while the concentration can still change.
 */
using System;
using System.Xml;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Koncentrace a povětrnostní podmínky.
	/// </summary>
	public class ConcentrationWithCM : Common.IXmlPersistency
	{
		private const string attrKeyWindSpeedId = "windSpeedId";
		
		private const string attrKeyStabilityClassId = "stabilityClassId";
		
		private const string attrKeyConcentration = "concentration";

		private double m_Concentration;
		
		private readonly StabilityClass m_StabilityClass;
		
		private readonly WindSpeed m_WindSpeed;


		public ConcentrationWithCM(StabilityClass stabilityClass, WindSpeed windSpeed, double concentration)
		{
			this.m_StabilityClass = stabilityClass;
			this.m_WindSpeed = windSpeed;
			this.m_Concentration = concentration;
		}
		
		internal ConcentrationWithCM(XmlNode node, WindRose windRose)
		{
			string windSpeedId = Library.MyXml.GetAttribute(node, attrKeyWindSpeedId, string.Empty);
			string stabilityClassId = Library.MyXml.GetAttribute(node, attrKeyStabilityClassId, string.Empty);
			// The field is still 0 at this point, so 0 becomes the fallback when the attribute is
			// absent.
			this.m_Concentration = Library.MyXml.GetAttribute(node, attrKeyConcentration, this.m_Concentration);
			this.m_WindSpeed = windRose.WindSpeedColl[windSpeedId];
			this.m_StabilityClass = windRose.StabilityClassColl[stabilityClassId];
		}

		public double Concentration
		{ get { return this.m_Concentration; } set { this.m_Concentration = value; } }
		
		public StabilityClass StabilityClass { get { return this.m_StabilityClass; } }
		
		public WindSpeed WindSpeed { get { return this.m_WindSpeed; } }

		/// <summary>
		/// Nastav koncentraci na požadovanou hodnotu, jestliže je nová koncentrace vyšší než stará.
		/// </summary>
		public void SetMaxConcentration(double value)
		{
			// The value can only rise: storing 2.0 over 5.0 keeps 5.0, while storing 7.0 gives
			// 7.0.
			m_Concentration = System.Math.Max(m_Concentration, value);
		}

		public void Load(XmlNode node)
		{}
		
		public void Save(XmlNode node)
		{
			// Class and speed are written by Id only, which is what the XML constructor looks them
			// up by.
			Library.MyXml.SetAttribute(node, attrKeyWindSpeedId, this.m_WindSpeed.Id);
			Library.MyXml.SetAttribute(node, attrKeyStabilityClassId, this.m_StabilityClass.Id);
			Library.MyXml.SetAttribute(node, attrKeyConcentration, this.m_Concentration);
		}
	}
}
