using System;
using System.Collections;
using System.Xml;
using System.IO;

using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Ordered list of emission components. Its change flag is raised when the list changes or when
	/// any component in it changes.
	/// </summary>
	public class EmissionComponentColl : MutableObjects
	{
		#region Consts

		const string nodeKeyGeneral = "EmissionComponentColl";

		#endregion

		#region Fields

		/// <summary>
		/// Holds only EmissionComponent instances. Every member added through Add is subscribed to
		/// item_OnObjectChanged.
		/// </summary>
		ArrayList	m_ItemColl = new ArrayList();

		#endregion

		#region Methods

		/// <summary>
		/// Add a dust.
		/// </summary>
		/// <returns></returns>
		public EmissionComponentDust		AddDust()
		{
			EmissionComponentDust	dust;

			dust = new EmissionComponentDust();
			Add(dust);

			return	dust;
		}

		public EmissionComponentGas		AddGas()
		{
			EmissionComponentGas	gas;

			gas = new EmissionComponentGas();
			Add(gas);

			return	gas;
		}

		public EmissionComponentEffluvial		AddEffluvial()
		{
			EmissionComponentEffluvial		effluvial;

			effluvial = new EmissionComponentEffluvial();
			Add(effluvial);

			return	effluvial;
		}

		public EmissionComponentNOx		AddNOx()
		{
			EmissionComponentNOx		nox;

			nox = new EmissionComponentNOx();
			Add(nox);

			return nox;
		}

		/// <summary>
		/// Add an EmissionComponent
		/// </summary>
		/// <param name="item"></param>
		public void		Add(EmissionComponent item)
		{
			Add(item, true);
		}

		/// <summary>
		/// Remove an EmissionComponent
		/// </summary>
		/// <param name="item"></param>
		public void		Remove(EmissionComponent item)
		{
			m_ItemColl.Remove(item);
			SetChange();
		}

		/// <summary>
		/// Accessor by position
		/// </summary>
		public EmissionComponent	this[int index]
		{
			get {return m_ItemColl[index] as EmissionComponent;}
			set {m_ItemColl[index] = value;}
		}

		/// <summary>
		/// Accessor on ID
		/// </summary>
		public EmissionComponent	this[string id]
		{
			// Linear search. With duplicate ids the first match wins, and null is returned when
			// none match.
			get
			{
				foreach(EmissionComponent item in m_ItemColl)
				{
					if (item.Id==id)
						return	item;
				}
				
				return	null;
			}
		}

		/// <summary>
		/// Count.
		/// </summary>
		public int				Count
		{
			get	{return	m_ItemColl.Count;}
		}

		/// <summary>
		/// Get the first item.
		/// </summary>
		/// <returns>First item</returns>
		public EmissionComponent	GetFirst()
		{
			if (m_ItemColl.Count > 0)
				return	m_ItemColl[0] as EmissionComponent;
			else
				return	null;
		}

		/// <summary>
		/// Get the last item.
		/// </summary>
		/// <returns>Last item</returns>
		public EmissionComponent	GetLast()
		{
			if (m_ItemColl.Count > 0)
				return	m_ItemColl[m_ItemColl.Count-1] as EmissionComponent;
			else
				return	null;
		}

		/// <summary>
		/// Get all EmissionComponents of a type selected.
		/// </summary>
		/// <param name="type">Type to select</param>
		public EmissionComponentColl	 GetFor(Type type)
		{
			// Matches the exact runtime type, so subclasses of the given type are left out. The
			// result shares the same item objects and is flagged as changed by its own Add calls.
			EmissionComponentColl			resultColl = new EmissionComponentColl();

			foreach(EmissionComponent item in m_ItemColl)
			{
				if (item.GetType()==type)
					resultColl.Add(item);
			}

			return resultColl;
		}

		/// <summary>
		/// Import an EmissionComponent
		/// from file.
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="windRoseColl">WindRoseColl associated</param>
		public void				Import(string fileName, WindRoseColl windRoseColl)
		{
			// A null name fails here with NullReferenceException rather than with the message
			// below.
			if (fileName.Length == 0)
				throw new InvalidOperationException("Missing 'fileName'.");

			XmlDocument doc = new XmlDocument();
			// Stops the document from resolving external DTDs or entities while loading.
			doc.XmlResolver = null;

			System.IO.FileStream	fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			doc.Load(fs);
			fs.Close();

			try
			{
				XmlNode		node = doc.DocumentElement;

				if (node!=null)
				{
					// Only the first child of the root element chooses the component kind, and the
					// whole root is then passed to the item's Load. An unknown kind imports
					// nothing.
					EmissionComponent	item = InstanceFactory(node.ChildNodes[0]);
					if (item!=null)
					{
						item.Load(node, windRoseColl);
						Add(item);
					}

				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// Always set the change because if something is loaded, the original object has changed.
				SetChange();
			}
		}

		/// <summary>
		/// Return the EmissionComponent adequat.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public static EmissionComponent		InstanceFactory(XmlNode node)
		{
			EmissionComponent		item;
		
			// Names are compared case-sensitively and must match exactly. Any other name yields
			// null, which callers skip.
			if (node.Name == "EmissionComponentGas")
				item = new EmissionComponentGas();
			else if (node.Name == "EmissionComponentDust")
				item = new EmissionComponentDust();
			else if (node.Name == "EmissionComponentEffluvial")
				item = new EmissionComponentEffluvial();
			else if (node.Name == "EmissionComponentNOx")
				item = new EmissionComponentNOx();
			else
				item = null;

			return	item;
		}

		/// <summary>
		/// Repoints every component that references itemOld to itemNew, so after a wind rose is
		/// replaced no component still refers to the old one.
		/// </summary>
		public void				UpdateFor(WindRose itemOld, WindRose itemNew)
		{
			foreach(EmissionComponent item in m_ItemColl)
			{
				if (item.WindRose == itemOld)
					item.WindRose = itemNew;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Get all enabled EmissionComponent.
		/// </summary>
		/// <returns></returns>
		public EmissionComponentColl GetEnabledItems()
		{
			// The result is filled without setting its change flag and shares the item objects
			// with this list.
			EmissionComponentColl		resultColl = new EmissionComponentColl();

			foreach(EmissionComponent item in m_ItemColl)
			{
				if (item.Enabled)
					resultColl.Add(item, false);
			}

			return resultColl;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Add an EmissionComponent
		/// </summary>
		/// <param name="item"></param>
		/// <param name="isSetChange">If set change after add</param>
		private void	Add(EmissionComponent item, bool isSetChange)
		{
			m_ItemColl.Add(item);
			// Without this subscription, edits to the item would not mark the collection as
			// changed.
			item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);

			if (isSetChange == true)
				SetChange();
		}

		#endregion

		#region Persistency

		/// <summary>
		/// Load from an xml node.
		/// </summary>
		/// <param name="node">Xml node to load settings from</param>
		public void			Load(XmlNode node, WindRoseColl windRoseColl)
		{
			// Read EmissionComponents.
			foreach(XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
			{
				// Item nodes without children carry no kind element and are skipped.
				if (itemNode.ChildNodes.Count > 0)
				{
					EmissionComponent	item = InstanceFactory(itemNode.ChildNodes[0]);

					if (item!=null)
					{
						item.Load(itemNode, windRoseColl);
						// Loaded items do not each set the change flag. Loading appends to any
						// items already present.
						Add(item, false);
					}
				}
			}

			// Set the fact that the object has changed due to the load.
			SetChange(false);
		}

		/// <summary>
		/// Save to an xml node.
		/// </summary>
		/// <param name="node">Xml node to save settings to</param>
		public void			Save(XmlNode node)
		{
			XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);

			// Set the fact that the object has changed due to the save.
			SetChange(false);
		}

		#endregion

		
		#region Implemented interfaces

		// IEnumerable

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
