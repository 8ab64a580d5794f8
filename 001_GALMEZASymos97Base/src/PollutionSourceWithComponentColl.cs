/*
 * Keeps one entry per pollution source and emission component pair, each holding a quantity, in a
 * hashtable keyed by each item's Key; GetFor looks entries up through
 * PollutionSourceWithComponent.GetKey. Add picks the concrete item class from the component's
 * runtime type, and AddOrReplace reuses an existing entry when GetFor finds one. Every stored item
 * is subscribed to, so an edit in any item marks the collection changed, as do adds and removals.
 * Load rebuilds entries against collections that are already loaded and then clears the flag;
 * Project calls RemoveFor and UpdateFor when a source, component or dust group is removed.
 */
using GALMEZA.Symos97.Common;
using System.Collections;
using System.Xml;

namespace GALMEZA.Symos97.Base
{
    public class PollutionSourceWithComponentColl : MutableObjects
    {
        /// <summary>
        /// 1000 is only the initial capacity; the table grows past it.
        /// </summary>
        private Hashtable m_ItemColl = new Hashtable(1000);
        private const string nodeKeyGeneral = "PollutionSourceWithComponentColl";

        /// <summary>
        /// Tests the component's runtime type in the order Dust, Gas, NOx; any other component
        /// falls through to the effluvial item via an as-cast, which passes null if it is not an
        /// EmissionComponentEffluvial. Hashtable.Add throws ArgumentException when an entry with
        /// the same Key already exists, so use AddOrReplace when one may be present.
        /// </summary>
        public PollutionSourceWithComponent Add(PollutionSource pollutionSource, EmissionComponent emissionComponent, double quantity)
        {
            PollutionSourceWithComponent item;
            if (emissionComponent is EmissionComponentDust)
                item = new PollutionSourceWithComponentDust(pollutionSource, emissionComponent as EmissionComponentDust, quantity);
            else if (emissionComponent is EmissionComponentGas)
                item = new PollutionSourceWithComponentGas(pollutionSource, emissionComponent as EmissionComponentGas, quantity);
            else if (emissionComponent is EmissionComponentNOx)
                item = new PollutionSourceWithComponentNOx(pollutionSource, emissionComponent as EmissionComponentNOx, quantity);
            else
                item = new PollutionSourceWithComponentEffluvial(pollutionSource, emissionComponent as EmissionComponentEffluvial, quantity);

            this.Add(item, true);

            return item;
        }

        /// <summary>
        /// If an entry for the pair exists, only its Quantity is overwritten and that same instance
        /// is returned; otherwise a new item is created through Add.
        /// </summary>
        public PollutionSourceWithComponent AddOrReplace(PollutionSource pollutionSource, EmissionComponent emissionComponent, double quantity)
        {
            PollutionSourceWithComponent ret = this.GetFor(pollutionSource, emissionComponent);
            if (ret == null)
                ret = this.Add(pollutionSource, emissionComponent, quantity);
            else
                ret.Quantity = quantity;
            return ret;
        }

        /// <summary>
        /// Same as the three-argument overload, then also sets NO2Quantity through an as-cast, so
        /// the component must yield a PollutionSourceWithComponentNOx; for any other kind the cast
        /// gives null and the assignment throws NullReferenceException after the entry has been
        /// added or updated.
        /// </summary>
        public PollutionSourceWithComponent AddOrReplace(PollutionSource pollutionSource, EmissionComponent emissionComponent, double quantity, double quantity2)
        {
            PollutionSourceWithComponent ret = this.GetFor(pollutionSource, emissionComponent);
            if (ret == null)
                ret = this.Add(pollutionSource, emissionComponent, quantity);
            else
                ret.Quantity = quantity;
            (ret as PollutionSourceWithComponentNOx).NO2Quantity = quantity2;
            return ret;
        }

        public PollutionSourceWithComponent GetFor(PollutionSource pollutionSource, EmissionComponent emissionComponent)
        {
            string key = PollutionSourceWithComponent.GetKey(pollutionSource, emissionComponent);
            if (m_ItemColl.ContainsKey(key))
                return m_ItemColl[key] as PollutionSourceWithComponent;

            return null;
        }

        /// <summary>
        /// The change flag is set only if an entry with this Key was present; an item not in the
        /// table is ignored.
        /// </summary>
        public void Remove(PollutionSourceWithComponent item)
        {
            if (m_ItemColl.ContainsKey(item.Key))
            {
                m_ItemColl.Remove(item.Key);
                this.SetChange();
            }
        }

        public void RemoveFor(PollutionSource pollutionSource)
        {
            // Matches are collected first and removed in a second pass, because removing from a
            // Hashtable while enumerating its Values throws InvalidOperationException. Sources are
            // compared by reference.
            ArrayList itemForRemove = new ArrayList();

            // Prepare items related to pollutionSource
            foreach (PollutionSourceWithComponent psWithComp in m_ItemColl.Values)
                if (psWithComp.PollutionSource == pollutionSource)
                    itemForRemove.Add(psWithComp);

            // Remove items
            if (itemForRemove.Count > 0)
            {
                foreach (PollutionSourceWithComponent psWithComp in itemForRemove)
                    m_ItemColl.Remove(psWithComp.Key);
                this.SetChange();
            }
        }

        public void RemoveFor(EmissionComponent emissionComponent)
        {
            // Same two-pass removal as the source overload, matching components by reference.
            ArrayList itemForRemove = new ArrayList();

            // Prepare items related to emissionComponent
            foreach (PollutionSourceWithComponent psWithComp in m_ItemColl.Values)
                if (psWithComp.EmissionComponent == emissionComponent)
                    itemForRemove.Add(psWithComp);

            // Remove items
            if (itemForRemove.Count > 0)
            {
                foreach (PollutionSourceWithComponent psWithComp in itemForRemove)
                    m_ItemColl.Remove(psWithComp.Key);
                this.SetChange();
            }
        }

        /// <summary>
        /// Every dust item whose DustGroup is itemOld, compared by reference, gets itemNew; Project
        /// passes null here when a dust group is removed. Other item kinds fail the as-cast and are
        /// skipped, and no change flag is set here directly.
        /// </summary>
        public void UpdateFor(DustGroup itemOld, DustGroup itemNew)
        {
            foreach (object obj in m_ItemColl.Values)
            {
                PollutionSourceWithComponentDust item = obj as PollutionSourceWithComponentDust;
                if (item != null && item.DustGroup == itemOld)
                    item.SetDustGroupShared(itemNew);
            }
        }

        /// <summary>
        /// The subscription lets later edits of the item reach item_OnObjectChanged; Load passes
        /// false so loading does not mark the collection changed.
        /// </summary>
        private void Add(PollutionSourceWithComponent item, bool isSetChange)
        {
            m_ItemColl.Add(item.Key, item);
            item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);

            if (isSetChange)
                this.SetChange();
        }

        /// <summary>
        /// The source, component and dust group collections must already be loaded, since each item
        /// is loaded against them. Entries with no child node, an unknown element name, or IsValid
        /// false after loading are skipped, and the flag is cleared even when the root node is
        /// missing.
        /// </summary>
        public void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode rootNode = node.SelectSingleNode(PollutionSourceWithComponentColl.nodeKeyGeneral);
            if (rootNode != null)
            {
                foreach (XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(rootNode))
                    if (itemNode.ChildNodes.Count > 0)
                    {
                        // The first child's element name selects the class; the whole itemNode is
                        // then passed to the item's Load.
                        PollutionSourceWithComponent item = this.InstanceFactory(itemNode.ChildNodes[0]);
                        if (item != null)
                        {
                            item.Load(itemNode, pollutionSourceColl, emissionComponentColl, dustGroupColl);
                            if (item.IsValid)
                                this.Add(item, false);
                        }
                    }
            }

            this.SetChange(false);
        }

        public void Save(XmlNode node)
        {
            XmlPersistency.SetArrayList(node, PollutionSourceWithComponentColl.nodeKeyGeneral, m_ItemColl);
            this.SetChange(false);
        }

        /// <summary>
        /// Any other element name returns null, which makes Load skip that entry.
        /// </summary>
        private PollutionSourceWithComponent InstanceFactory(XmlNode node)
        {
            if (node.Name == "PollutionSourceWithComponentDust")
                return new PollutionSourceWithComponentDust();
            else if (node.Name == "PollutionSourceWithComponentGas")
                return new PollutionSourceWithComponentGas();
            else if (node.Name == "PollutionSourceWithComponentNOx")
                return new PollutionSourceWithComponentNOx();
            else if (node.Name == "PollutionSourceWithComponentEffluvial")
                return new PollutionSourceWithComponentEffluvial();
            return null;
        }

        /// <summary>
        /// Enumerates the Hashtable itself, so each element is a DictionaryEntry whose Value is the
        /// item, and the order is unspecified.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_ItemColl.GetEnumerator();
        }

        #region Events listners

        private void item_OnObjectChanged(object sender)
        {
            this.SetChange();
        }

        #endregion Events listners
    }
}
