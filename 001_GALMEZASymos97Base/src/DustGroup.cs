/*
 * Holds a named list of dust elements tagged with an id, and persists it to XML as one element
 * whose attributes carry the id and name and whose children are the items. Every item added here
 * or during Load is subscribed to its change event, so editing an item also marks the group as
 * changed. Save and Load reset the flag.
 */
using System;
using System.Collections;
using System.Xml;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Skupina částic.
	/// </summary>
	public class DustGroup : Common.MutableObjects, Common.IXmlPersistency, IEnumerable
	{
		private const string nodeKeyGeneral = "DustGroup";
		
		private const string attrKeyId = "id";
		
		private const string attrKeyName = "name";

		/// <summary>
		/// A new group gets a fresh GUID as its id; the internal constructor and Load can replace
		/// it.
		/// </summary>
		private string m_Id = Guid.NewGuid().ToString();
		
		private string m_Name = string.Empty;
		
		private ArrayList m_ItemColl = new ArrayList();

		/// <summary>
		/// Konstruktor
		/// </summary>
		public DustGroup()
		{ }

		internal DustGroup(string id, string name)
		{
			m_Id = id;
			m_Name = name;
		}

		/// <summary>
		/// Identifikace
		/// </summary>
		public string Id { get { return m_Id; } }
		
		/// <summary>
		/// Přidej prázdný element.
		/// </summary>
		public DustElement Add()
		{
			DustElement item = new DustElement();
			this.Add(item);
			return item;
		}
		
		public DustElement Add(double diameter, double representation)
		{
			DustElement item = new DustElement(diameter, representation);
			this.Add(item);
			return item;
		}
		
		/// <summary>
		/// Both public Add overloads go through here so that each new item is hooked to the group's
		/// change notification.
		/// </summary>
		private void Add(DustElement item)
		{
			m_ItemColl.Add(item);
			item.OnObjectChanged += new Common.MutableObjects.ObjectChangedCallBack(item_OnObjectChanged);
			SetChange();
		}
		
		public void Remove(DustElement item)
		{
			m_ItemColl.Remove(item);
			SetChange();
		}

		public DustElement this[int index]
		{
			get
			{
				return m_ItemColl[index] as DustElement;
			}
			set
			{
				m_ItemColl[index] = value;
			}
		}
		
		public int Count
		{
			get
			{
				return m_ItemColl.Count;
			}
		}

		public void Clear()
		{
			m_ItemColl.Clear();
		}
		
		/// <summary>
		/// Jméno.
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				SetValue(ref m_Name, value);
			}
		}

		public override string ToString()
		{
			string result = string.Empty;
			foreach (DustElement dustElement in m_ItemColl)
			{
				// Items are joined with "; " and the trailing separator is cut off afterwards, so
				// two items give "a; b" and an empty group gives an empty string.
				result += string.Format("{0}; ", dustElement);
			}
			if (result.Length > 2)
			{
				result = result.Substring(0, result.Length - 2);
			}
			return result;
		}
		
		public void Load(XmlNode node)
		{
			XmlNode nodeMy = node.SelectSingleNode(nodeKeyGeneral);
			// The current id and name are passed as fallbacks, so attributes missing in the XML
			// leave them unchanged.
			m_Id = Library.MyXml.GetAttribute(nodeMy, attrKeyId, m_Id);
			m_Name = Library.MyXml.GetAttribute(nodeMy, attrKeyName, m_Name);
			foreach (XmlNode itemNode in Common.XmlPersistency.GetNodeListForArrayList(nodeMy))
			{
				DustElement item = new DustElement();
				item.Load(itemNode);
				item.OnObjectChanged += new Common.MutableObjects.ObjectChangedCallBack(item_OnObjectChanged);
				m_ItemColl.Add(item);
			}
			SetChange(false);
		}
		
		public void Save(XmlNode node)
		{
			XmlNode nodeMy;
			// SetArrayList returns the element it wrote the items into, so the id and name
			// attributes land on that same element.
			nodeMy = Common.XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
			Library.MyXml.SetAttribute(nodeMy, attrKeyId, m_Id);
			Library.MyXml.SetAttribute(nodeMy, attrKeyName, m_Name);
			SetChange(false);
		}
		
		public IEnumerator GetEnumerator()
		{
			return m_ItemColl.GetEnumerator();
		}
		
		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
	}
}
