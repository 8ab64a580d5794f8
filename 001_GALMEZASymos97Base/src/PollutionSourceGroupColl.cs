using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Skupina zdrojů znečišťování.
	/// </summary>
	public class PollutionSourceGroupColl : MutableObjects, IXmlPersistency, IEnumerable 
	{ 
		/// <summary>
		/// Name of the XML child element that Save writes this list under and Load reads it from.
		/// </summary>
		const string nodeKeyGeneral = "PollutionSourceGroupColl";

		private ArrayList m_ItemColl = new ArrayList();
		/// <summary>
		/// Constructor
		/// </summary>
		public PollutionSourceGroupColl()	{}
	
		/// <summary>
		/// Přídáí položky.
		/// </summary>
		/// <returns>Nově přidaná položka.</returns>
		public PollutionSourceGroup Add()
		{	
			PollutionSourceGroup group = new PollutionSourceGroup();
			this.Add(group,true);
			return group;
		}

		/// <summary>
		/// Přídáí položky.
		/// </summary>
		/// <returns>Nově přidaná položka.</returns>
		public PollutionSourceGroup Add(string id, string description)
		{	
			PollutionSourceGroup group = new PollutionSourceGroup(id,description);
			this.Add(group,true);
			return group;
		}

		/// <summary>
		/// Přidání chybějících.
		/// </summary>
		/// <param name="item">Přidávaný prvek.</param>
		internal void AddOnlyMissing(PollutionSourceGroup item)
		{
			// Null items, and items whose Id equals one already present, are ignored. Nothing
			// tells the caller which case happened.
			if (item!=null)
			{
				bool isPresent = false;

				foreach (PollutionSourceGroup actitem in m_ItemColl)
				{
					if (actitem.Id==item.Id)
					{
						isPresent = true;
						break;
					}
				}

				// přídání pokud chybí
				if (!isPresent) this.Add(item);
			}
		}

		/// <summary>
		/// Přidání prvku zdroje znečišťování.
		/// </summary>
		/// <param name="item">Přidávaný prvek.</param>
		public void Add(PollutionSourceGroup item)
		{
			this.Add(item,true);
		}

		/// <summary>
		/// Odtranění prvku sáze
		/// </summary>
		/// <param name="item">Odstraňovaný prvek sazeb</param>
		public void Remove(PollutionSourceGroup item)
		{
			// Removing an item that is not in the list leaves it unchanged, but the collection is
			// still marked as changed.
			m_ItemColl.Remove(item); 
			base.SetChange();
		}

		/// <summary>
		/// Index přístup do kolekce.
		/// </summary>
		public PollutionSourceGroup this[int index]
		{
			set
			{
				PollutionSourceGroup oldItem = m_ItemColl[index] as PollutionSourceGroup;
				if (oldItem != null) oldItem.OnObjectChanged -= new ObjectChangedCallBack(item_OnObjectChanged);
				m_ItemColl[index] = value;
				if (value != null) value.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
				this.SetChange();
			}
			get
			{
				return m_ItemColl[index] as PollutionSourceGroup;
			}
		}

		/// <summary>
		/// Počet položek v kolekci
		/// </summary>
		public Int32 Count 
		{
			get { return m_ItemColl.Count; }
		}

		/// <summary>
		/// Přístup na první položku.
		/// </summary>
		/// <returns>Požadovaná reference na prvek.</returns>
		public PollutionSourceGroup GetFirst() 
		{
			if (m_ItemColl.Count > 0) return m_ItemColl[0] as PollutionSourceGroup;
			return null;
		}

		/// <summary>
		/// Přístup k položce podle ID.
		/// </summary>
		/// <param name="id">Klíč položky.</param>
		/// <returns>Reference na prvek.</returns>
		public PollutionSourceGroup this[string id]
		{
			get 
			{
				foreach (PollutionSourceGroup clu in m_ItemColl) 
				{
					if (clu.Id == id) return clu;
				}
				return null;
			}
		}


		/// <summary>
		/// Získání obsahu jako dictionary.
		/// </summary>
		/// <param name="addEmpty">Indikace přidání prázdné položky.</param>
		/// <returns>Data jako dictionary.</returns>
		public IDictionary GetAsDictionary(bool addEmpty)
		{
			ListDictionary ld = new ListDictionary();
			// The blank entry goes first, keyed by string.Empty. ListDictionary throws on a
			// duplicate key, so repeated Ids throw here. So does an empty Id while addEmpty is
			// set.
			if (addEmpty) ld.Add(string.Empty,string.Empty);

			foreach(PollutionSourceGroup pcl in m_ItemColl)
				ld.Add(pcl.Id,pcl);
			
			return ld;
		}

		#region INTERNAL
		private void Add(PollutionSourceGroup item, bool isSetChange)
		{
			m_ItemColl.Add(item);
			// Edits made on a group later also mark this collection as changed.
			item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
			if (isSetChange) this.SetChange();
		}
		#endregion

		#region IXmlPersistency
		/// <summary>
		/// Načtení z XML.
		/// </summary>
		/// <param name="node">Node.</param>
		public void Load(XmlNode node)
		{
			// Projetí kolekce daná kolekcí.
			foreach (XmlNode elementNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
			{
                // Every element becomes a group. Unlike clusters, there is no type check and no
                // skip for elements without children.
                PollutionSourceGroup pcl = new PollutionSourceGroup();
                pcl.Load(elementNode);
				// Groups are appended to those already present without raising a change. The flag
				// is cleared after the loop.
				this.Add(pcl,false);
			}
			base.SetChange(false);
		}


		/// <summary>
		/// Uložení do XML.
		/// </summary>
		/// <param name="node">Node.</param>
		public void Save(XmlNode node)
		{
			XmlPersistency.SetArrayList(node,nodeKeyGeneral,m_ItemColl);
			// After saving, the collection counts as unchanged.
			base.SetChange(false);
		}
		#endregion
		
		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_ItemColl.GetEnumerator();
		}

		#endregion

		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}

	}
}
