/*
 * Keeps the ordered list of wind speeds and marks itself changed when speeds are added, removed or
 * edited. After each add or remove done outside Load it raises OnAddOrRemoveWindSpeed, so
 * listeners can react to the changed set. Load and Save move the list to and from XML and clear
 * the change flag.
 */
namespace GALMEZA.Symos97.Base
{
	public class WindSpeedColl : Common.MutableObjects, Common.IXmlPersistency, System.Collections.IEnumerable
	{
		public delegate void AddOrRemoveWindSpeedCallBack(object sender);

		public event AddOrRemoveWindSpeedCallBack OnAddOrRemoveWindSpeed;

		 const string nodeKeyGeneral="WindSpeedColl";

		#region Fields

		private System.Collections.ArrayList m_ItemColl=new System.Collections.ArrayList();

		#endregion

		#region Constructors

		public WindSpeedColl()
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// creates new empty wind speed
		/// </summary>
		/// <returns>added wind speed</returns>
		public WindSpeed Add()
		{
			WindSpeed windSpeed=new WindSpeed();
			this.Add(windSpeed,true);
			return windSpeed;
		}

		public void Add(WindSpeed item)
		{
			this.Add(item,true);
		}

		public WindSpeed Add(double speed)
		{
			WindSpeed item=new WindSpeed(speed);
			this.Add(item,true);
			return item;
		}

		/// <summary>
		/// Only adds with isSetChange true raise the event, so loading from XML raises nothing.
		/// </summary>
		private void Add(WindSpeed item, bool isSetChange)
		{
			this.m_ItemColl.Add(item);
			item.OnObjectChanged+=new ObjectChangedCallBack(item_OnObjectChanged);
			if (isSetChange)
			{
				this.SetChange();
				if(OnAddOrRemoveWindSpeed!=null)
					this.OnAddOrRemoveWindSpeed(this);
			}
		}

		/// <summary>
		/// The flag is set and the event raised even when item was not in the list.
		/// </summary>
		public void Remove(WindSpeed item)
		{
			this.m_ItemColl.Remove(item);
			this.SetChange();
			if(OnAddOrRemoveWindSpeed!=null)
				this.OnAddOrRemoveWindSpeed(this);
		}

		/// <summary>
		/// gets the wind speed at the location
		/// </summary>
		/// <param name="index">the location</param>
		/// <returns>returns the wind speed at the location</returns>
		public WindSpeed this[int index] 
		{
			get {return this.m_ItemColl[index] as WindSpeed;}
			// Replacing an element neither subscribes to its change event, sets the change flag
			// nor raises the add or remove event.
			set {this.m_ItemColl[index]=value ;}
		}

		/// <summary>
		/// gets the wind speed with the same id
		/// </summary>
		/// <param name="id">the id</param>
		/// <returns>returns the wind speed with the same id</returns>
		public WindSpeed this[string id] 
		{
			get
			{
				// Returns the first speed with a matching Id, or null if none matches.
				foreach(WindSpeed item in this.m_ItemColl)
				{
					if(item.Id==id)
						return item;
				}
				return null;
			}
		}
		
		/// <summary>
		/// gets wind speed count
		/// </summary>
		/// <returns>wind speed count</returns>
		public int Count
		{
			get
			{
				return this.m_ItemColl.Count;
			}
		}

		#endregion

		#region IXmlPersistency Members

		/// <summary>
		/// Loaded speeds are appended to any already held, and the flag is cleared afterwards.
		/// </summary>
		public void Load(System.Xml.XmlNode node)
		{
			System.Xml.XmlNodeList windSpeedColl=Common.XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral));
			foreach(System.Xml.XmlNode windSpeedNode in windSpeedColl)
			{
				WindSpeed windSpeed=new WindSpeed();
				windSpeed.Load(windSpeedNode);
				this.Add(windSpeed,false);
			}
			this.SetChange(false);
		}

		public void Save(System.Xml.XmlNode node)
		{
			Common.XmlPersistency.SetArrayList(node,nodeKeyGeneral,this.m_ItemColl);
			this.SetChange(false);
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.m_ItemColl.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Also reports a change when any held speed is changed, even if no change event reached
		/// this collection; the scan stops at the first changed item.
		/// </summary>
		public override bool IsChanged
		{
			get
			{
				if (base.IsChanged)
					return true;
				foreach(Common.MutableObjects item in this.m_ItemColl)
					if (item.IsChanged)
						return true;
				return false;
			}
		}

		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
	}
}
