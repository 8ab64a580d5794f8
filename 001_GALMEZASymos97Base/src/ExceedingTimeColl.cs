/*
 * Holds one ExceedingTime per concentration threshold and forwards each Compare and
 * AddToExceedingTime call to every item, so a whole set of thresholds is updated in one pass. The
 * list is either built from a ConcentrationColl, with every time starting at zero, or filled from
 * XML.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.Collections;
	using System.Xml;
	using GALMEZA.Symos97.Base;
	using GALMEZA.Symos97.Common;
	
	public class ExceedingTimeColl : IEnumerable, IXmlPersistency
	{
		#region [- Consts and Fields -]
		
		private const string nodeKeyGeneral = "ExceedingTimeColl";
		
		private ArrayList m_ItemColl;
		
		#endregion
		
		#region [- Constructors -]
		
		internal ExceedingTimeColl(ConcentrationColl concentrationColl)
		{
			m_ItemColl = new ArrayList(concentrationColl.Count);
			IEnumerator enumerator = concentrationColl.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Each enumerated concentration is unboxed as a double; an item of any other type
				// throws InvalidCastException.
				m_ItemColl.Add(new ExceedingTime((double)enumerator.Current));
			}
		}
		
		internal ExceedingTimeColl()
		{
			m_ItemColl = new ArrayList(10);
		}
		
		
		#endregion
		
		#region [- Methods -]
		
		/// <summary>
		/// Searches the list in order using exact double equality. It returns the first match, or
		/// null when no threshold equals the given value.
		/// </summary>
		public ExceedingTime GetFor(double concentration)
		{
			foreach (ExceedingTime exceedingTime in m_ItemColl)
			{
				if (exceedingTime.Concentration == concentration)
				{
					return exceedingTime;
				}
			}
			return null;
		}
		
		public int Count
		{
			get
			{
				return m_ItemColl.Count;
			}
		}
		
		internal void Compare(double value, double alfa)
		{
			foreach (ExceedingTime exceedingTime in m_ItemColl)
			{
				exceedingTime.Compare(value, alfa);
			}
		}
		
		internal void Compare(double value1, double value2, double alfa)
		{
			foreach (ExceedingTime exceedingTime in m_ItemColl)
			{
				exceedingTime.Compare(value1, value2, alfa);
			}
		}
		
		/// <summary>
		/// Call this after the Compare calls of a pass: each item adds its share from its latched
		/// alfa and then resets for the next pass.
		/// </summary>
		internal void AddToExceedingTime(double c, double frequency)
		{
			foreach (ExceedingTime exceedingTime in m_ItemColl)
			{
				exceedingTime.AddToExceedingTime(c, frequency);
			}
		}
		
		internal void AddToExceedingTime(double frequency)
		{
			foreach (ExceedingTime exceedingTime in m_ItemColl)
			{
				exceedingTime.AddToExceedingTime(frequency);
			}
		}
		#endregion
		
		#region [- IEnumerable Members -]
		
		public IEnumerator GetEnumerator()
		{
			return m_ItemColl.GetEnumerator();
		}
		
		#endregion
		
		#region [- Ixmlpersistency -]
		public void Load(XmlNode node)
		{
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				// Items are appended to the existing list, which is not cleared first. Each
				// element is read by the ExceedingTime constructor that takes an XmlNode.
				foreach (XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(child))
				{
					ExceedingTime item = new ExceedingTime(itemNode);
					m_ItemColl.Add(item);
				}
			}
		}
		
		public void Save(XmlNode node)
		{
			// Writing the list is handed to XmlPersistency.SetArrayList, which is given the same
			// key that Load selects.
			XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
		}
		#endregion
	}
	
	
}
