/*
 * Keeps an ordered list of SimulationResult objects, marks the collection changed through
 * SetChange and raises add and remove events. Items come from one XML file (Import), from every
 * .sre file in a directory (static Load), or from a child node of a persisted XML tree (instance
 * Load), and Save writes them back under that same node name. The public Add and Remove mark a
 * change and notify listeners, while the loading paths add items silently. Every item added
 * through Add has its OnObjectChanged wired, so edits inside an item also mark the collection
 * changed.
 */
#region Using
using System;
using System.Xml;
using System.IO;
using System.Collections;

using GALMEZA.Symos97.Common;
#endregion

namespace GALMEZA.Symos97.Base
{
	public class SimulationResultColl : MutableObjects, IEnumerable
	{
        public delegate void SimulationResultAddCallBack (object sender, SimulationResult simulationResult);
        public event SimulationResultAddCallBack OnSimulationResultAdd;
        public delegate void SimulationResultRemoveCallBack (object sender, SimulationResult simulationResult);
        public event SimulationResultRemoveCallBack OnSimulationResultRemove;
        #region Constants
        /// <summary>
        /// Element name shared by instance Load and Save, so a saved collection can be read back.
        /// </summary>
        private const string nodeKeyGeneral = "SimulationResultColl";
        #endregion
        #region Variables
        private ArrayList m_ItemColl = new ArrayList ();
        #endregion
        #region Construction
        public SimulationResultColl ()
		{
		}
		#endregion

		#region Methods

		public void Add (SimulationResult item)
		{
            this.Add(item, true);
        }

        public void Remove (SimulationResult item)
		{
            // ArrayList.Remove drops only the first match and does nothing if the item is absent,
            // yet the change mark and event follow either way.
            m_ItemColl.Remove (item);
            SetChange ();
            if (OnSimulationResultRemove != null)
                OnSimulationResultRemove (this, item);

        }

		public SimulationResult this[int index]
		{
			get
			{
				return m_ItemColl[index] as SimulationResult;
			}
			set
			{
				// Replaces the slot directly, with no SetChange, no event and no subscription to
				// the new item's OnObjectChanged.
				m_ItemColl[index] = value;
			}
		}

		public SimulationResult this[string id]
		{
			get
			{
				// Linear scan: with duplicate ids the first match wins, and null comes back when
				// none match.
				foreach(SimulationResult item in m_ItemColl)
				{
					if (item.Id == id)
						return item;
				}
				return null;
			}
		}
		
		public int Count
		{
			get
			{
				return m_ItemColl.Count;
			}
		}

		public SimulationResult GetFirst()
		{
			if (m_ItemColl.Count == 0)
				return null;
			else
				return m_ItemColl[0] as SimulationResult;
		}
		
		public SimulationResult GetLast()
		{
			if (m_ItemColl.Count == 0)
				return null;
			else
				return m_ItemColl[m_ItemColl.Count-1] as SimulationResult;
		}

		public void Import (string fileName)
		{
            #region Check
            // Only an empty name is rejected here; other bad paths fail in FileStream.
            if (fileName.Length == 0)
                throw new InvalidOperationException ("Missing 'fileName'.");
            #endregion

            XmlDocument doc = new XmlDocument ();
            // With no resolver the loader does not fetch external DTDs or entities named in the
            // file.
            doc.XmlResolver = null;
            FileStream file = new FileStream (fileName, FileMode.Open, FileAccess.Read);
            doc.Load (file);
            file.Close();
            try
            {
                XmlNode docNode = doc.DocumentElement;
                if (docNode != null)
                {
					// Only the root element is read, so one file yields at most one result.
					SimulationResult item = new SimulationResult (docNode);
                    Add (item);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Marks the collection changed even when building the result throws.
                SetChange ();
			}
		}
		#endregion
		#region Static Methods
        public static SimulationResultColl Load (string path)
        {
            // Only the top directory is searched, and file order follows whatever GetFiles
            // returns.
            string[] files = Directory.GetFiles (path, "*.sre");
            SimulationResultColl simulationResultColl = new SimulationResultColl ();
            foreach (string fileName in files)
            {
                XmlDocument doc = new XmlDocument ();
                doc.XmlResolver = null;
                doc.Load (fileName);
                SimulationResult simulationResult = new SimulationResult (doc.DocumentElement);
                simulationResult.FileName = fileName;
                // Passing false skips SetChange and the add event, so a fresh load is not counted
                // as an edit.
                simulationResultColl.Add (simulationResult, false);
            }
            return simulationResultColl;
		}
		#endregion

		#region Private methods
		private void Add(SimulationResult item, bool isSetChange)
		{
            m_ItemColl.Add (item);
            item.OnObjectChanged += item_OnObjectChanged;
            if (isSetChange)
            {
                SetChange ();
                if (OnSimulationResultAdd != null)
                    OnSimulationResultAdd (this, item);
            }
		}

        #endregion
        #region Persistency

        public void Load(XmlNode node)
        {
            XmlNode tmpNode = node.SelectSingleNode(nodeKeyGeneral);
            if (tmpNode != null)
            {
                // Each node returned for the collection element becomes one SimulationResult.
                foreach (object item in XmlPersistency.GetNodeListForArrayList(tmpNode))
                {
                    SimulationResult simulationResult = new SimulationResult((XmlNode)item);
                    this.Add(simulationResult, false);
                }
            }
            // Clears the change mark once the persisted items are in.
            this.SetChange(false);
        }

        public void Save(XmlNode node)
        {
            XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
            // The stored node now matches memory, so the mark is cleared.
            this.SetChange(false);
        }
        #endregion
        #region IEnumerable Members

        // Returns an enumerator that can iterate through a collection.
        public IEnumerator GetEnumerator()
        {
            return m_ItemColl.GetEnumerator();
        }
        #endregion
        #region Events
        /// <summary>
        /// Forwards an item's own change to the collection's change mark.
        /// </summary>
        private void item_OnObjectChanged (object sender)
        {
            SetChange ();
        }
        #endregion
    }
}
