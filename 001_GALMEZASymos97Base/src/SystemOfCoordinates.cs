/*
 * Describes a coordinate system by name, description and an IsBased flag, and persists the three
 * values to a child XML element. The static S42 and JTSK properties, and Default, which forwards
 * to S42, build a new instance with IsBased true on every read. Instances built through the public
 * constructor start with IsBased false.
 */
using System;
using GALMEZA.Symos97.Common;
using GALMEZA.Library;
using System.Xml;


namespace GALMEZA.Symos97.Base
{
    public class SystemOfCoordinates : MutableObjects
    {
        #region definice pevnych SOS

        /// <summary>
        /// Outside Load, this internal constructor is the only place IsBased can become true.
        /// </summary>
        internal SystemOfCoordinates(string name, string description, bool isBased)
        {
            m_IsBased = isBased;
            m_Name = name;
            m_Description = description;
        }

        public SystemOfCoordinates(string name, string description)
            : this(name, description, false)
        {
        }
        /// <summary>
        /// Each read returns a new object, so two reads are never the same reference, and changing
        /// one does not affect the others.
        /// </summary>
        public static SystemOfCoordinates S42
        {
            get
            {
                return new SystemOfCoordinates("S42", "Gauss-Krugerův souřadný systém.", true);
            }
        }

        public static SystemOfCoordinates JTSK
        {
            get
            {
                return new SystemOfCoordinates("JTSK", "Křovákův souřadný systém.", true);
            }
        }

        /// <summary>
        /// Forwards to S42, so each read also returns a new instance.
        /// </summary>
        public static SystemOfCoordinates Default
        {
            get
            {
                return S42;
            }
        }

        #endregion

        #region deklarace vlastnosti

        private const string nodeKeyGeneral = "SystemOfCoordinates";
        private const string attrKeyName = "name";
        private const string attrKeyDescription = "description";
        private const string attrKeyIsBased = "isBased";

        #endregion

        #region vlastnosti

        private string m_Name;
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                SetValue(ref m_Name, value);
            }
        }

        private string m_Description;
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                SetValue(ref m_Description, value);
            }
        }

        #endregion

        public override string ToString()
        {
            // The description comes first with the name in parentheses, for example "Křovákův
            // souřadný systém. (JTSK)".
            return string.Format("{1} ({0})", m_Name, m_Description);
        }

        /// <summary>
        /// No public setter exists; only the constructors and Load assign it.
        /// </summary>
        private bool m_IsBased;
        public bool IsBased
        {
            get
            {
                return m_IsBased;
            }
        }

        #region metody pro ukladani a nacitani

        /// <summary>
        /// Attributes missing from the element keep their current values. The flag is cleared even
        /// when no element is found.
        /// </summary>
        public void Load(XmlNode node)
        {
            XmlNode nodeG = node.SelectSingleNode(nodeKeyGeneral);
            if (nodeG != null)
            {
                m_Name = MyXml.GetAttribute(nodeG, attrKeyName, m_Name);
                m_Description = MyXml.GetAttribute(nodeG, attrKeyDescription, m_Description);
                m_IsBased = MyXml.GetAttribute(nodeG, attrKeyIsBased, m_IsBased);
            }
            SetChange(false);
        }

        /// <summary>
        /// Appends a new child element on every call, then clears the change flag.
        /// </summary>
        public void Save(XmlNode node)
        {
            XmlNode nodeG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
            MyXml.SetAttribute(nodeG, attrKeyName, m_Name);
            MyXml.SetAttribute(nodeG, attrKeyDescription, m_Description);
            MyXml.SetAttribute(nodeG, attrKeyIsBased, m_IsBased);
            node.AppendChild(nodeG);

            SetChange(false);
        }

        #endregion
    }
}
