/*
 * Holds the value cells of a wind rose, one WindRoseData per stability class, wind speed and
 * direction index, and marks itself changed through MutableObjects when cells are added or edited.
 * AlignData reshapes the cells to fit the given class and speed collections. The GetFor methods
 * and the three-key indexer select cells, and Sum totals their values. Loading needs the class and
 * speed collections, so only the three-argument Load works.
 */
using System;

namespace GALMEZA.Symos97.Base
{
	public class WindRoseDataColl : Common.MutableObjects, Common.IXmlPersistency, System.Collections.IEnumerable
	{
		const string nodeKeyGeneral="WindRoseDataColl";

		#region Fields
		private System.Collections.ArrayList m_ItemColl=new System.Collections.ArrayList();

		#endregion

		#region Constructors

		public WindRoseDataColl(){}

		#endregion

		#region Methods

		public void Add(WindRoseData item)
		{
			this.Add(item,true);
		}

		/// <summary>
		/// Subscribing makes any later edit of a cell mark this collection changed; passing false
		/// lets Load and AlignData add many cells and set the flag once.
		/// </summary>
		private void Add(WindRoseData item,bool isSetChange)
		{
			this.m_ItemColl.Add(item);
			item.OnObjectChanged+=new ObjectChangedCallBack(item_OnObjectChanged);
			if (isSetChange)
			{
				this.SetChange();
			}
		}

		/// <summary>
		/// Directions run from 0 to directionCount inclusive, so 2 classes, 3 speeds and
		/// directionCount 4 give 2*3*5 = 30 cells. An empty collection is filled with zero cells.
		/// Otherwise cells whose keys still match keep their values, missing ones start at zero,
		/// and cells for removed classes, speeds or directions are dropped.
		/// </summary>
		public void AlignData(StabilityClassColl stabilityClassColl, WindSpeedColl windSpeedColl, int directionCount)
		{
			if (this.m_ItemColl.Count==0)
			{
				foreach(StabilityClass stabilityClass in stabilityClassColl)
				{
					foreach(WindSpeed windSpeed in windSpeedColl)
					{
						for(int i=0;i<directionCount+1;i++)
						{
							this.Add(new WindRoseData(stabilityClass,windSpeed,i,0), false);
						}
					}
				}
				this.SetChange();
			}
			else
			{
				System.Collections.ArrayList newData=new System.Collections.ArrayList((stabilityClassColl.Count+1)*(windSpeedColl.Count+1)*(directionCount+2));
				foreach(StabilityClass stabilityClass in stabilityClassColl)
				{
					foreach (WindSpeed windSpeed in windSpeedColl)
					{
						for(int i=0;i<directionCount+1;i++)
						{
							WindRoseData item=this[stabilityClass,windSpeed,i];
							if (item==null) 
								item= new WindRoseData(stabilityClass,windSpeed,i,0);
							newData.Add(item);
						}
					}
				}
				this.m_ItemColl.Clear();
				foreach(WindRoseData item in newData)
				{
					this.Add(item, false);
				}
				this.SetChange();
			}
		}

		/// <summary>
		/// The result fills its list directly, so it subscribes to no change events and is not
		/// marked changed; its cells are the same objects as here.
		/// </summary>
		public WindRoseDataColl GetFor(StabilityClass stabilityClass)
		{
			WindRoseDataColl returnColl=new WindRoseDataColl();
			foreach(WindRoseData item in this.m_ItemColl)
			{
				if (item.StabilityClass==stabilityClass)
					returnColl.m_ItemColl.Add(item);
			}
			return returnColl;
		}

		public WindRoseDataColl GetFor(WindSpeed windSpeed)
		{
			WindRoseDataColl returnColl=new WindRoseDataColl();
			foreach(WindRoseData item in this.m_ItemColl)
			{
				if (item.WindSpeed==windSpeed)
					returnColl.m_ItemColl.Add(item);
			}
			return returnColl;
		}

		public WindRoseDataColl GetFor(int direction)
		{
			WindRoseDataColl returnColl=new WindRoseDataColl();
			foreach(WindRoseData item in this.m_ItemColl)
			{
				if (item.Direction==direction)
					returnColl.m_ItemColl.Add(item);
			}
			return returnColl;
		}

		public WindRoseDataColl GetFor(StabilityClass stabilityClass,int direction)
		{
			return GetFor(stabilityClass).GetFor(direction);
		}

		public WindRoseDataColl GetFor(WindSpeed windSpeed,int direction)
		{
			return GetFor(windSpeed).GetFor(direction);
		}

		public WindRoseDataColl GetFor(StabilityClass stabilityClass, WindSpeed windSpeed)
		{
			return GetFor(stabilityClass).GetFor(windSpeed);
		}

		/// <summary>
		/// Returns the first cell whose three keys all match with ==, or null, which AlignData uses
		/// to create missing cells.
		/// </summary>
		public WindRoseData this[StabilityClass stabilityClass, WindSpeed windSpeed, int direction] 
		{
			get
			{
				foreach(WindRoseData item in this.m_ItemColl)
				{
					if (item.StabilityClass==stabilityClass && item.WindSpeed==windSpeed && item.Direction==direction)
						return item;
				}
				return null;
			}
		}

		/// <summary>
		/// Each Value is added as decimal, so 0.1 + 0.2 sums to exactly 0.3 before the single
		/// conversion back to double; an empty collection gives 0.
		/// </summary>
		public double Sum()
		{
			decimal returned=new decimal();
			foreach(WindRoseData item in this.m_ItemColl)
			{
				returned=returned + Convert.ToDecimal(item.Value);
			}
			return Convert.ToDouble(returned);
		}

		#endregion

		#region IXmlPersistency Members

		public void Load(System.Xml.XmlNode node,StabilityClassColl stabilityClassColl, WindSpeedColl windSpeedColl)
		{
			System.Xml.XmlNodeList windRoseDataNodes=Common.XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral));
			foreach(System.Xml.XmlNode windRoseDataNode in windRoseDataNodes)
			{
				WindRoseData windRoseData=new WindRoseData(windRoseDataNode,stabilityClassColl,windSpeedColl);
				this.Add(windRoseData,false);
			}
			this.SetChange(false);
		}

		/// <summary>
		/// Always throws, because cells cannot be built without the class and speed collections.
		/// </summary>
		public void Load(System.Xml.XmlNode node)
		{
			throw new Exception("Nesprávné použití funkce.");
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

		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
	}
}
