/*
 * Holds a project's author, name, description, creation and last-modification times and its
 * coordinate system, and reads and writes them as attributes of a single ProjectDescription
 * element. The string setters go through the base class's SetValue, while the two times change
 * only through the constructor, the Update methods, Load and Save. The coordinate system saves
 * into the same element, and its changes reach this object through the handler attached in the
 * setter and through the IsChanged override.
 */
using GALMEZA.Library;
using GALMEZA.Symos97.Common;
using System;
using System.Xml;

namespace GALMEZA.Symos97.Base
{
    public class ProjectDescription : MutableObjects, IXmlPersistency
    {
        private string m_Author;
        private string m_Name;
        private string m_Description;

        private DateTime m_CreateTime;
        private DateTime m_LastModificationTime;

        private SystemOfCoordinates m_SystemOfCoordinates;

        private const string nodeKeyProjectDescription = "ProjectDescription";
        private const string attrKeyAuthor = "author";
        private const string attrKeyCreateTime = "createTime";
        private const string attrKeyDescription = "description";
        private const string attrKeyLastModificationTime = "lastModificationTime";
        private const string attrKeyName = "name";

        /// <summary>
        /// Both times start at construction and Load can overwrite them. The default coordinate
        /// system is assigned to the field directly, so no handler is attached to it here.
        /// </summary>
        public ProjectDescription()
        {
            m_CreateTime = DateTime.Now;
            m_LastModificationTime = DateTime.Now;

            m_SystemOfCoordinates = SystemOfCoordinates.Default;
        }

        #region Methods

        /// <summary>
        /// Neither Update method marks the object changed.
        /// </summary>
        public void UpdateCreateTime()
        {
            m_CreateTime = System.DateTime.Now;
        }

        public void UpdateLastModificationTime()
        {
            m_LastModificationTime = System.DateTime.Now;
        }

        #endregion Methods

        #region Properties

        public string Author
        {
            get { return m_Author; }
            set { base.SetValue(ref m_Author, value); }
        }

        public DateTime CreateTime
        {
            get { return m_CreateTime; }
        }

        public string Description
        {
            get { return m_Description; }
            set { base.SetValue(ref m_Description, value); }
        }

        public DateTime LastModificationTime
        {
            get { return m_LastModificationTime; }
        }

        public string Name
        {
            get { return m_Name; }
            set { base.SetValue(ref m_Name, value); }
        }

        /// <summary>
        /// Each assignment attaches a handler to the new instance and marks this object changed;
        /// Load, Save and IsChanged dereference the field, so it must not be null when they run.
        /// </summary>
        public SystemOfCoordinates SystemOfCoordinates
        {
            get { return m_SystemOfCoordinates; }
            set
            {
                m_SystemOfCoordinates = value;
                if (m_SystemOfCoordinates != null)
                    m_SystemOfCoordinates.OnObjectChanged += new ObjectChangedCallBack(SystemOfCoordinates_OnObjectChanged);
                this.SetChange();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Fields are assigned directly, not through SetValue, each with its current value passed
        /// as the default, and the flag is cleared at the end so a load leaves the object
        /// unchanged. Without a ProjectDescription element nothing is read.
        /// </summary>
        public void Load(XmlNode node)
        {
            XmlNode nodeProjectDescription = node.SelectSingleNode(ProjectDescription.nodeKeyProjectDescription);
            if (nodeProjectDescription != null)
            {
                m_Author = MyXml.GetAttribute(nodeProjectDescription, ProjectDescription.attrKeyAuthor, m_Author);
                m_Name = MyXml.GetAttribute(nodeProjectDescription, ProjectDescription.attrKeyName, m_Name);
                m_Description = MyXml.GetAttribute(nodeProjectDescription, ProjectDescription.attrKeyDescription, m_Description);
                m_CreateTime = MyXml.GetAttribute(nodeProjectDescription, ProjectDescription.attrKeyCreateTime, m_CreateTime);
                m_LastModificationTime = MyXml.GetAttribute(nodeProjectDescription, ProjectDescription.attrKeyLastModificationTime, m_LastModificationTime);

                m_SystemOfCoordinates.Load(nodeProjectDescription);
            }

            this.SetChange(false);
        }

        /// <summary>
        /// Stamps LastModificationTime with the current time without marking a change, so each save
        /// records its own time; every call appends a new element, so node should not hold one yet.
        /// </summary>
        public void Save(XmlNode node)
        {
            XmlDocument docSaveFile = node.OwnerDocument;
            // aktualizie datumu a casu poslednej zmeny popisu
            m_LastModificationTime = System.DateTime.Now;

            XmlNode nodeProjectDescription = docSaveFile.CreateNode(XmlNodeType.Element, ProjectDescription.nodeKeyProjectDescription, string.Empty);
            MyXml.SetAttribute(nodeProjectDescription, ProjectDescription.attrKeyAuthor, m_Author);
            MyXml.SetAttribute(nodeProjectDescription, ProjectDescription.attrKeyName, m_Name);
            MyXml.SetAttribute(nodeProjectDescription, ProjectDescription.attrKeyDescription, m_Description);
            MyXml.SetAttribute(nodeProjectDescription, ProjectDescription.attrKeyCreateTime, m_CreateTime);
            MyXml.SetAttribute(nodeProjectDescription, ProjectDescription.attrKeyLastModificationTime, m_LastModificationTime);

            m_SystemOfCoordinates.Save(nodeProjectDescription);

            node.AppendChild(nodeProjectDescription);

            this.SetChange(false);
        }

        #endregion Methods

        #region Events listners

        /// <summary>
        /// A change inside the coordinate system counts even without an event, as for the default
        /// instance set in the constructor.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return base.IsChanged || m_SystemOfCoordinates.IsChanged;
            }
        }

        private void SystemOfCoordinates_OnObjectChanged(object sender)
        {
            this.SetChange();
        }

        #endregion Events listners
    }
}
