/*
 * Keeps one quotient per pollution source group and lets callers add weighted contributions into
 * it. The list is built from a group collection or loaded from XML. Add(other, frequency) treats
 * the other object's quotients as percentages, scales them by the frequency and passes each result
 * to AddPrirustek, which adds it to the item whose group matches. GetClearClone gives a copy with
 * the same groups and cleared values. GetAsPercentage gives a copy whose quotients sum to 100.
 */
using System;
using System.Collections;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base {
    public class QuotientOfSourceGroup :
        IEnumerable, IXmlPersistency {
        private const string nodeKeyGeneral = "QuotientOfSourceGroup";

        /// <summary>
        /// Holds QuotientOfSourceGroupItem objects in the order they were added by the constructor,
        /// Load or Add.
        /// </summary>
        private readonly ArrayList m_ItemColl;

        public QuotientOfSourceGroup(PollutionSourceGroupColl pollutionSourceGroupColl) {
            m_ItemColl = new ArrayList(pollutionSourceGroupColl.Count);
            foreach (PollutionSourceGroup pollutionSourceGroup in pollutionSourceGroupColl)
                Add(new QuotientOfSourceGroupItem(pollutionSourceGroup));
        }

        /// <summary>
        /// Starts empty; the clone and percentage builders fill it with their own items.
        /// </summary>
        internal QuotientOfSourceGroup() {
            m_ItemColl = new ArrayList();
        }

        public void Add(QuotientOfSourceGroupItem item) {
            m_ItemColl.Add(item);
        }

        /// <summary>
        /// Example: an incoming quotient of 40 with frequency 0.5 adds (40 / 100) * 0.5 = 0.2 to
        /// the matching group here.
        /// </summary>
        public void Add(QuotientOfSourceGroup quotientOfSourceGroup, double frequency) {
            foreach (QuotientOfSourceGroupItem item in quotientOfSourceGroup) {
                AddPrirustek(item.PollutionSourceGroup, (item.Quotient / 100.0) * frequency);
            }
        }

        /// <summary>
        /// Groups are compared with ==, and only the first matching item is changed. When no item
        /// matches, the value is dropped and no item is created.
        /// </summary>
        public void AddPrirustek(PollutionSourceGroup pollutionSourceGroup, double value) {
            foreach (QuotientOfSourceGroupItem item in m_ItemColl) {
                if (item.PollutionSourceGroup == pollutionSourceGroup) {
                    item.Quotient += value;
                    break;
                }
            }
        }

        public void ClearValues() {
            foreach (QuotientOfSourceGroupItem item in m_ItemColl)
                item.Clear();
        }

        public QuotientOfSourceGroup GetClearClone() {
            QuotientOfSourceGroup quotientOfSourceGroup = new QuotientOfSourceGroup();
            foreach (QuotientOfSourceGroupItem item in m_ItemColl)
                quotientOfSourceGroup.Add(item.GetClearClone());
            return quotientOfSourceGroup;
        }

        /// <summary>
        /// Returns a new object and leaves this one unchanged. Example: quotients 1 and 3 sum to 4,
        /// so k = 25 and they become 25 and 75. A zero sum sets k to 0, which gives all zeros
        /// instead of a division by zero.
        /// </summary>
        public QuotientOfSourceGroup GetAsPercentage() {
            QuotientOfSourceGroup quotientOfSourceGroup = new QuotientOfSourceGroup();
            double sum = GetSum();
            double k;
            if (sum == 0)
                k = 0;
            else
                k = 100.0 / sum;
            foreach (QuotientOfSourceGroupItem item in m_ItemColl)
                quotientOfSourceGroup.Add(new QuotientOfSourceGroupItem(item.PollutionSourceGroup, k * item.Quotient));
            return quotientOfSourceGroup;
        }

        public double GetSum() {
            double sum = 0;
            foreach (QuotientOfSourceGroupItem item in m_ItemColl)
                sum += item.Quotient;
            return sum;
        }

        public int Count {
            get { return m_ItemColl.Count; }
        }

        public IEnumerator GetEnumerator() {
            return m_ItemColl.GetEnumerator();
        }

        #region IXmlPersistency

        /// <summary>
        /// Appends to any items already present. An item whose group id is not found in the given
        /// collection is skipped. A missing quotient attribute reads as 0, and a missing parent
        /// node loads nothing.
        /// </summary>
        public void Load(XmlNode node, PollutionSourceGroupColl pollutionSourceGroupColl) {
            XmlNode nodeParent = node.SelectSingleNode(nodeKeyGeneral);
            if (nodeParent != null) {
                foreach (XmlNode nodeItem in XmlPersistency.GetNodeListForArrayList(nodeParent)) {
                    string pollutionSourceGroupId = MyXml.GetAttribute(nodeItem, "pollutionSourceGroupId", string.Empty);
                    PollutionSourceGroup pollutionSourceGroup = pollutionSourceGroupColl[pollutionSourceGroupId];
                    double quotient = MyXml.GetAttribute(nodeItem, "quotient", 0.0);

                    if (pollutionSourceGroup != null) {
                        QuotientOfSourceGroupItem quotientOfSourceGroupItem = new QuotientOfSourceGroupItem(
                            pollutionSourceGroup, quotient);
                        Add(quotientOfSourceGroupItem);
                    }
                }
            }
        }

        public void Load(XmlNode node) {
        }

        public void Save(XmlNode node) {
            // Writes every item as a list under the nodeKeyGeneral element, which is the node Load
            // looks for.
            XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
        }

        #endregion
    }
}
