/*
 * Pairs a pollution source group, fixed at construction, with a numeric quotient that can change,
 * and writes both as attributes on a node the caller supplies.
 */
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
    public class QuotientOfSourceGroupItem : IXmlPersistency
    {
        private readonly PollutionSourceGroup m_PollutionSourceGroup;
        private double m_Quotient;

        internal const string attrKeyPollutionSourceGroupId = "pollutionSourceGroupId";
        internal const string attrKeyQuotient = "quotient";

        /// <summary>
        /// Only this internal constructor sets an initial quotient; the public one starts at 0.
        /// </summary>
        internal QuotientOfSourceGroupItem(PollutionSourceGroup pollutionSourceGroup, double quotient)
        {
            m_PollutionSourceGroup = pollutionSourceGroup;
            m_Quotient = quotient;
        }

        public QuotientOfSourceGroupItem(PollutionSourceGroup pollutionSourceGroup) : this(pollutionSourceGroup, 0) { }

        public PollutionSourceGroup PollutionSourceGroup
        {
            get { return m_PollutionSourceGroup; }
        }

        public double Quotient
        {
            get { return m_Quotient; }
            set { m_Quotient = value; }
        }

        /// <summary>
        /// Returns a new item for the same group with quotient 0 and leaves this one unchanged.
        /// </summary>
        public QuotientOfSourceGroupItem GetClearClone() 
        {
            return new QuotientOfSourceGroupItem(m_PollutionSourceGroup);
        }

        public void Clear() 
        {
            m_Quotient = 0;
        }

        #region IXmlPersistency Members

        public void Load(XmlNode node)
        {
        }

        /// <summary>
        /// Writes onto node itself, not a child element, so the caller creates the element; the
        /// group is stored by its Id.
        /// </summary>
        public void Save(XmlNode node)
        {
            MyXml.SetAttribute(node, attrKeyPollutionSourceGroupId, m_PollutionSourceGroup.Id);
            MyXml.SetAttribute(node, attrKeyQuotient, m_Quotient);
        }

        #endregion
    }

}
