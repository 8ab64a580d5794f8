using System;
using System.Collections;
using System.Xml;
using System.IO;

using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Ordered list of terrain altitude points. It is flagged as changed when the list changes or
	/// when any point changes.
	/// </summary>
	public class AltitudePointColl : MutableObjects, IXmlPersistency
	{
		#region Consts

		const string nodeKeyGeneral = "AltitudePointColl";

		#endregion

		#region Fields

		ArrayList	m_ItemColl = new ArrayList();

		#endregion

		#region Methods

		/// <summary>
		/// Appends a new default point and returns it so the caller can fill it in.
		/// </summary>
		public AltitudePoint Add()
		{
			AltitudePoint	item = new AltitudePoint();

			Add(item, true);

			return	item;
		}

		/// <summary>
		/// Add an AltitudePoint
		/// </summary>
		/// <param name="item"></param>
		public void		Add(AltitudePoint item)
		{
			Add(item, true);
		}

		/// <summary>
		/// Remove an AltitudePoint
		/// </summary>
		/// <param name="item"></param>
		public void		Remove(AltitudePoint item)
		{
			m_ItemColl.Remove(item);
			SetChange();
		}

		public void				Clear()
		{
			m_ItemColl.Clear();
			SetChange();
		}

		/// <summary>
		/// Accessor by position
		/// </summary>
		public AltitudePoint	this[int index]
		{
			get {return m_ItemColl[index] as AltitudePoint;}
			set {m_ItemColl[index] = value;}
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
		public AltitudePoint	GetFirst()
		{
			if (m_ItemColl.Count > 0)
				return	m_ItemColl[0] as AltitudePoint;
			else
				return	null;
		}

		/// <summary>
		/// Import all AltitudePoints
		/// from file.
		/// </summary>
		/// <param name="fileName">File name</param>
		public void				ImportFromFile(string fileName)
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
				// The file's root element must contain an AltitudePointColl child. Imported points
				// are appended to the existing ones rather than replacing them.
				Load(doc.DocumentElement);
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
		/// Add an AltitudePoint
		/// </summary>
		/// <param name="item"></param>
		/// <param name="isSetChange">If we set obj change flag</param>
		private void	Add(AltitudePoint item, bool isSetChange)
		{
			m_ItemColl.Add(item);
			// Without this subscription, edits to a point would not mark the collection as
			// changed.
			item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
			if (isSetChange==true)
				SetChange();
		}

		#endregion

		#region Implemented interfaces

		// IEnumerable

		public IEnumerator GetEnumerator()
		{
			return m_ItemColl.GetEnumerator();
		}


		#endregion

		#region Persistency

		/// <summary>
		/// Load from an xml node.
		/// </summary>
		/// <param name="node">Xml node to load settings from</param>
		public void			Load(XmlNode node)
		{
			// Read AltitudePoints.
			foreach(XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
			{
				// Item nodes without children are skipped. Every other node becomes an
				// AltitudePoint, with no choice of type.
				if (itemNode.ChildNodes.Count > 0)
				{
					AltitudePoint	item = new AltitudePoint();

					if (item!=null)
					{
						item.Load(itemNode);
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

		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}

	}
}
