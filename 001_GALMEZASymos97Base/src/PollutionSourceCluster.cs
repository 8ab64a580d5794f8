/*
 * Models a cluster of pollution sources. GetPN for a cluster depends on a count NPZ and on one
 * length: the spacing DelX for the linear kind and Lg for the irregular kind. NPZ is changed only
 * by ClearNPZ and NPZInc, which are internal, so it has to be counted before GetPN is read. Each
 * kind saves itself as its own XML element that wraps the shared base element holding id and
 * description, and Load expects exactly that nesting.
 */
using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
    /// <summary>
    /// Subclasses supply the type label and the GetPN formula; the base holds identity, description
    /// and the NPZ counter.
    /// </summary>
    public abstract class PollutionSourceCluster : MutableObjects, IXmlPersistency
    {
        private const string nodeKeyGeneral = "PollutionSourceCluster";
        private const string attrKeyId = "id";
        private const string attrKeyDescription = "description";

        /// <summary>
        /// Bounds passed to SetValue by the DelX and Lg setters; the constructors assign those
        /// fields directly and do not go through them.
        /// </summary>
        public const double MinValue = 0.1;
        public const double MaxValue = 1000000;

        /// <summary>
        /// Each new instance gets a fresh GUID string as its id until a constructor argument or
        /// Load replaces it.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private string m_Description = string.Empty;
        /// <summary>
        /// Count read by GetPN; it starts at 0 and changes only through ClearNPZ and NPZInc.
        /// </summary>
        private int m_NPZ;

        public PollutionSourceCluster()
        {
        }

        public PollutionSourceCluster(string id, string description) : this()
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

        public int NPZ
        {
            get { return m_NPZ; }
        }

        internal void ClearNPZ()
        {
            m_NPZ = 0;
        }

        internal void NPZInc()
        {
            m_NPZ++;
        }

        #region IXmlPersistency Members

        /// <summary>
        /// Reads the general child element, passing the current values as defaults so missing
        /// attributes keep them; if the element is absent neither field changes.
        /// </summary>
        public virtual void Load(XmlNode node)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
               m_Id           = MyXml.GetAttribute(nG, attrKeyId,           m_Id);
               m_Description  = MyXml.GetAttribute(nG, attrKeyDescription,  m_Description);
            }
            SetChange(false);
        }

        /// <summary>
        /// Writes id and description on a new child element appended under node; subclasses pass
        /// their own element here, so the base element ends up nested inside it.
        /// </summary>
        public virtual void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

            MyXml.SetAttribute(nG, attrKeyId, m_Id);
            MyXml.SetAttribute(nG, attrKeyDescription, m_Description);

			node.AppendChild(nG);
            SetChange(false);
        }

        #endregion

        public abstract string TypAsString();
        public abstract double GetPN(double deltaH);
    }

    #region class PollutionSourceClusterLinear

    public class PollutionSourceClusterLinear : PollutionSourceCluster
    {
        /// <summary>
        /// Element name that Save writes and Load searches for; changing it would stop previously
        /// saved files from loading.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourceClusterLineal";
        private const string attrKeyDelX = "delX";

        private double m_DelX = 0.1;

        public PollutionSourceClusterLinear()
        {
        }

        public PollutionSourceClusterLinear(string id, string description, double delX) : base(id, description)
        {
            m_DelX = delX;
        }

        public override string TypAsString() { return "Řadový"; }
        
        public double DelX
        {
            get { return m_DelX; }
            set { SetValue(ref m_DelX, value, "DelX", MinValue, MaxValue); }
        }

        /// <summary>
        /// Example: NPZ 4, DelX 10, deltaH 30 gives 6 * (3 * 10 / 30)^1.5 / sqrt(4) = 6 * 1 / 2 =
        /// 3. With NPZ 1 the result is 0, because the spacing term is multiplied by NPZ - 1.
        /// </summary>
        public override double GetPN(double deltaH)
        {
            return(6 * Math.Pow((NPZ-1) * DelX / deltaH, 1.5) / Math.Sqrt(Convert.ToDouble(NPZ)));
        }

        #region IXmlPersistency Members

        /// <summary>
        /// Reads delX from the linear element, then lets the base read id and description from the
        /// element nested inside it; nothing is read if the linear element is absent.
        /// </summary>
        public override void Load(XmlNode node)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                m_DelX          = MyXml.GetAttribute(nG, attrKeyDelX,   m_DelX);
                base.Load(nG);
            }
            SetChange(false);
        }

        /// <summary>
        /// Writes delX first, then the base element as a child, and appends the whole element to
        /// node, which is the layout Load looks for.
        /// </summary>
        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

            MyXml.SetAttribute(nG, attrKeyDelX, m_DelX);

            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }
        #endregion

    }
    #endregion

    #region class PollutionSourceClusterIrregular

    public class PollutionSourceClusterIrregular : PollutionSourceCluster
    {
        internal const string nodeKeyGeneral = "PollutionSourceClusterIrregular";
        private const string attrKeyLg = "lg";

        private double m_Lg = 0.1;

        public PollutionSourceClusterIrregular()
        {
        }

        public PollutionSourceClusterIrregular(string id, string description, double lg) : base(id, description)
        {
            m_Lg = lg;
        }

        public double Lg
        {
            get { return m_Lg; }
            set { SetValue(ref m_Lg, value, "Lg", MinValue, MaxValue);   }
        }

        public override string TypAsString() { return "Nepravidelný"; }

        /// <summary>
        /// Example: Lg 40, deltaH 10, NPZ 4 gives 6 * 4^1.5 / sqrt(4) = 6 * 8 / 2 = 24.
        /// </summary>
        public override double GetPN(double deltaH)
        {
            return (6 * Math.Pow(Lg / deltaH, 1.5) / Math.Sqrt(Convert.ToDouble(NPZ)));
        }

        #region IXmlPersistency Members

        /// <summary>
        /// Same nesting as the linear kind: lg is read from this element, and id and description
        /// from the base element inside it.
        /// </summary>
        public override void Load(XmlNode node)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                m_Lg            = MyXml.GetAttribute(nG, attrKeyLg,     m_Lg);
                base.Load(nG);
            }
            SetChange(false);
        }

        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

            MyXml.SetAttribute(nG, attrKeyLg, m_Lg);

            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }

        #endregion
    }
    #endregion
}
