/*
 * Holds at most one concentration per pair of stability class and wind speed, keeping the highest
 * value seen for each pair. Store looks the pair up with the object indexer and either appends a
 * new entry or raises the existing one. GetMaximumConcentration then scans the list for the
 * overall peak. Loading needs a WindRose so that saved ids can be turned back into objects.
 */
using System.Xml;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Pole koncentrací s povětrnostními podmínkami.
	/// </summary>
	public class ConcentrationWithCMColl : Common.IXmlPersistency
	{
		private const string nodeKeyGeneral = "ConcentrationWithCMColl";
		
		private System.Collections.ArrayList m_ItemColl;


		public ConcentrationWithCMColl()
		{
			m_ItemColl = new System.Collections.ArrayList(11);
		}
		
		/// <summary>
		/// Přidej koncentraci. Jestliže existuje koncentrace se stejnou povětrnostní podmínkou, pokud je nová koncentrace větší, zvol toho záznam.
		/// </summary>
		public void Store(StabilityClass stabilityClass, WindSpeed windSpeed, double concentration)
		{
			// This is a linear scan, and the list grows by one entry only for a pair not seen
			// before.
			ConcentrationWithCM concentrationWithCM = this[stabilityClass, windSpeed];
			if ( concentrationWithCM == null)
			{
				m_ItemColl.Add(new ConcentrationWithCM(stabilityClass, windSpeed, concentration));
			}
			else
			{
				concentrationWithCM.SetMaxConcentration(concentration);
			}
		}
		
		/// <summary>
		/// Vrať koncentraci s maximální hodnotou.
		/// </summary>
		public ConcentrationWithCM GetMaximumConcentration()
		{
			ConcentrationWithCM maxConcentrationWithCM = null;
			foreach ( ConcentrationWithCM concentrationWithCM in m_ItemColl )
			{
				// The strict comparison keeps the earliest entry on a tie, and an empty list
				// returns null.
				if ( maxConcentrationWithCM == null || maxConcentrationWithCM.Concentration < concentrationWithCM.Concentration)
				{
					maxConcentrationWithCM = concentrationWithCM;
				}
			}
			return maxConcentrationWithCM;
		}

		public ConcentrationWithCM this[StabilityClass stabilityClass, WindSpeed windSpeed]
		{
			get
			{
				foreach (ConcentrationWithCM concentrationWithCM in m_ItemColl)
				{
					// Both the class and the speed must match by ==.
					if (concentrationWithCM.StabilityClass == stabilityClass && concentrationWithCM.WindSpeed == windSpeed)
					{
						return concentrationWithCM;
					}
				}
				return null;
			}
		}

		public ConcentrationWithCM this[int stabilityClassIndex, double windSpeed]
		{
			get
			{
				foreach (ConcentrationWithCM concentrationWithCM in m_ItemColl)
				{
					// Matches by class index and by speed rounded to four decimals, so a speed of
					// 2.50001 finds an entry stored for 2.5.
					if (concentrationWithCM.StabilityClass.StabilityClassIndex == stabilityClassIndex && 
					    System.Math.Round(concentrationWithCM.WindSpeed.Speed, 4) == System.Math.Round(windSpeed, 4))
					{
						return concentrationWithCM;
					}
				}
				return null;
			}
		}
		
		public virtual void Load(System.Xml.XmlNode node)
		{
			throw new System.NotImplementedException("Result.Load(XmlNode node)");
		}
		
		public void Load(System.Xml.XmlNode node, WindRose windRose)
		{
			// Reads only the child element named by nodeKeyGeneral and appends its items to the
			// current list.
			XmlNodeList nodeList = Common.XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral));
			foreach (XmlNode itemNode in nodeList)
			{
				m_ItemColl.Add(new ConcentrationWithCM(itemNode, windRose));
			}
		}
		
		public void Save(System.Xml.XmlNode node)
		{
			Common.XmlPersistency.SetArrayList(node, nodeKeyGeneral, this.m_ItemColl);
		}
	}
}
