/*
 * Defines pollution source types and how they are stored and compared: an abstract base with the
 * shared identity, position, altitude, Alfa and Pd values, plus point, line, square and volume
 * variants that add their own geometry or emission parameters. Each variant saves itself as an XML
 * element named after its type and calls the base Save, which nests a "PollutionSource" element
 * inside it. Loading reverses that nesting, and links to a cluster and group are stored by id and
 * resolved through the collections passed in. Older text records are read by LoadV2003Description
 * from a string array. Two sources are equal exactly when their Id strings match, which also
 * drives hashing.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Collections;
using System.Globalization;

using GALMEZA.Library ;
using GALMEZA.Symos97.Common ;

namespace GALMEZA.Symos97.Base
{
    /// <summary>
    /// Zdroj znečištění.
    /// </summary>
    public abstract class PollutionSource : MutableObjects, IXmlPersistency
    {	
        /// <summary>
        /// Extension and file dialog filter for standalone source files; the filter uses the
        /// "description|pattern" form that Windows Forms file dialogs expect.
        /// </summary>
        public const string FileExt = "ps";
        public const string FileFilter = "Zdroje znečištění (*.ps)|*.ps";

        private const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
        /// <summary>
        /// Root element name for a standalone file. It is public and has the same text as the
        /// private nodeKeyGeneral below, which names the shared child element written by Save.
        /// </summary>
        public const string nodeFile = "PollutionSource";

        /// <summary>
        /// Name of the inner element holding the common attributes; every subclass writes its own
        /// element first and this one goes inside it.
        /// </summary>
        private const string nodeKeyGeneral = "PollutionSource";
        private const string attrKeyId = "id";
        private const string attrKeyPollutionSourceClusterId = "pollutionSourceClusterId";
        private const string attrKeyPollutionSourceGroupId = "pollutionSourceGroupId";
        private const string attrKeyNumber = "number";
        private const string attrKeyEnabled = "enabled";        
        private const string attrKeyLocation = "location";
        private const string attrKeyAltitude = "altitude";
        private const string attrKeyName = "name";
        private const string attrKeyDescription = "description";
        private const string attrKeyAlfa = "alfa";
        private const string attrKeyPd = "pd";

        /// <summary>
        /// A fresh Guid string is the identity unless the id constructor or Load replaces it.
        /// Equals, == and GetHashCode all depend on this value alone.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private int m_Number = 0;
        private bool m_Enabled = true;
        private PollutionSourceCluster m_PollutionSourceCluster = null;
        private PollutionSourceGroup m_PollutionSourceGroup = null;		
        private PointF m_Location = new PointF();
        private float m_Altitude = 0;
        private string m_Name = "";
        private string m_Description = "";
        /// <summary>
        /// Alfa and Pd are protected so the subclass LoadV2003Description methods can assign them
        /// directly. The defaults 1 and 24 are the upper ends of the ranges their setters pass to
        /// SetValue.
        /// </summary>
        protected double m_Alfa = 1;
        protected double m_Pd = 24;

        /// <summary>
        /// Holds a Calculator only between InitializeCalculator and DisposeCalculator; the
        /// Calculator property is null otherwise.
        /// </summary>
        private Calculator m_Calculator = null;		
        #region Properties
        /// <summary>
        /// Read-only from outside; only a constructor or Load can change it, which keeps hash-based
        /// lookups stable while the object is in a collection.
        /// </summary>
        public string Id
        {
            get { return m_Id; }
        }
        public int Number
        {
            get { return m_Number; }
            // Setters go through SetValue from MutableObjects, which records the change; the
            // range-checked variants also pass a label and limits.
            set { SetValue(ref m_Number, value); }
        }
        public bool Enabled
        {
            get { return m_Enabled; }
            set { SetValue(ref m_Enabled, value); }
        }
        public string Name
        {
            get { return m_Name; }
            set { SetValue(ref m_Name, value); }
        }
        public string Description
        {
            get { return m_Description; }
            set { SetValue(ref m_Description, value); }
        }
        public float Altitude
        {
            get { return m_Altitude; }
            // Altitude is bounded by the project-wide Project.MinAltitude and Project.MaxAltitude
            // rather than by constants in this class.
            set { SetValue(ref m_Altitude, value, "Výška", Project.MinAltitude, Project.MaxAltitude);}
        }
        public double Alfa 
        {
            get { return m_Alfa; }
            // The limits passed for Alfa are 0 and 1, and for Pd below they are 0 and 24.
            set { SetValue(ref m_Alfa, value, "Alfa", 0, 1); }
        }
        public double Pd 
        {
            get { return m_Pd; }
            set { SetValue(ref m_Pd, value, "Pd", 0, 24); }
        }
        public PointF Location
        {
            get { return m_Location; }
            set { SetValue(ref m_Location, value); }
        }
        /// <summary>
        /// Jednotka zdroje.
        /// </summary>
        public abstract string Unit
        {
            get;
        }
        public PollutionSourceCluster PollutionSourceCluster
        {
            get { return m_PollutionSourceCluster; }
            // Calls SetChange only when the new reference differs from the current one under !=,
            // so assigning the same cluster again does not mark the object changed.
            set 
            {
                if (m_PollutionSourceCluster != value)
                {
                    m_PollutionSourceCluster = value;
                    SetChange();
                }
            }
        }
        public PollutionSourceGroup PollutionSourceGroup
        {
            get { return m_PollutionSourceGroup; }
            // Same rule as the cluster setter: the change is recorded only when the group
            // reference actually differs.
            set
            {
                if (m_PollutionSourceGroup != value)
                {
                    m_PollutionSourceGroup = value;
                    SetChange();
                }
            }
        }
        public Calculator Calculator
        {
            get { return m_Calculator; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Nový zdroj znečištění vytvoří nové id.
        /// </summary>
        public PollutionSource()
        {
        }
        /// <summary>
        /// Nový zdroj znečištění není závislý na nadřízeném souboru. V nadřízeném souboru musí mít jednoznačný název!!!
        /// </summary>
        public PollutionSource(string id, int number, PointF location, float altitude, string name, string description, double alfa, double pd, PollutionSourceCluster pollutionSourceCluster, PollutionSourceGroup pollutionSourceGroup)
        {
            // Fields are assigned directly, bypassing SetValue, so no range limits are applied
            // here and Enabled keeps its default of true.
            m_Id = id;
            m_Number = number;
            m_Location = location;
            m_Altitude = altitude;
            m_Name = name;
            m_Description = description;
            m_Alfa = alfa;
            m_Pd = pd;
            m_PollutionSourceCluster = pollutionSourceCluster;
            m_PollutionSourceGroup = pollutionSourceGroup;
        }
        #endregion
        #region Public methods - load/save
        /// <summary>
        /// XmlPersirency Load method for PollutionSource is not working... pollutionSourceClusterColl in not supported ...
        /// </summary>
        /// <param name="node"></param>
        void IXmlPersistency.Load(XmlNode node)
        {			
            // The one-argument interface Load cannot resolve cluster and group ids without their
            // collections, so callers must use the three-argument Load instead.
            throw new InvalidOperationException("Unsupported method.");			
        }
        /// <summary>
        /// Load pollution source from node. PollutionSourceCluster and PollutionSourceGroup can be null reference.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pollutionSourceClusterColl"></param>
        /// <param name="pollutionSourceGroupColl"></param>
        public virtual void Load (XmlNode node, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            // The node passed in is the subclass element; the common values live in its
            // "PollutionSource" child. When that child is absent, no field is touched.
            XmlNode nodeLoad = node.SelectSingleNode (nodeKeyGeneral);
            if (nodeLoad != null)
            {
                // Each attribute read gets the field's current value as its last argument, so the
                // fields keep their earlier values as the baseline for the read.
                m_Id = MyXml.GetAttribute(nodeLoad, attrKeyId, m_Id);							
                string pollutionSourceClusterId = MyXml.GetAttribute(nodeLoad,attrKeyPollutionSourceClusterId, string.Empty);
                // An empty or absent id clears the link to null. The collection is indexed only
                // when an id is present, so a null collection is acceptable for sources that were
                // saved without that link.
                if (pollutionSourceClusterId.Length == 0) { m_PollutionSourceCluster = null; } else { m_PollutionSourceCluster = pollutionSourceClusterColl[pollutionSourceClusterId]; };
                string pollutionSourceGroupId = MyXml.GetAttribute (nodeLoad,attrKeyPollutionSourceGroupId, string.Empty);
                // Group ids follow the same rule as cluster ids: empty means no group, otherwise
                // the group is looked up by id in pollutionSourceGroupColl.
                if (pollutionSourceGroupId.Length == 0) { m_PollutionSourceGroup = null; } else { m_PollutionSourceGroup = pollutionSourceGroupColl[pollutionSourceGroupId]; };
                m_Number = MyXml.GetAttribute (nodeLoad,attrKeyNumber, m_Number);
                m_Enabled = MyXml.GetAttribute (nodeLoad,attrKeyEnabled, m_Enabled);
                // PointF values are read through XmlPersistency rather than MyXml, mirroring how
                // Save writes Location.
                m_Location = XmlPersistency.GetAttribute (nodeLoad, attrKeyLocation, m_Location);
                m_Altitude = MyXml.GetAttribute (nodeLoad,attrKeyAltitude, m_Altitude);
                m_Name = MyXml.GetAttribute (nodeLoad,attrKeyName, m_Name);
                m_Description = MyXml.GetAttribute (nodeLoad,attrKeyDescription, m_Description);
                m_Alfa = MyXml.GetAttribute (nodeLoad,attrKeyAlfa, m_Alfa);
                m_Pd = MyXml.GetAttribute (nodeLoad,attrKeyPd, m_Pd);
            }
            // Marks the object unchanged after loading. It also runs when the child element is
            // missing, so a failed match still leaves the object flagged as unchanged.
            base.SetChange(false);
        }
        /// <summary>
        /// Save pollution source to node.
        /// </summary>
        /// <param name="node"></param>
        public virtual void Save(XmlNode node)
        {
            // Builds the "PollutionSource" element on the caller's document, fills it, then
            // appends it to node. Subclasses pass their own type element here, which produces the
            // nesting that Load expects.
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,"");           
            MyXml.SetAttribute(newNode,attrKeyId,m_Id);	
            // Cluster and group ids are written only when a link exists. On load the missing
            // attribute reads as empty, which restores a null link, so absence round-trips to
            // null.
            if (m_PollutionSourceCluster != null) {MyXml.SetAttribute(newNode,attrKeyPollutionSourceClusterId,m_PollutionSourceCluster.Id);}
            if (m_PollutionSourceGroup != null) {MyXml.SetAttribute(newNode,attrKeyPollutionSourceGroupId,m_PollutionSourceGroup.Id);}
            MyXml.SetAttribute(newNode,attrKeyNumber,m_Number);
            MyXml.SetAttribute(newNode,attrKeyEnabled,m_Enabled);
            XmlPersistency.SetAttribute (newNode, attrKeyLocation, m_Location);
            MyXml.SetAttribute(newNode,attrKeyAltitude,m_Altitude);
            MyXml.SetAttribute(newNode,attrKeyName,m_Name);
            MyXml.SetAttribute(newNode,attrKeyDescription,m_Description);
            MyXml.SetAttribute(newNode,attrKeyAlfa,m_Alfa);
            MyXml.SetAttribute(newNode,attrKeyPd,m_Pd);
            // The new element is attached only after all attributes are set; both calls are needed
            // before the data is part of the caller's document.
            node.AppendChild(newNode);

            // After saving, the object counts as unchanged.
            base.SetChange(false);
        }
        /// <summary>
        /// Load V2003 description.
        /// </summary>
        /// <param name="attributes"></param>
        internal abstract void LoadV2003Description (string[] attributes);
        #endregion
        #region Functions
        /// <summary>
        /// Get type of pollution source.
        /// </summary>
        /// <returns></returns>
        public abstract string GetTypeAsString();
        /// <summary>
        /// Initialize calculator for specified pollutant.
        /// </summary>
        /// <param name="emissionComponent"></param>
        public void InitializeCalculator(Project project, WindRose windRose, EmissionComponent emissionComponent)
        {
            // The factory receives this source, the project, the wind rose and the emission
            // component. The result is kept only if it carries a PollutionSourceWithComponent.
            Calculator calculator = CalculatorFactory.GetCalculator(project, windRose, this, emissionComponent);
            // m_Calculator can be initialized only when calculator has a pollution source with component.
            if (calculator.PollutionSourceWithComponent != null)
            {
                // When the check fails, m_Calculator is left as it was, so an earlier calculator
                // is not replaced or cleared by this call.
                m_Calculator = calculator;
            }
        }
        /// <summary>
        /// Dispose calculator.
        /// </summary>
        public void DisposeCalculator()
        {
            // Drops the reference so Calculator returns null until InitializeCalculator succeeds
            // again.
            m_Calculator = null;
        }
        #endregion
        #region Lambda range specification

        /// <summary>
        /// Minimum distance for grid.
        /// </summary>
        internal abstract float MinLambda
        {
            get;
        }
        /// <summary>
        ///  Maximum distance for pollution source.
        /// </summary>
        internal abstract float MaxLambda
        {
            get;
        }

        #endregion
        #region Standard Overrides for PollutionSource
        /// <summary>
        /// Operator ==. Two pollution sources are equal when have the same Id.
        /// Overrided for perfomance!
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator == (PollutionSource obj1, PollutionSource obj2)
        {
            // The casts to object avoid calling this operator recursively. If obj1 is null but
            // obj2 is not, the test is delegated to obj2.Equals, and two nulls compare equal.
            if ((object)obj1 != null) { return obj1.Equals(obj2); } 
            if ((object)obj2 != null) { return obj2.Equals(obj1); };
            return true;
        }
        /// <summary>
        /// Operator !=. Two pollution sources are equal when have the same Id. 
        /// Overrided for performance!
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator != (PollutionSource obj1, PollutionSource obj2)
        {
            // Mirrors ==: a non-null side decides through Equals and its result is negated; two
            // nulls are not unequal.
            if ((object)obj1 != null) { return ! obj1.Equals(obj2); }
            if ((object)obj2 != null) { return ! obj2.Equals(obj1); };
            return false;
        }
        #endregion
        #region Object Overrides
        public override int GetHashCode()
        {
            // Hashing uses the same Id that Equals compares, so equal sources always give equal
            // hash codes.
            return this.m_Id.GetHashCode();
        }
        /// <summary>
        /// Two pollution sources are equal when have the same Id.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any non-PollutionSource argument, null included, fails the is test and returns
            // false. Sources of different subclasses with the same Id compare equal.
            if (! (obj is PollutionSource)) { return false; }
            if (((PollutionSource)obj).Id != this.m_Id) { return false; }
            return true;
        }
        #endregion
        #region Static Methods
        /// <summary>
        /// Teoretický maximální objemový tok emitovaných plynů.
        /// </summary>
        public static double MaxVsTheoretic (double d, double w0, double ts)
        {
            // Computes 2 × (π·d²/4) × w0 × (ts + 273.15), which turns ts from °C into kelvin. For
            // example, d=1, w0=10 and ts=27 give 0.7854 × 10 × 300.15 × 2 ≈ 4714.7.
            return 2 * ((System.Math.PI * System.Math.Pow(d, 2) / 4) * w0 * (273.15 + ts));
        }
        #endregion
        #region Comparers
        /// <summary>
        /// IComparer type for Alfa properties.
        /// </summary>
        private class PollutionSourceAlfaComparer : IComparer
        {
            /// <summary>
            /// Casts both arguments to PollutionSource, so any other element type throws
            /// InvalidCastException. The order is ascending by Alfa, using double.CompareTo.
            /// </summary>
            public int Compare(object x, object y)
            {
                 PollutionSource xPollutionSource = (PollutionSource) x;
                 PollutionSource yPollutionSource = (PollutionSource) y;
                 return xPollutionSource.Alfa.CompareTo(yPollutionSource.Alfa); 
            }
        }
        /// <summary>
        /// PollutionSourceAlfaComparer instance.
        /// </summary>
        public static IComparer AlfaComparer
        {
            // A new comparer instance is returned on every access; the comparer has no state, so
            // instances are interchangeable.
            get { return new PollutionSourceAlfaComparer(); }
        }
        #endregion
    }

    /// <summary>
    /// Zdroj znečištění typu bodový.
    /// </summary>
    public class PollutionSourcePoint : PollutionSource
    {
        /// <summary>
        /// Element name for point sources; Load looks for it under the given node and Save creates
        /// it. It also names the subclass element that base.Load then searches inside.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourcePoint";
        private const string attrKeyH = "h";
        private const string attrKeyVs = "vs";
        private const string attrKeyTs = "ts";
        private const string attrKeyD = "d";
        private const string attrKeyW0 = "w0";

        /// <summary>
        /// Fields are written without range checks by LoadV2003Description and Load; only the
        /// property setters pass limits to SetValue.
        /// </summary>
        private double m_H = 0;
        private double m_Vs = 0;
        private double m_ts = 0;
        private double m_d = 0;
        private double m_w0 = 0;

        #region Propeties
        /// <summary>
        /// Vnitřní průměr ústí zdroje. v  [m].
        /// </summary>
        public double d
        {
            get { return this.m_d; }
            // The label for d is the literal "d", while ts and w0 use their XML attribute key
            // constants as labels; the limits here are 0 and 500.
            set { SetValue(ref m_d, value, "d", 0, 500); }
        }
        /// <summary>
        /// Výška nad terénem. (m.n.m. je v m_Altitude)
        /// </summary>
        public double H
        {
            get { return this.m_H; }
            set { SetValue(ref m_H, value, "h", 0, 1000); }
        }
        /// <summary>
        /// Teplota emitovaných plynů. v  [°C].
        /// </summary>
        public double ts
        {
            get { return this.m_ts; }
            set { SetValue(ref m_ts, value, attrKeyTs, 0, 1000); }
        }
        /// <summary>
        ///  Objemový tok emitovaných plynů. v [m³s¯¹].
        /// </summary>
        public double Vs
        {
            get { return m_Vs; }
            set { SetValue(ref m_Vs, value, "Vs", 0, 1000000); }
        }
        /// <summary>
        /// Rychlost emitovaných plynů na výstupu. v [m∙s¯¹].
        /// </summary>
        public double w0
        {
            get { return m_w0; }
            set { SetValue(ref m_w0, value, attrKeyW0, 0, 1000); }
        }
        /// <summary>
        /// Jednotka zdroje.
        /// </summary>
        public override string Unit
        {
            // Point, square and volume sources report their emission per second, while line
            // sources add a per-metre term.
            get { return "g∙sˉ¹"; }
        }
        /// <summary>
        /// Přesáhla je skutečně míra emise, zadaná uživatelem?
        /// </summary>
        public bool IsVsValid ()
        {
            // Compares the stored Vs against MaxVsTheoretic built from d, w0 and ts. Equality
            // counts as valid, and with d or w0 at zero only a Vs of zero or less passes.
            return (m_Vs <= MaxVsTheoretic(m_d, m_w0, m_ts));			
        }
        #endregion
        #region Contrustors
        /// <summary>
        /// Nový zdroj znečištění vytvoří nové id.
        /// </summary>
        public PollutionSourcePoint() : base ()
        {			
        }
        /// <summary>
        /// Nový zdroj znečištění.
        /// </summary>
        public PollutionSourcePoint(string id, int number, PointF location, float altitude, string name, string description, double alfa, double pd, PollutionSourceCluster pollutionSourceCluster, PollutionSourceGroup pollutionSourceGroup) : base (id, number, location, altitude, name, description, alfa, pd, pollutionSourceCluster, pollutionSourceGroup)
        {
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Vraci typ citele zdroje.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeAsString()
        {
            return "Bodový";
        }

        public override string ToString()
        {
            // Shows only the point-specific values; identity and location come from the base
            // fields and are not part of this text.
            return string.Format("h={0}; Vs={1}; ts={2}; d={3}; w0={4}",m_H, m_Vs, m_ts, m_d, m_w0);
        }

        #endregion
        #region Load/Save
        internal override void LoadV2003Description (string[] attributes)
        {
            // Only 10- or 11-item records are accepted. The 11-item layout has every value one
            // slot later, so the two branches differ only by that offset.
            if (attributes.Length != 10 && attributes.Length != 11) { throw new ArgumentException("Nesprávný počet parametrů. (vyžadováno 10 nebo 11)."); }
            if (attributes.Length == 10)
            {
                // With 10 items, slots 2 to 8 hold H, Vs, ts, d, w0, Alfa and Pd; slots 0, 1 and 9
                // are not read here. Invariant format means a dot decimal separator, and text that
                // cannot be parsed throws FormatException.
                m_H = Convert.ToDouble (attributes[2],NumberFormatInfo.InvariantInfo);
                m_Vs = Convert.ToDouble (attributes[3],NumberFormatInfo.InvariantInfo);
                m_ts = Convert.ToDouble (attributes[4],NumberFormatInfo.InvariantInfo);
                m_d = Convert.ToDouble (attributes[5],NumberFormatInfo.InvariantInfo);
                m_w0 = Convert.ToDouble (attributes[6],NumberFormatInfo.InvariantInfo);
                m_Alfa = Convert.ToDouble (attributes[7],NumberFormatInfo.InvariantInfo);
                m_Pd = Convert.ToDouble (attributes[8],NumberFormatInfo.InvariantInfo);
            }
            if (attributes.Length == 11)
            {
                // With 11 items the same seven values come from slots 3 to 9, leaving slots 0 to 2
                // and 10 unread.
                m_H = Convert.ToDouble (attributes[3],NumberFormatInfo.InvariantInfo);
                m_Vs = Convert.ToDouble (attributes[4],NumberFormatInfo.InvariantInfo);
                m_ts = Convert.ToDouble (attributes[5],NumberFormatInfo.InvariantInfo);
                m_d = Convert.ToDouble (attributes[6],NumberFormatInfo.InvariantInfo);
                m_w0 = Convert.ToDouble (attributes[7],NumberFormatInfo.InvariantInfo);
                m_Alfa = Convert.ToDouble (attributes[8],NumberFormatInfo.InvariantInfo);
                m_Pd = Convert.ToDouble (attributes[9],NumberFormatInfo.InvariantInfo);
            }
        }
        /// <summary>
        /// Load V2005 description.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pollutionSourceClusterColl"></param>
        /// <param name="pollutionSourceGroupColl"></param>
        public override void Load(XmlNode node, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            // Reads the point attributes from the "PollutionSourcePoint" child, then hands that
            // same child to base.Load so it can find its nested "PollutionSource" element.
            XmlNode nodeLoad = node.SelectSingleNode (nodeKeyGeneral) ;
            if (nodeLoad != null)
            {
                m_H = MyXml.GetAttribute (nodeLoad,attrKeyH, m_H);
                m_Vs = MyXml.GetAttribute (nodeLoad,attrKeyVs, m_Vs);
                m_ts = MyXml.GetAttribute (nodeLoad,attrKeyTs, m_ts);
                m_d = MyXml.GetAttribute (nodeLoad,attrKeyD, m_d);
                m_w0 = MyXml.GetAttribute (nodeLoad,attrKeyW0, m_w0);             
                // base.Load runs last, so the common attributes, including Id, are applied after
                // the point values.
                base.Load (nodeLoad, pollutionSourceClusterColl, pollutionSourceGroupColl);
            }
            // Repeated after base.Load so the object is marked unchanged even when the point
            // element is missing and base.Load never runs.
            base.SetChange(false);
        }
        /// <summary>
        /// Save V2005 description.
        /// </summary>
        /// <param name="node"></param>
        public override void Save(XmlNode node)
        {
            // Writes the point element, lets base.Save nest the common element inside it, and only
            // then attaches the point element to node.
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,"");
            MyXml.SetAttribute (newNode,attrKeyH, m_H);
            MyXml.SetAttribute (newNode,attrKeyVs, m_Vs);
            MyXml.SetAttribute (newNode,attrKeyTs, m_ts);
            MyXml.SetAttribute (newNode,attrKeyD, m_d);
            MyXml.SetAttribute (newNode,attrKeyW0, m_w0);
            base.Save (newNode);
            node.AppendChild(newNode);
            base.SetChange(false);
        }
        #endregion
        #region Lambda range specification

        /// <summary>
        /// Minimum distance for grid.
        /// </summary>
        internal override float MinLambda
        {
            // These limits are fixed per source type: point sources return 340 for MinLambda and
            // 20 for MaxLambda.
            get { return 340;}
        }
        /// <summary>
        ///  Maximum distance for point pollution source.
        /// </summary>
        internal override float MaxLambda
        {
            get { return 20;}
        }

        #endregion
    }

    /// <summary>
    /// Zdroj znečištění typu liniový.
    /// </summary>
    public class PollutionSourceLine : PollutionSource
    {
        /// <summary>
        /// Element name for line sources, used the same way as the point element name.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourceLine";
        private const string attrKeyX0el = "x0el";
        private const string attrKeyZ0el = "z0el";
        private const string attrKeyStartPoint = "startPoint";
        private const string attrKeyEndPoint = "endPoint";

        private double m_X0el = 0;
        private double m_Z0el = 0;
        private PointF m_StartPoint = new PointF();
        private PointF m_EndPoint = new PointF();

        #region Properties
        /// <summary>
        /// Zdrojová vzdálenost od podélné osy linového zdroje. v [m].
        /// </summary>
        public double X0el
        {
            get { return m_X0el; }
            // The lower limit passed for X0el is 0.010 instead of 0, and the upper limit is 10000.
            set { SetValue(ref m_X0el, value, "X0el", 0.010, 10000); }
        }
        /// <summary>
        /// Výška zdroje. v [m].
        /// </summary>
        public double Z0el
        {
            get { return m_Z0el; }
            set { SetValue(ref m_Z0el, value, "Z0el", 0, 1000); }
        }
        /// <summary>
        /// Počatečný bod v absolutních souřadnicích. (válcí se, ale aby m_Location byla střední hodnota!).
        /// </summary>
        public PointF StartPoint
        {
            get { return m_StartPoint; }
            // Setting StartPoint or EndPoint does not update the base Location; any relation
            // between them has to be kept by the caller.
            set { SetValue(ref m_StartPoint, value); }
        }
        /// <summary>
        /// Koncový bod v absolutních souřadnicích. (válcí se, ale aby m_Location byla střední hodnota!).
        /// </summary>
        public PointF EndPoint
        {
            get { return m_EndPoint; }
            set { SetValue(ref m_EndPoint, value); }
        }
        /// <summary>
        /// Jednotka zdroje.
        /// </summary>
        public override string Unit
        {
            // Unit text includes a per-metre factor, unlike the other source types.
            get { return "g∙sˉ¹∙mˉ¹"; }
        }
        #endregion
        #region Contrustors
        /// <summary>
        /// Nový zdroj znečištění vytvoří nové id.
        /// </summary>
        public PollutionSourceLine() : base ()
        {
        }
        /// <summary>
        /// Nový zdroj znečištění.
        /// </summary>
        public PollutionSourceLine(string id, int number, PointF location, float altitude, string name, string description, double alfa, double pd, PollutionSourceCluster pollutionSourceCluster, PollutionSourceGroup pollutionSourceGroup) : base (id, number, location, altitude, name, description, alfa, pd, pollutionSourceCluster, pollutionSourceGroup)
        {
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Vraci typ citele zdroje.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeAsString()
        {
            return "Liniový";
        }
        public override string ToString()
        {
            // Both end points are formatted with PointF's own ToString.
            return string.Format("X0el={0}; Z0el={1}; poz={2} - {3}",m_X0el, m_Z0el, m_StartPoint, m_EndPoint);
        }
        #endregion

        #region Load/Save

        internal override void LoadV2003Description (string[] attributes)
        {
            // Accepts 10 or 11 items like the point loader. Here the end points come first as four
            // single-precision coordinates, followed by X0el, Z0el, Alfa and Pd.
            if (attributes.Length != 10 && attributes.Length != 11) { throw new ArgumentException("Nesprávný počet parametrů. (vyžadováno 10 nebo 11)."); }
            if (attributes.Length == 10)
            {
                // In the 10-item layout, slots 2 and 3 hold StartPoint's x and y, and slots 4 and
                // 5 hold EndPoint's x and y. Slots 0 and 1 are not read.
                m_StartPoint = new PointF (Convert.ToSingle (attributes[2],NumberFormatInfo.InvariantInfo), Convert.ToSingle (attributes[3], NumberFormatInfo.InvariantInfo));
                m_EndPoint = new PointF (Convert.ToSingle (attributes[4],NumberFormatInfo.InvariantInfo), Convert.ToSingle (attributes[5],NumberFormatInfo.InvariantInfo));
                m_X0el = Convert.ToDouble (attributes[6],NumberFormatInfo.InvariantInfo);
                m_Z0el = Convert.ToDouble (attributes[7],NumberFormatInfo.InvariantInfo);
                m_Alfa = Convert.ToDouble (attributes[8],NumberFormatInfo.InvariantInfo);
                m_Pd = Convert.ToDouble (attributes[9],NumberFormatInfo.InvariantInfo);
            }
            if (attributes.Length == 11)
            {
                // In the 11-item layout everything moves up by one slot, ending with Pd at slot
                // 10.
                m_StartPoint = new PointF (Convert.ToSingle (attributes[3],NumberFormatInfo.InvariantInfo), Convert.ToSingle (attributes[4], NumberFormatInfo.InvariantInfo));
                m_EndPoint = new PointF (Convert.ToSingle (attributes[5],NumberFormatInfo.InvariantInfo), Convert.ToSingle (attributes[6],NumberFormatInfo.InvariantInfo));
                m_X0el = Convert.ToDouble (attributes[7],NumberFormatInfo.InvariantInfo);
                m_Z0el = Convert.ToDouble (attributes[8],NumberFormatInfo.InvariantInfo);
                m_Alfa = Convert.ToDouble (attributes[9],NumberFormatInfo.InvariantInfo);
                m_Pd = Convert.ToDouble (attributes[10],NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Load V2005 description.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pollutionSourceClusterColl"></param>
        /// <param name="pollutionSourceGroupColl"></param>
        public override void Load (XmlNode node, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            // Reads X0el, Z0el and both end points from the "PollutionSourceLine" child, then
            // passes that child to base.Load for the common values.
            XmlNode nodeLoad = node.SelectSingleNode (nodeKeyGeneral) ;
            if (nodeLoad != null)
            {
                m_X0el = MyXml.GetAttribute (nodeLoad,attrKeyX0el, m_X0el);
                m_Z0el = MyXml.GetAttribute (nodeLoad,attrKeyZ0el, m_Z0el);
                // Both end points go through XmlPersistency, matching the helper used when they
                // are saved.
                m_StartPoint = XmlPersistency.GetAttribute (nodeLoad, attrKeyStartPoint, m_StartPoint);
                m_EndPoint = XmlPersistency.GetAttribute (nodeLoad, attrKeyEndPoint, m_EndPoint);		
                base.Load (nodeLoad, pollutionSourceClusterColl, pollutionSourceGroupColl);
            }
            // Marks the object unchanged whether or not the line element was present.
            base.SetChange(false);
        }
        /// <summary>
        /// Save V2005 description.
        /// </summary>
        /// <param name="node"></param>
        public override void Save(XmlNode node)
        {
            // Same nesting as the other types: the line element holds its own attributes plus the
            // common child, and is appended to node last.
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,"");
            MyXml.SetAttribute (newNode,attrKeyX0el, m_X0el);
            MyXml.SetAttribute (newNode,attrKeyZ0el, m_Z0el);
            XmlPersistency.SetAttribute (newNode, attrKeyStartPoint, m_StartPoint);
            XmlPersistency.SetAttribute (newNode, attrKeyEndPoint, m_EndPoint);
            base.Save (newNode);
            node.AppendChild(newNode);
            base.SetChange(false);
        }
        #endregion
        #region Lambda range specification

        /// <summary>
        /// Minimum distance for grid.
        /// </summary>
        internal override float MinLambda
        {
            // Line sources return 320 for MinLambda and 40 for MaxLambda.
            get { return 320;}
        }
        /// <summary>
        ///  Maximum distance for line pollution source.
        /// </summary>
        internal override float MaxLambda
        {
            get { return 40;}
        }

        #endregion


    }

    /// <summary>
    /// Zdroj znečištění typu plošný.
    /// </summary>
    public class PollutionSourceSquare : PollutionSource
    {
        /// <summary>
        /// Element name for square sources. The attribute keys repeat the point source's keys and
        /// add deltaH, isDeltaHSet and y0.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourceSquare";
        private const string attrKeyH = "h";
        private const string attrKeyVs = "vs";
        private const string attrKeyDeltaH = "deltaH";
        private const string attrKeyIsDeltaHSet = "isDeltaHSet";
        private const string attrKeyTs = "ts";
        private const string attrKeyD = "d";
        private const string attrKeyW0 = "w0";
        private const string attrKeyY0 = "y0";

        private double m_H = 0;
        private double m_Vs = 0;
        private double m_DeltaH = 0;
        /// <summary>
        /// When this flag is true, DeltaH replaces the ts, d and w0 description. This changes what
        /// DeltaH returns, how IsVsValid decides and how ToString formats the source.
        /// </summary>
        private bool m_IsDeltaHSet = false;
        private double m_ts = 0;
        private double m_d = 0;
        private double m_w0 = 0;
        private double m_Y0 = 0;

        #region Properties
        /// <summary>
        /// Výška nad terénem. (m.n.m. je v m_Altitude)
        /// </summary>
        public double H
        {
            get { return this.m_H; }
            set { SetValue(ref m_H, value, "h", 0, 1000); }
        }

        /// <summary>
        ///  Objemový tok emitovaných plynů. v [m³]
        /// </summary>
        public double Vs
        {
            get { return m_Vs; }
            set { SetValue(ref m_Vs, value, "Vs", 0, 1000000); }
        }

        /// <summary>
        /// Absolutní výška výtoku nad zemí. m.n.m. (v [s]).
        /// </summary>
        public double DeltaH
        {
            // Returns the stored DeltaH only when IsDeltaHSet is true and -999 otherwise. The
            // setter stores the value regardless of the flag, so the stored value can differ from
            // what is read.
            get 
            {
                if (m_IsDeltaHSet) { return m_DeltaH;}
                return -999;
            }
            // No limits are passed to SetValue for DeltaH, unlike the other numeric properties of
            // this class.
            set { SetValue(ref m_DeltaH, value); }
        }
        public bool IsDeltaHSet
        {
            get { return m_IsDeltaHSet; }
            set { SetValue(ref m_IsDeltaHSet, value); }
        }
        
        /// <summary>
        /// Teplota emitovaných plynů. v  [°C].
        /// </summary>
        public double ts
        {
            get { return this.m_ts; }
            set { SetValue(ref m_ts, value, attrKeyTs, 0, 1000); }
        }

        /// <summary>
        /// Vnitřní průměr výustky zdroje. v  [m].
        /// </summary>
        public double d
        {
            get { return this.m_d; }
            set { SetValue(ref m_d, value, "d", 0, 500); }
        }

        /// <summary>
        /// Rychlost emitovaných plynů na výstupu. v [m∙s¯¹].
        /// </summary>
        public double w0
        {
            get { return m_w0; }
            set { SetValue(ref m_w0, value, attrKeyW0, 0, 1000); }
        }

        /// <summary>
        /// Parametr Y0 regresní funkce. (bilance těžkého plynu)
        /// </summary>
        public double Y0
        {
            get { return m_Y0; }
            // Y0 is also set without limits.
            set { SetValue(ref m_Y0, value);}
        }

        /// <summary>
        /// Jednotka zdroje.
        /// </summary>
        public override string Unit
        {
            get { return "g∙sˉ¹"; }
        }

        #endregion
        #region Contrustors
        /// <summary>
        /// Nový zdroj znečištění vytvoří nové id.
        /// </summary>
        public PollutionSourceSquare() : base ()
        {			
        }
        /// <summary>
        /// Nový zdroj znečištění.
        /// </summary>
        public PollutionSourceSquare(string id, int number, PointF location, float altitude, string name, string description, double alfa, double pd, PollutionSourceCluster pollutionSourceCluster, PollutionSourceGroup pollutionSourceGroup) : base (id, number, location, altitude, name, description, alfa, pd, pollutionSourceCluster, pollutionSourceGroup)
        {			
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Vraci typ citele zdroje.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeAsString()
        {
            return "Plošný";
        }	
        /// <summary>
        /// Přesáhla je skutečně míra emise, zadaná uživatelem?
        /// </summary>
        public bool IsVsValid ()
        {
            // A source described by DeltaH skips the volume-flow check and is always valid;
            // otherwise the rule is the same as for point sources.
            if (m_IsDeltaHSet) { return true; }
            return (m_Vs <= MaxVsTheoretic(m_d, m_w0, m_ts));			
        }
        public override string ToString()
        {
            // The DeltaH form leaves out ts, d and w0, and both forms include Y0.
            if (m_IsDeltaHSet) { return string.Format("h={0}; Vs={1}; Delta h={2}; Y0={3}",m_H, m_Vs, m_DeltaH, m_Y0); }
            return string.Format("h={0}; Vs={1}; ts={2}; d={3}; w0={4}; Y0={5}",m_H, m_Vs, m_ts, m_d, m_w0, m_Y0);
        }
        #endregion

        #region Load/Save
        /// <summary>
        /// Load V2003 description.
        /// </summary>
        /// <param name="attributes"></param>
        internal override void LoadV2003Description (string[] attributes)
        {
            // Only 10-item records are accepted for squares. Slots 2 to 9 hold H, Vs, ts, d, w0,
            // Alfa, Pd and Y0, and slots 0 and 1 are not read.
            if (attributes.Length != 10) { throw new ArgumentException("Nesprávný počet parametrů. (vyžadováno 10)."); }
            m_H = Convert.ToDouble (attributes[2],NumberFormatInfo.InvariantInfo);
            m_Vs = Convert.ToDouble (attributes[3],NumberFormatInfo.InvariantInfo);
            m_ts = Convert.ToDouble (attributes[4],NumberFormatInfo.InvariantInfo);
            m_d = Convert.ToDouble (attributes[5],NumberFormatInfo.InvariantInfo);
            m_w0 = Convert.ToDouble (attributes[6],NumberFormatInfo.InvariantInfo);
            m_Alfa = Convert.ToDouble (attributes[7],NumberFormatInfo.InvariantInfo);
            m_Pd = Convert.ToDouble (attributes[8],NumberFormatInfo.InvariantInfo);
            m_Y0 = Convert.ToDouble (attributes[9],NumberFormatInfo.InvariantInfo);
            // set flag IsDeltaHSet.
            if (m_d == 0 && m_w0 == 0)
            {
                m_IsDeltaHSet = true;
                m_DeltaH = m_ts;
                m_ts = 0;
            }
        }
        /// <summary>
        /// Load V2005 description.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pollutionSourceClusterColl"></param>
        /// <param name="pollutionSourceGroupColl"></param>
        public override void Load(XmlNode node, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            // Unlike the V2003 path, the flag and DeltaH are read as stored attributes and are not
            // inferred from d and w0. The common values are then loaded from the nested element.
            XmlNode nodeLoad = node.SelectSingleNode (nodeKeyGeneral) ;
            if (nodeLoad != null)
            {
                m_H = MyXml.GetAttribute (nodeLoad,attrKeyH, m_H);		
                m_Vs = MyXml.GetAttribute (nodeLoad,attrKeyVs, m_Vs);
                // DeltaH is read even when the flag is false, so a stored value survives a save
                // and load while hidden by the getter.
                m_DeltaH = MyXml.GetAttribute (nodeLoad,attrKeyDeltaH, m_DeltaH);
                m_IsDeltaHSet = MyXml.GetAttribute (nodeLoad, attrKeyIsDeltaHSet, m_IsDeltaHSet);
                m_ts = MyXml.GetAttribute (nodeLoad,attrKeyTs, m_ts);
                m_d = MyXml.GetAttribute (nodeLoad,attrKeyD, m_d);
                m_w0 = MyXml.GetAttribute (nodeLoad,attrKeyW0, m_w0);		
                m_Y0 = MyXml.GetAttribute (nodeLoad,attrKeyY0, m_Y0);		
                base.Load (nodeLoad, pollutionSourceClusterColl, pollutionSourceGroupColl);
            }
            // Marks the object unchanged even when the square element is missing.
            base.SetChange(false);
        }
        /// <summary>
        /// Save V2005 description.
        /// </summary>
        /// <param name="node"></param>
        public override void Save(XmlNode node)
        {
            // Writes all square attributes, including DeltaH and the flag regardless of its state,
            // then nests the common element and appends the square element to node.
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,"");
            MyXml.SetAttribute (newNode,attrKeyH, m_H);
            MyXml.SetAttribute (newNode,attrKeyVs, m_Vs);
            MyXml.SetAttribute (newNode,attrKeyDeltaH, m_DeltaH);
            MyXml.SetAttribute (newNode, attrKeyIsDeltaHSet, m_IsDeltaHSet);
            MyXml.SetAttribute (newNode,attrKeyTs, m_ts);
            MyXml.SetAttribute (newNode,attrKeyD, m_d);
            MyXml.SetAttribute (newNode,attrKeyW0, m_w0);
            MyXml.SetAttribute (newNode,attrKeyY0, m_Y0);
            base.Save (newNode);
            node.AppendChild(newNode);
            base.SetChange(false);
        }
        #endregion
        #region Lambda range specification

        /// <summary>
        /// Minimum distance for grid.
        /// </summary>
        internal override float MinLambda
        {
            // Square sources return 270 for MinLambda and 90 for MaxLambda.
            get { return 270;}
        }
        /// <summary>
        ///  Maximum distance for square pollution source.
        /// </summary>
        internal override float MaxLambda
        {
            get { return 90;}
        }

        #endregion

    }

    /// <summary>
    /// Volume pollution source type.
    /// </summary>
    public class PollutionSourceVolume : PollutionSource
    {
        /// <summary>
        /// Volume sources add no parameters of their own; their element only wraps the common
        /// "PollutionSource" child.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourceVolume";

        #region Contrustors
        /// <summary>
        /// Nový zdroj znečištění.
        /// </summary>
        public PollutionSourceVolume() : base ()
        {			
        }
        /// <summary>
        /// Passes everything to the base constructor, with no volume-specific state to set.
        /// </summary>
        public PollutionSourceVolume(string id, int number, PointF location, float altitude, string name, string description, double alfa, double pd, PollutionSourceCluster pollutionSourceCluster, PollutionSourceGroup pollutionSourceGroup) : base (id, number, location, altitude, name, description, alfa, pd, pollutionSourceCluster, pollutionSourceGroup)
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Jednotka zdroje.
        /// </summary>
        public override string Unit
        {
            get { return "g∙sˉ¹"; }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Vraci typ citele zdroje.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeAsString()
        {
            return "Objemový";
        }
        public override string ToString()
        {
            // Returns an empty string because this type has no specific values to show.
            return string.Empty;
        }
        #endregion
        #region Load/Save
        internal override void LoadV2003Description (string[] attributes)
        {
            // Volume sources cannot come from V2003 records, so any such import throws
            // NotSupportedException.
            throw new NotSupportedException ("Objemový typ zdroje není pro tento druh importu podporován.");
        }
        /// <summary>
        /// Load V2005 description.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pollutionSourceClusterColl"></param>
        /// <param name="pollutionSourceGroupColl"></param>
        public override void Load(XmlNode node, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            // Finds the "PollutionSourceVolume" child and lets base.Load read the common values
            // from inside it.
            XmlNode nodeLoad = node.SelectSingleNode (nodeKeyGeneral) ;
            if (nodeLoad != null)
            {				
                base.Load (nodeLoad, pollutionSourceClusterColl, pollutionSourceGroupColl);
            }
            // Marks the object unchanged whether or not the volume element was found.
            base.SetChange(false);
        }
        /// <summary>
        /// Save V2005 description.
        /// </summary>
        /// <param name="node"></param>
        public override void Save(XmlNode node)
        {
            // Creates an empty volume element, fills it with the common child through base.Save,
            // and appends it to node.
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,"");
            base.Save (newNode);
            node.AppendChild(newNode);
            base.SetChange(false);
        }
        #endregion
        #region Lambda range specification

        /// <summary>
        /// Minimum distance for grid.
        /// </summary>
        internal override float MinLambda
        {
            // Volume sources return 320 for MinLambda and 40 for MaxLambda, the same values as
            // line sources.
            get { return 320;}
        }
        /// <summary>
        ///  Maximum distance for volume pollution source.
        /// </summary>
        internal override float MaxLambda
        {
            get { return 40;}
        }

        #endregion
    }
}
