/*
 * Keeps an ordered list of StabilityClass items and tracks whether the list or any item has
 * changed. Adding or removing an item marks the collection changed and raises
 * OnAddOrRemoveStabilityClass. Each added item also gets a change handler, so edits inside an item
 * mark the collection changed too. Load rebuilds items from XML without marking changes or raising
 * the event, and both Load and Save end by clearing the change flag. SetAyAndAz and
 * SetSymos97Index push settings to every item in list order.
 */
using GALMEZA.Symos97.Common;
using System.Xml;
using System.Collections;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Summary description for 稳定度类型コレクションクラス.
	/// </summary>
	public class StabilityClassColl : MutableObjects, IXmlPersistency, IEnumerable
	{
		/// <summary>
		/// Element name shared by Load and Save, so what Save writes is what Load later finds.
		/// </summary>
		private const string nodeKeyGeneral = "StabilityClassColl";

		public delegate void AddOrRemoveStabilityClassCallBack(object sender);

		public event AddOrRemoveStabilityClassCallBack OnAddOrRemoveStabilityClass;

		/// <summary>
		/// Holds StabilityClass items; the indexers, IsChanged and SetAyAndAz cast each element
		/// back to that type.
		/// </summary>
		private ArrayList m_ItemColl = new ArrayList(); //稳定度类型类的集合类

		public StabilityClassColl()
		{			
		}

		/// <summary>
		/// 稳定度类型ーを追加
		/// </summary>
		/// <returns></returns>
		public StabilityClass Add()
		{
			StabilityClass newStabilityClass = new StabilityClass();
			Add(newStabilityClass, true);
			return newStabilityClass;
		}

		public void Add(StabilityClass item)
		{
			Add(item, true);
		}


		/// <summary>
		/// 稳定度类型名称を使用して、稳定度类型を作成して追加
		/// </summary>
		/// <param name="id">id（いらない)</param>
		/// <param name="name">稳定度类型名称</param>
		/// <returns>作成新しい稳定度类型</returns>
		public StabilityClass Add(int id, string name)
		{
			// The id argument is ignored; the new item is built from the name alone.
			StabilityClass newStabilityClass = new StabilityClass(name);
			Add(newStabilityClass, true);
			return newStabilityClass;
		}

		/// <summary>
		/// 稳定度类型指标を使用して、稳定度类型を作成して追加
		/// </summary>
		/// <param name="id">id（いらない)</param>
		/// <param name="stabilityClassIndex">稳定度类型指标</param>
		/// <returns>作成新しい稳定度类型</returns>
		public StabilityClass Add(int id, int stabilityClassIndex)
		{
			StabilityClass newStabilityClass = new StabilityClass();
			// The new item takes its index, and its name, from stabilityClassIndex.
			newStabilityClass.SetByStabilityClassIndexWithName(stabilityClassIndex);
			Add(newStabilityClass, true);
			return newStabilityClass;
		}

		/// <summary>
		/// Load passes false so restored items neither mark the collection changed nor fire the
		/// event; the change handler is attached either way.
		/// </summary>
		private void Add(StabilityClass item, bool isSetChange)
		{
			m_ItemColl.Add(item);
			item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);

			if (isSetChange)
			{
				SetChange();

				if (OnAddOrRemoveStabilityClass != null)
				{
					OnAddOrRemoveStabilityClass(this);
				}

			}
		}

		public void Remove(StabilityClass item)
		{
			m_ItemColl.Remove(item);

			SetChange();

			if (OnAddOrRemoveStabilityClass != null)
			{
				OnAddOrRemoveStabilityClass(this);
			}
		}

		/// <summary>
		/// indexにより、稳定度类型を取得する
		/// </summary>
		public StabilityClass this[int index]
		{
			get
			{
				return m_ItemColl[index] as StabilityClass;
			}
			set
			{				
				m_ItemColl[index] = value;
			}
		}
			
		/// <summary>
		/// idパラメータにより、稳定度类型を取得する
		/// </summary>
		public StabilityClass this[string id]
		{
			get
			{
				// Linear search that returns the first item whose Id matches, or null when none
				// does.
				foreach (StabilityClass item in m_ItemColl)
				{
					if (item.Id == id)
						return item;
				}
				return null;
			}
		}

		/// <summary>
		/// 稳定度类型数を取得する
		/// </summary>
		public int Count
		{
			get 
			{
				return m_ItemColl.Count;
			}
		}

		/// <summary>
		/// f(y) f(z)計算公式により、对稳定度类型的参数ay az设定 
		/// </summary>
		/// <param name="concentrationCalculateMode"></param>
		public void SetAyAndAz(ConcentrationCalculateModeEnum concentrationCalculateMode)
		{
			foreach (object sc in m_ItemColl)
			{
				((StabilityClass)sc).SetAyAndAz(concentrationCalculateMode);
			}
		}


		public void SetSymos97Index()
		{
			// Indices follow list order from zero, so the third item gets 2.
			int index = 0;
			foreach (StabilityClass stabilityClass in m_ItemColl)
			{
				stabilityClass.SetStabilityClassIndex(index++);
			}
		}



		#region IXmlPersistency 成员
		/// <summary>
		/// XMLより稳定度类型コレクションをこの対象に復元する
		/// </summary>
		/// <param name="node">XML node</param>
		public void Load(XmlNode node)
		{
			XmlNode nodeXmlItems = node.SelectSingleNode(nodeKeyGeneral);

			foreach (XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(nodeXmlItems))
			{
				StabilityClass item = new StabilityClass();
				item.Load(itemNode);

				Add(item, false);
			}
			// Clears the flag after loading, so a freshly loaded collection reports unchanged
			// until edited.
			SetChange(false);
		}

		/// <summary>
		/// 稳定度类型コレクションをXMLにセーブする
		/// </summary>
		/// <param name="node"></param>
		public void Save(XmlNode node)
		{
			XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);

			SetChange(false);
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return m_ItemColl.GetEnumerator();
		}

		#endregion


		public override bool IsChanged
		{
			get
			{
				// The collection counts as changed if its own flag is set or any single item
				// reports a change.
				if (base.IsChanged)
					return true;

				foreach (object item in m_ItemColl)
				{
					if (((MutableObjects)item).IsChanged)
						return true;
				}

				return false;
			}
		}

		#region Event handler

		/// <summary>
		/// Forwards any item's change to the collection's own flag.
		/// </summary>
		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}

		#endregion
	}

}
