/*
 * Keeps a set of distinct concentration values in ascending order and persists them as one XML
 * attribute on a child element. Each value is both key and value of a sorted list, so enumeration
 * and the array export yield the same ascending sequence. Add, Clear, Load and Save raise or reset
 * the change flag inherited from the base.
 */
using System.Xml;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	public class ConcentrationColl : Common.MutableObjects, Common.IXmlPersistency, System.Collections.IEnumerable
	{
		private const string nodeKeyGeneral = "ConcentrationColl";

		private const string attrKeyItems = "items";

		private System.Collections.SortedList m_ItemColl = new System.Collections.SortedList(5);

		public ConcentrationColl()
		{ }
		
		/// <summary>
		/// Přidej hodnotu.
		/// </summary>
		public void Add(double value)
		{
			// Duplicates are ignored and do not raise the change flag; adding 3, 1, 3 leaves {1,
			// 3}, and GetAsArrayDouble then returns [1, 3].
			if (!m_ItemColl.ContainsKey(value))
			{
				m_ItemColl.Add(value, value);
				SetChange();
			}
		}
		
		/// <summary>
		/// Vyprázdni požadavky.
		/// </summary>
		public void Clear()
		{
			m_ItemColl.Clear();
			SetChange();
		}
		
		/// <summary>
		/// Počet položek.
		/// </summary>
		public int Count { get { return m_ItemColl.Count; } }
		
		public void Load(XmlNode node)
		{
			XmlNode nodeMy = node.SelectSingleNode(nodeKeyGeneral);
			if (nodeMy != null)
			{
				// Loaded items are appended to whatever the list already holds, since nothing is
				// cleared first.
				foreach (double item in Library.MyXml.GetAttribute(nodeMy, attrKeyItems, new double[]{}))
				{
					m_ItemColl.Add(item, item);
				}
			}
			// The flag is reset even when the child element is absent and nothing was read.
			SetChange(false);
		}
		
		public void Save(XmlNode node)
		{
			XmlNode nodeMy = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
			Library.MyXml.SetAttribute(nodeMy, attrKeyItems, this.GetAsArrayDouble());
			node.AppendChild(nodeMy);
			SetChange(false);
		}

		/// <summary>
		/// Return ConcentrationColl as array double.
		/// </summary>
		public double[] GetAsArrayDouble()
		{
			double[] concentrations = new double[m_ItemColl.Count];
			int counter = 0;
			foreach (double concentration in m_ItemColl.Values)
			{
				concentrations[counter++] = concentration;
			}
			return concentrations;
		}
		
		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_ItemColl.Values.GetEnumerator();
		}
	}
}
