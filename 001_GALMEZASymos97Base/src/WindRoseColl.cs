using System;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Ordered list of wind roses. Ids are kept unique within the list, and an edit to any
	/// contained rose marks the whole list changed.
	/// </summary>
	public class WindRoseColl : Common.MutableObjects, Common.IXmlPersistency, System.Collections.IEnumerable
	{
		 const string nodeKeyGeneral="WindRoseColl";

		#region Fields
		private System.Collections.ArrayList m_ItemColl=new System.Collections.ArrayList();

		#endregion

		#region Constructors

		public WindRoseColl(){}

		#endregion

		#region Methods

		#region Methods

		/// <summary>
		/// creates new empty wind rose
		/// </summary>
		/// <returns>added wind rose</returns>
		public WindRose Add()
		{
			WindRose x=new WindRose();
			Add(x,true);
			return x;
		}

		public void Add(WindRose item)
		{
			Add(item,true);
		}

		/// <summary>
		/// creates new default wind rose
		/// </summary>
		/// <returns>added wind rose</returns>
		public WindRose AddDefault()
		{
			WindRose x=WindRose.GetDefaultWindRose();
			Add(x,true);
			return x;
		}

		public void Remove(WindRose item)
		{
			this.m_ItemColl.Remove(item);
			this.SetChange();
		}

		/// <summary>
		/// gets the wind rose at the location
		/// </summary>
		/// <param name="index">the location</param>
		/// <returns>returns the wind rose at the location</returns>
		public WindRose this[int index] 
		{
			get {return this.m_ItemColl[index] as WindRose;}
			set
			{
				WindRose old=this.m_ItemColl[index] as WindRose;
				for(int i=0;i<this.m_ItemColl.Count;i++)
					if(i!=index && ((WindRose)this.m_ItemColl[i]).Id==value.Id)
						value.Id=System.Guid.NewGuid().ToString();
				if(old!=null)
					old.OnObjectChanged-=new ObjectChangedCallBack(item_OnObjectChanged);
				this.m_ItemColl[index]=value ;
				value.OnObjectChanged+=new ObjectChangedCallBack(item_OnObjectChanged);
				this.SetChange();
			}
		}

		/// <summary>
		/// gets the wind rose with the same id
		/// </summary>
		/// <param name="id">the id</param>
		/// <returns>returns the wind rose with the same id</returns>
		public WindRose this[string id] 
		{
			get
			{
				foreach(WindRose item in this.m_ItemColl)
				{
					// The first match wins, and the result is null when no rose has the id.
					if(item.Id==id)
						return item;
				}
				return null;
			}
		}
		
		/// <summary>
		/// gets wind rose count
		/// </summary>
		/// <returns>wind rose count</returns>
		public int Count
		{
			get
			{
				return this.m_ItemColl.Count;
			}
		}

		public WindRose GetFirst()
		{
			// Returns null on an empty list instead of throwing an index exception.
			if(this.m_ItemColl.Count!=0)
				return this[0];
			else
				return null;
		}

		public WindRose GetLast()
		{
			if(this.m_ItemColl.Count!=0)
				return this[this.m_ItemColl.Count-1];
			else
				return null;
		}

		/// <summary>
		/// imports external wind rose definition from text file
		/// </summary>
		/// <param name="fileName">file name</param>
		public void ImportWindRose(string fileName)
		{
			// The file is read before the rose is added, so a failing load leaves the list
			// untouched.
			WindRose item=new WindRose();
			item.Load(fileName);
			this.Add(item,true);
		}

		/// <summary>
		/// Keys are ids. Add keeps them unique, so ListDictionary.Add does not meet a duplicate
		/// key.
		/// </summary>
		public System.Collections.IDictionary GetAsDictionary()
		{
			System.Collections.Specialized.ListDictionary o = new System.Collections.Specialized.ListDictionary();
			foreach(WindRose item in this.m_ItemColl)
				o.Add(item.Id, item);
			return o;
		}

		/// <summary>
		/// An item whose id already occurs in the list gets a new GUID id, so the caller's object
		/// may come back with a different Id. Passing false skips marking the list changed, as
		/// during load.
		/// </summary>
		private void Add(WindRose item,bool isSetChange)
		{
			foreach(object i in this.m_ItemColl)
				if(((WindRose)i).Id == item.Id)
					item.Id = System.Guid.NewGuid().ToString();

			this.m_ItemColl.Add(item);
			item.OnObjectChanged+=new ObjectChangedCallBack(item_OnObjectChanged);
			if (isSetChange)
			{
				this.SetChange();
			}
		}

		#endregion

		#region IXmlPersistency Members

		public void Load(System.Xml.XmlNode node)
		{
			System.Xml.XmlNodeList windRoseColl=Common.XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral));
			foreach(System.Xml.XmlNode windRoseNode in windRoseColl)
			{
				WindRose windRose=new WindRose();
				windRose.Load(windRoseNode);
				this.Add(windRose,false);
			}
			// Items were added without marking, so freshly loaded roses count as unchanged.
			this.SetChange(false);
		}

		public void Save(System.Xml.XmlNode node)
		{
			Common.XmlPersistency.SetArrayList(node,nodeKeyGeneral,this.m_ItemColl);
			this.SetChange(false);
		}

		#endregion
		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.m_ItemColl.GetEnumerator();
		}

		#endregion

		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
	}
}
