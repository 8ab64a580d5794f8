/*
 * Keeps an ordered, in-memory list of DustGroup items and tracks whether it has changed, raising
 * the inherited change flag on additions and removals and whenever any contained item reports its
 * own change. Items can be written to and read from an XML file, or merged in from a
 * comma-separated text file. Both the XML and text paths add items through the same event
 * subscription, so later edits to loaded items still mark the collection as changed. Lookup by id
 * is a linear scan that returns the first match.
 */
namespace GALMEZA.Symos97.Base
{
    using GALMEZA.Symos97.Common;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Collection of "DustGroups"
    /// </summary>
    public class DustGroupColl : MutableObjects, IXmlPersistency, IEnumerable
    {
        /// <summary>
        /// Added new items to collection
        /// </summary>
        /// <returns>Reference on new added item.</returns>
        public DustGroup Add()
        {
            // The new item starts with DustGroup's default state; the caller fills it in through
            // the returned reference.
            DustGroup item = new DustGroup();
            Add(item, true);
            return item;
        }
        /// <summary>
        /// Added new items to collection
        /// </summary>
        /// <param name="item">New item</param>
        public void Add(DustGroup item)
        {
            Add(item, true);
        }
        /// <summary>
        /// Only add if is missing.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal bool AddOnlyMissing(DustGroup item)
        {
            // Duplicates are judged by Id alone, so a different object with an existing Id is
            // rejected. Returns true only when the item was actually added; null gives false.
            if (item != null)
            {
                bool isFound = false;
                foreach (DustGroup tmp in m_ItemColl)
                {
                    if (tmp.Id == item.Id)
                    {
                        isFound = true;
                        break;
                    }
                }

                if (!isFound)
                {
                    this.Add(item);
                }
                return !isFound;
            }
            return false;
        }
        /// <summary>
        /// Remove item from collection
        /// </summary>
        /// <param name="item">Removed item</param>
        public void Remove(DustGroup item)
        {
            // ArrayList.Remove silently ignores an item that is not present, yet the change flag
            // is raised either way.
            m_ItemColl.Remove(item);
            this.SetChange();
        }
        /// <summary>
        /// Item in collection.
        /// </summary>
        public DustGroup this[int index]
        {
            get { return m_ItemColl[index] as DustGroup; }
            set { m_ItemColl[index] = value; }
        }
        /// <summary>
        /// Item in collection.
        /// </summary>
        public DustGroup this[string id]
        {
            get
            {
                // Linear scan with exact, case-sensitive comparison; the first item with a
                // matching Id wins, and null means no match.
                foreach (DustGroup item in m_ItemColl)
                {
                    if (item.Id == id)
                        return item;
                }
                return null;
            }
        }
        /// <summary>
        /// Number of items in collection.
        /// </summary>
        public int Count
        {
            get { return m_ItemColl.Count; }
        }
        /// <summary>
        /// Save object to file. 
        /// Warning. Is not stored 'IsChange' flgag.
        /// </summary>
        /// <param name="fileName">File name.</param>
        public void Save(string fileName)
        {
            if (fileName.Length == 0)
            {
                throw new System.InvalidOperationException("Missing 'fileName'.");
            }

            // Saving resets the change flag; keep it so that a pending change is still reported afterwards.
            bool isChanged = this.IsChanged;
            // Becomes the root element name through the {0} placeholder in docFile.
            const string nodeKey = "DustGroupColl";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format(docFile, nodeKey));
            this.Save(doc.DocumentElement);

            // FileMode.Create truncates an existing file, so its previous contents are replaced,
            // not merged.
            FileStream f = new FileStream(fileName, FileMode.Create);
            doc.Save(f);
            f.Close();

            if (isChanged)
            {
                this.SetChange();
            }
        }
        /// <summary>
        /// Load object from file
        /// </summary>
        /// <param name="fileName">File name.</param>
        public void Load(string fileName)
        {
            if (fileName.Length == 0)
            {
                throw new System.InvalidOperationException("Missing 'fileName'.");
            }

            string ext = Path.GetExtension(fileName);
            // The comparison is case-sensitive and includes the dot, so only a lowercase ".dgc"
            // reads XML; any other extension, even ".DGC", goes to the text import.
            if (ext != ".dgc")
            {
                LoadV2003(fileName);
            } else
            {
                XmlDocument doc = new XmlDocument();
                // With a null resolver the document loader does not fetch external resources
                // referenced by the file.
                doc.XmlResolver = null;
                FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                doc.Load(f);
                f.Close();
                try
                {
                    // Existing items are dropped before loading, so this path replaces the list,
                    // unlike LoadV2003, which merges.
                    m_ItemColl.Clear();
                    this.Load(doc.DocumentElement);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs after Load(node) has cleared the flag, so a freshly loaded collection
                    // still reports itself as changed, including after a failed load.
                    this.SetChange();
                }
            }
        }
        /// <summary>
        /// Import file in Version 2003 format
        /// </summary>
        /// <param name="fileName">Import file name</param>
        public void LoadV2003(string fileName)
        {
            if (fileName.Length == 0)
            {
                throw new System.InvalidOperationException("Missing 'fileName'.");
            }

            FileStream fs = null;
            StreamReader reader = null;

            int impCount = 0;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The text is decoded as Windows-1250, whatever the file's actual encoding.
                reader = new StreamReader(fs, Encoding.GetEncoding("Windows-1250"));
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line.Length > 0)
                    {
                        string[] compString = line.Split(new char[] { ',' });
                        // Lines need at least an id, a second field that is never read, and one
                        // value pair.
                        if (compString.Length >= 3)
                        {
                            try
                            {
                                // Id and decription is same!
                                DustGroup item = new DustGroup(compString[0].Trim(), compString[0].Trim());

                                // Start from index 2.
                                for (int i = 2; i < compString.Length; i += 2)
                                {
                                    // d and dUm
                                    double d = Convert.ToDouble(compString[i].Trim(), NumberFormatInfo.InvariantInfo);
                                    // A line with an odd number of fields overruns here:
                                    // "A,x,1,2,3" has 5 fields, i=4 reads index 5 and throws. The
                                    // empty catch below then skips the whole line, as it does for
                                    // any value that fails to parse with the invariant decimal
                                    // point. "A,x,1.5,10,2.0,20" gives pairs (1.5,10) and
                                    // (2.0,20).
                                    double dUm = Convert.ToDouble(compString[i + 1].Trim(), NumberFormatInfo.InvariantInfo);
                                    item.Add(d, dUm);
                                }

                                // Ids already in the collection, or repeated later in the file,
                                // are skipped, so the first occurrence wins.
                                if (this.AddOnlyMissing(item))
                                    impCount++;
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                    line = reader.ReadLine();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // The flag is raised only when at least one item was added.
            if (impCount > 0)
                this.SetChange();
        }

        /// <summary>
        /// Return item as ArrayList.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetAsArrayList()
        {
            // The clone is shallow: the list is new, but it holds the same DustGroup objects.
            return m_ItemColl.Clone() as ArrayList;
        }
        #region IXmlPersistency Members
        /// <summary>
        /// Load object from XML node.
        /// </summary>
        /// <param name="node"></param>
        public void Load(System.Xml.XmlNode node)
        {

            // Reads entries from the child named by nodeKeyGeneral under the given node. Items are
            // appended to whatever the list already holds.
            foreach (XmlNode subNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
            {
                DustGroup item = new DustGroup();
                item.Load(subNode);
                // Subscribing lets later edits to a loaded item raise the collection's flag.
                item.OnObjectChanged += new GALMEZA.Symos97.Common.MutableObjects.ObjectChangedCallBack(item_OnObjectChanged);
                m_ItemColl.Add(item);
            }
            // Loading counts as an unchanged state; the file-based Load re-raises the flag
            // afterwards.
            SetChange(false);
        }
        /// <summary>
        /// Save object to XML node.
        /// </summary>
        /// <param name="node"></param>
        public void Save(System.Xml.XmlNode node)
        {
            XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
            // Saving clears the flag, which is why Save(fileName) restores it.
            SetChange(false);
        }

        #endregion

        private void item_OnObjectChanged(object sender)
        {
            // Propagates any contained item's change to the collection.
            SetChange();
        }
        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates the live list; changing it while enumerating makes the ArrayList
            // enumerator throw InvalidOperationException.
            return m_ItemColl.GetEnumerator();
        }

        #endregion
        #region Local members
        private void Add(DustGroup item, bool isSetChange)
        {
            m_ItemColl.Add(item);
            // The subscription is made for every item added this way, so each member forwards its
            // changes.
            item.OnObjectChanged += new GALMEZA.Symos97.Common.MutableObjects.ObjectChangedCallBack(item_OnObjectChanged); if (isSetChange) this.SetChange();
        }
        #endregion

        /// <summary>
        /// Given without the leading dot, whereas Load compares against ".dgc".
        /// </summary>
        public const string FileExt = "dgc";
        public const string FileFilter = "Prachové skupiny (*.dgc)|*.dgc";
        /// <summary>
        /// Format template for an empty document whose root element name replaces {0}.
        /// </summary>
        const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
        const string nodeFile = "DustGroupColl";
        const string nodeKeyGeneral = "DustGroupColl";

        /// <summary>
        /// Untyped list holding DustGroup items; the int indexer casts with "as", so any other
        /// object reads back as null.
        /// </summary>
        private System.Collections.ArrayList m_ItemColl = new System.Collections.ArrayList();

    }
}
