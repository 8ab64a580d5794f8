/*
 * Describes a numbered point by its location, altitude, height above ground and an enabled flag.
 * Property setters go through the inherited SetValue. Load and Save map these values to attributes
 * of a ReferencePoint XML element and then clear the change state with SetChange(false). The point
 * lazily creates a TDZColl that caches terrain data per pollution source. It also holds a
 * ReferencePointCalculator only between InitializeCalculator and DisposeCalculator, so Calculator
 * returns null outside that span.
 */
using System;
using System.Drawing;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base {
    public class ReferencePoint : MutableObjects, IXmlPersistency {
        /// <summary>
        /// Extensions and file-dialog filter strings (description|pattern) for the point file
        /// format and for plain text export.
        /// </summary>
        public const string FileExt = "rpc";
        public const string FileFilter = "Referenční body (*.rpc)|*.rpc";
        public const string FileExtTxt = "txt";
        public const string FileFilterTxt = "Textový soubor (*.txt)|*.txt";

        public ReferencePoint() { }

        /// <summary>
        /// Assigns the fields directly instead of through SetValue; the Id is still a fresh GUID.
        /// </summary>
        public ReferencePoint(int number, PointF location, float altitude, float heightAboveGround, Boolean enabled) {
            m_Number = number;
            m_HeightAboveGround = heightAboveGround;
            m_Enabled = enabled;
            m_Location = location;
            m_Altitude = altitude;
        }

        /// <summary>
        /// Produces number, X, Y, altitude and height above ground separated by commas, formatted
        /// with the current culture. Id and Enabled are left out.
        /// </summary>
        public override string ToString() {
            return string.Format("{0},{1},{2},{3},{4}", m_Number, m_Location.X, m_Location.Y, m_Altitude,
                                 m_HeightAboveGround);
        }

        #region "Constants"

        private const string nodeKeyGeneral = "ReferencePoint";

        private const string attrKeyId = "id";
        private const string attrKeyNumber = "number";
        private const string attrKeyHeightAboveGround = "heightAboveGround";
        private const string attrKeyEnabled = "enabled";
        private const string attrKeyLocation = "location";
        private const string attrKeyAltitude = "altitude";

        #endregion

        #region "Members"

        /// <summary>
        /// Each instance starts with a new GUID, which Load replaces when the XML carries an id
        /// attribute.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private int m_Number;
        private float m_HeightAboveGround;
        private PointF m_Location;
        private float m_Altitude;
        /// <summary>
        /// A point is enabled unless a constructor or Load says otherwise.
        /// </summary>
        private bool m_Enabled = true;

        private TDZColl m_TDZColl;
        private ReferencePointCalculator m_ReferencePointCalculator;

        #endregion

        /// <summary>
        /// The SO2-as-PM10 flag is read only for gas components and stays false for any other
        /// component. The calculator receives this point's own entry from ResultColl, which is
        /// indexed by the point itself.
        /// </summary>
        public void InitializeCalculator(SimulationResult simulationResult, bool isDay) {
            bool isSO2asPM10 = false;
            if (simulationResult.EmissionComponent is EmissionComponentGas) {
                isSO2asPM10 = ((EmissionComponentGas)simulationResult.EmissionComponent).IsSO2asPM10;
            }

            m_ReferencePointCalculator = new ReferencePointCalculator(this, simulationResult.ResultColl[this],
                                                                      simulationResult.EmissionComponent is
                                                                      EmissionComponentGas,
                                                                      isDay, isSO2asPM10);
        }

        /// <summary>
        /// Drops the calculator reference, so Calculator returns null until InitializeCalculator
        /// runs again.
        /// </summary>
        public void DisposeCalculator() {
            m_ReferencePointCalculator = null;
        }

        #region "Properties"

        public string Id {
            get { return m_Id; }
        }

        public int Number {
            get { return m_Number; }
            set { SetValue(ref m_Number, value); }
        }

        public float Altitude {
            get { return m_Altitude; }
            set { SetValue(ref m_Altitude, value); }
        }

        public bool Enabled {
            get { return m_Enabled; }
            set { SetValue(ref m_Enabled, value); }
        }

        public float HeightAboveGround {
            get { return m_HeightAboveGround; }
            set { SetValue(ref m_HeightAboveGround, value); }
        }

        public PointF Location {
            get { return m_Location; }
            set { SetValue(ref m_Location, value); }
        }

        /// <summary>
        /// Created on first access and then kept for the life of the point, so its cached entries
        /// persist until cleared.
        /// </summary>
        public TDZColl TDZColl {
            get {
                if (m_TDZColl == null)
                    m_TDZColl = new TDZColl(this);
                return m_TDZColl;
            }
        }

        public ReferencePointCalculator Calculator {
            get {
                return m_ReferencePointCalculator;
            }
        }

        #endregion

        #region "Methods"

        #region IXmlPersistency Members

        /// <summary>
        /// Every attribute falls back to the current field value when it is absent. A missing
        /// ReferencePoint element leaves all fields unchanged, but the change state is cleared
        /// either way.
        /// </summary>
        public void Load(XmlNode node) {
            XmlNode nodeRef = node.SelectSingleNode(nodeKeyGeneral);
            if (nodeRef != null) {
                m_Id = MyXml.GetAttribute(nodeRef, attrKeyId, m_Id);
                m_Number = MyXml.GetAttribute(nodeRef, attrKeyNumber, m_Number);
                m_HeightAboveGround = MyXml.GetAttribute(nodeRef, attrKeyHeightAboveGround,
                                                         m_HeightAboveGround);
                m_Enabled = MyXml.GetAttribute(nodeRef, attrKeyEnabled, m_Enabled);

                m_Location = XmlPersistency.GetAttribute(nodeRef, attrKeyLocation, m_Location);
                m_Altitude = MyXml.GetAttribute(nodeRef, attrKeyAltitude, m_Altitude);
            }

            SetChange(false);
        }

        public void Save(XmlNode node) {
            // Each call creates and appends a new element. Saving twice into the same node
            // therefore leaves two elements, and Load, which uses SelectSingleNode, reads only the
            // first.
            XmlNode nodeRef = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(nodeRef, attrKeyId, m_Id);
            MyXml.SetAttribute(nodeRef, attrKeyNumber, m_Number);
            MyXml.SetAttribute(nodeRef, attrKeyHeightAboveGround, m_HeightAboveGround);
            MyXml.SetAttribute(nodeRef, attrKeyEnabled, m_Enabled);
            XmlPersistency.SetAttribute(nodeRef, attrKeyLocation, m_Location);
            MyXml.SetAttribute(nodeRef, attrKeyAltitude, m_Altitude);
            node.AppendChild(nodeRef);

            SetChange(false);
        }

        #endregion

        #endregion
    }
}
