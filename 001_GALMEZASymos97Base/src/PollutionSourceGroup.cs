/*
 * Holds the id and description of a group of pollution sources and persists them as attributes of
 * a single PollutionSourceGroup element. Save appends that element under the given node, and Load
 * looks for it directly under the node it is given. Both must therefore be called with the same
 * parent.
 */
using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
    /// <summary>
    /// Uskupeni uplynovych zdroju.
    /// </summary>
    public class PollutionSourceGroup : MutableObjects, IXmlPersistency
    {
        private const string nodeKeyGeneral         = "PollutionSourceGroup";
        private const string attrKeyId              = "id";
        private const string attrKeyDescription     = "description";

        /// <summary>
        /// A fresh GUID string per instance, replaced by the constructor argument or by Load.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private string m_Description = string.Empty;

        public PollutionSourceGroup()
        {
        }

        public PollutionSourceGroup(string id, string description) : this()
        {
            m_Id = id;
            m_Description = description;
        }

        #region IDataObject Members

        public string Description
        {
            get { return m_Description; }
            set { SetValue(ref m_Description, value); }
        }

        public string Id
        {
            get { return m_Id; }
            set { SetValue(ref m_Id, value); }
        }

        #endregion

        #region IObjectAsString Members

		public override string ToString()
		{
			return m_Description;
		}

        #endregion

        #region IXmlPersistency Members

        /// <summary>
        /// Reads only a direct child named PollutionSourceGroup; missing attributes keep the
        /// current values, and a missing element changes nothing before SetChange(false).
        /// </summary>
        public void Load(XmlNode node)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
               m_Id           = MyXml.GetAttribute(nG, attrKeyId,           m_Id);
               m_Description  = MyXml.GetAttribute(nG, attrKeyDescription,  m_Description);
            }
            SetChange(false);
        }

        public void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

            MyXml.SetAttribute(nG, attrKeyId, m_Id);
            MyXml.SetAttribute(nG, attrKeyDescription, m_Description);

            node.AppendChild(nG);
            SetChange(false);
        }


        #endregion
    }
}
