using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Text;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Shluk zdrojů znečišťování.
	/// </summary>
	public class PollutionSourceClusterColl : MutableObjects, IXmlPersistency, IEnumerable 
	{ 
		/// <summary>
		/// Name of the XML child element that Save writes this list under and Load reads it from.
		/// </summary>
		const string nodeKeyGeneral = "PollutionSourceClusterColl";

		private ArrayList m_ItemColl = new ArrayList();
		/// <summary>
		/// Constructor
		/// </summary>
		public PollutionSourceClusterColl()	{}

		/// <summary>
		/// Přídáí položky.
		/// </summary>
		/// <returns>Nově přidaná položka.</returns>
		public PollutionSourceClusterIrregular AddIrregular()
		{	
			PollutionSourceClusterIrregular clu = new PollutionSourceClusterIrregular();
			this.Add(clu, true);
			return clu;
		}

		/// <summary>
		/// Přídáí položky.
		/// </summary>
		/// <returns>Nově přidaná položka.</returns>
		public PollutionSourceClusterLinear AddLinear()
		{	
			PollutionSourceClusterLinear clu = new PollutionSourceClusterLinear();
			this.Add(clu, true);
			return clu;
		}

		/// <summary>
		/// Přidání prvku zdroje znečišťování.
		/// </summary>
		/// <param name="item">Přidávaný prvek.</param>
		public void Add(PollutionSourceCluster item)
		{
			this.Add(item,true);
		}

		/// <summary>
		/// Přidání chybějících.
		/// </summary>
		/// <param name="item">Přidávaný prvek.</param>
		/// <returns>TRUE pokud je doplněno.</returns>
		internal bool AddOnlyMissing(PollutionSourceCluster item)
		{
			// A null item returns false. An item whose Id equals one already present is dropped
			// and the existing item is kept. The result is true only when the item was actually
			// added.
			if (item!=null)
			{
				// Set to true once an item with the same Id is found. Only then is the new item
				// skipped.
				bool isPresent = false;

				foreach (PollutionSourceCluster actitem in m_ItemColl)
				{
					if (actitem.Id==item.Id)
					{
						isPresent = true;
						break;
					}
				}
				

				// přídání pokud chybí
				if (!isPresent) this.Add(item);
				return !isPresent;
			}
			return false;
		}


		/// <summary>
		/// Odtranění prvku sáze
		/// </summary>
		/// <param name="item">Odstraňovaný prvek sazeb</param>
		public void Remove(PollutionSourceCluster item)
		{
			// Removing an item that is not in the list leaves it unchanged, but the collection is
			// still marked as changed.
			m_ItemColl.Remove(item); 
			base.SetChange();
		}

		/// <summary>
		/// Index přístup do kolekce.
		/// </summary>
		public PollutionSourceCluster this[int index]
		{
			set
			{
				m_ItemColl[index] = value;
			}
			get
			{
				return m_ItemColl[index] as PollutionSourceCluster;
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
		public PollutionSourceCluster GetFirst() 
		{
			if (m_ItemColl.Count > 0) return m_ItemColl[0] as PollutionSourceCluster;
			return null;
		}

		/// <summary>
		/// Přístup k položce podle ID.
		/// </summary>
		/// <param name="id">Klíč položky.</param>
		/// <returns>Reference na prvek.</returns>
		public PollutionSourceCluster this[string id]
		{
			get 
			{
				foreach (PollutionSourceCluster clu in m_ItemColl) 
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
			// duplicate key, so two items with the same Id throw here. So does an item with an
			// empty Id while addEmpty is set.
			if (addEmpty) ld.Add(string.Empty,string.Empty);

			foreach(PollutionSourceCluster clu in m_ItemColl)
				ld.Add(clu.Id,clu);
			
			return ld;
		}

		/// <summary>
		/// Načtení obsahu z CSV souboru.
		/// </summary>
		/// <param name="fileName">Jméno souboru.</param>
		public void LoadV2003(string fileName)
		{
			// A blank name is rejected before any file is opened.
			if (fileName.Length==0) throw new InvalidOperationException("Missing 'fileName'.");

			FileStream fs = null;
			StreamReader sr = null;
			int imported=0;

			try
			{
				fs = new FileStream(fileName,FileMode.Open,FileAccess.Read);
				sr = new StreamReader(fs,Encoding.GetEncoding("Windows-1250"));    // Convert DBF:  IBM852   CSV: Windows-1250 , Teletext (Czech)
				
				// Načítání jednotlivých objektů
				string line = sr.ReadLine();
				while  (line != null)
				{
					if (line.Length>0)
					{
						PollutionSourceCluster pc;
						// Only the first and third comma-separated fields are read. Any further
						// fields are ignored.
						string[] val = line.Split(',');

						// Lines with fewer than three fields are skipped silently.
						if (val.Length>=3)
						{
							try
							{
								// A field that does not parse throws here. The empty catch below
								// then drops only this line and reading goes on.
								int id = Convert.ToInt32(val[0].Trim());

								// Invariant culture makes the decimal separator a point, whatever
								// the system settings.
								double qs = Convert.ToDouble(val[2].Trim(),NumberFormatInfo.InvariantInfo);
								string note = string.Format("Import '{0}'",line.Trim());
								// The id decides the type: below 1000 gives an irregular cluster,
								// otherwise a linear one. For example, "1200,x,3.5" becomes a
								// linear cluster with Id "1200", qs 3.5 and note "Import
								// '1200,x,3.5'".
								if (id < 1000) pc = new PollutionSourceClusterIrregular(id.ToString(),note,qs);
                                else pc = new PollutionSourceClusterLinear(id.ToString(), note, qs);

								// An Id that is already present is not replaced, and only newly
								// added lines are counted.
								if (this.AddOnlyMissing(pc)) imported++;
							}
							catch (Exception) {}
						}
					}

                    // Další řádek.
				    line = sr.ReadLine();
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// Uzavření souboru.
				if (fs!=null) fs.Close();
				if (sr!=null) sr.Close();
			}
			// Priznak zmeny.
			if (imported>0) base.SetChange();
		}

		/// <summary>
		/// Nastavení NPZ k jednotlivým shlukům. Musí také nastavit pollutionSourceCluster v kolekci PollutionSource.
		/// </summary>
		/// <param name="pollutionSourceColl">Kolekce zdrojů znečišťování.</param>
		public void SetNPZ(PollutionSourceColl pollutionSourceColl)
		{
			// Nastavení na 0
			foreach (PollutionSourceCluster clu in m_ItemColl)
			{
				// Counts are cleared first so that repeated calls do not add up.
				clu.ClearNPZ();
			}
			// Projímání zdrojů znečišťování.
			foreach (PollutionSource ps in pollutionSourceColl)
			{
				// Sources without a cluster are not counted.
				if (ps.PollutionSourceCluster!=null) ps.PollutionSourceCluster.NPZInc();
			}
		}

		#region INTERNAL
		private void Add(PollutionSourceCluster item, bool isSetChange)
		{
			m_ItemColl.Add(item);
			// Edits made on an item later also mark this collection as changed.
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
				// Elements without children are skipped. The type comes from the name of the first
				// child.
				if (elementNode.ChildNodes.Count>0)
				{
					// Podle elementu jaký objekt je.
					XmlNode firstNode = elementNode.ChildNodes[0];

					// The element name "PollutionSourceClusterLineal" maps to the linear type. Any
					// other name is skipped.
					PollutionSourceCluster pc;
					if (firstNode.Name == "PollutionSourceClusterIrregular") pc = new PollutionSourceClusterIrregular();
					else if (firstNode.Name == "PollutionSourceClusterLineal") pc = new PollutionSourceClusterLinear();
					else pc = null;

					if (pc!=null)
					{
						pc.Load(elementNode);
						// Items are appended to those already present without raising a change.
						// The flag is cleared after the loop, so loaded data counts as unchanged.
						this.Add(pc,false);
					}
					// Přeskok máléo čehokoli.
				}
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
