/*
 * Holds the eleven dispersion coefficients of one atmospheric stability class, together with a
 * name and an id. The coefficients come from three sources: the range-limited property setters,
 * the built-in table in SetByStabilityClassIndex, or XML through Load. SetAyAndAz copies either
 * the 1-hour or the 8-hour pair into Ay and Az, which are derived and not persisted. The stability
 * index is a separate internal value that only SetStabilityClassIndex writes. Save and Load
 * round-trip the id, the name and the eleven coefficients, but not Ay, Az or the index.
 */
using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;


namespace GALMEZA.Symos97.Base
{
    public class StabilityClass : MutableObjects, IXmlPersistency
    {
        private const string nodeKeyGeneral = "StabilityClass";
        private const string attrKeyId = "id";
        private const string attrKeyName = "name";
        private const string attrKeyKp = "kp";
        private const string attrKeyKs = "ks";
        private const string attrKeyKm = "km";
        private const string attrKeyP = "p";
        private const string attrKeyEta = "eta";
        private const string attrKeyBy = "by";
        private const string attrKeyBz = "bz";
        private const string attrKeyAy1h = "ay1h";
        private const string attrKeyAz1h = "az1h";
        private const string attrKeyAy8h = "ay8h";
        private const string attrKeyAz8h = "az8h";


        private double m_Kp;
        private double m_Ks;
        private double m_Km;
        private double m_P;
        private double m_Eta;
        private double m_By;
        private double m_Bz;
        private double m_Ay1h;
        private double m_Az1h;
        private double m_Ay8h;
        private double m_Az8h;
        /// <summary>
        /// Ay and Az hold the pair chosen by the last SetAyAndAz call. The table method, Load and
        /// Save do not touch them.
        /// </summary>
        private double m_Az;
        private double m_Ay;
        /// <summary>
        /// Each new instance gets a fresh GUID string. Load replaces it with the stored id when
        /// that attribute exists, so ids survive a save/load round trip.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private string m_Name = string.Empty;
        /// <summary>
        /// Stays -1 until SetStabilityClassIndex is called. SetByStabilityClassIndex does not write
        /// it.
        /// </summary>
        private int m_StabilityClassIndex = -1;

        public StabilityClass()
            : base()
        {
        }

        public StabilityClass(string name)
            : base()
        {
            m_Name = name;
        }

        /// <summary>
        /// Returns Name, so list controls show the class name.
        /// </summary>
        public override string ToString()
        {
            return m_Name;
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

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

        public double Kp
        {
            get
            {
                return m_Kp;
            }
            set
            {
                // Each coefficient setter passes SetValue the property name and the limits
                // 0.000001 and 1.0. Ks and Km use the same lower limit with upper limits 10 and
                // 1000.
                SetValue(ref m_Kp, value, "Kp", 0.000001, 1.0);
            }
        }

        public double Ks
        {
            get
            {
                return m_Ks;
            }
            set
            {
                // Upper limit 10 instead of 1.0.
                SetValue(ref m_Ks, value, "Ks", 0.000001, 10);
            }
        }

        public double Km
        {
            get
            {
                return m_Km;
            }
            set
            {
                // Upper limit 1000; the table values run from 184 to 411.
                SetValue(ref m_Km, value, "Km", 0.000001, 1000);
            }
        }

        public double P
        {
            get
            {
                return m_P;
            }
            set
            {
                SetValue(ref m_P, value, "P", 0.000001, 1.0);
            }
        }

        public double Eta
        {
            get
            {
                return m_Eta;
            }
            set
            {
                SetValue(ref m_Eta, value, "Eta", 0.000001, 1.0);
            }
        }

        public double By
        {
            get
            {
                return m_By;
            }
            set
            {
                SetValue(ref m_By, value, "By", 0.000001, 1.0);
            }
        }

        public double Bz
        {
            get
            {
                return m_Bz;
            }
            set
            {
                SetValue(ref m_Bz, value, "Bz", 0.000001, 1.0);
            }
        }

        public double Ay1h
        {
            get
            {
                return m_Ay1h;
            }
            set
            {
                SetValue(ref m_Ay1h, value, "Ay1h", 0.000001, 1.0);
            }
        }

        public double Az1h
        {
            get
            {
                return m_Az1h;
            }
            set
            {
                SetValue(ref m_Az1h, value, "Az1h", 0.000001, 1.0);
            }
        }

        public double Ay8h
        {
            get
            {
                return m_Ay8h;
            }
            set
            {
                SetValue(ref m_Ay8h, value, "Ay8h", 0.000001, 1.0);
            }
        }

        public double Az8h
        {
            get
            {
                return m_Az8h;
            }
            set
            {
                SetValue(ref m_Az8h, value, "Az8h", 0.000001, 1.0);
            }
        }

        /// <summary>
        /// Must be called before reading Ay or Az, which otherwise stay 0. Mode OneHour selects the 1h
        /// pair; every other mode selects the 8h pair.
        /// </summary>
        internal void SetAyAndAz(ConcentrationCalculateModeEnum concentrationCalculateMode)
        {
            if (concentrationCalculateMode == ConcentrationCalculateModeEnum.OneHour)
            {
                // Example: after SetByStabilityClassIndex(2) and OneHour mode, Ay is 0.1608 and Az
                // is 0.4849. In any other mode they are 0.2438 and 0.7349.
                this.m_Ay = this.m_Ay1h;
                this.m_Az = this.m_Az1h;
            }
            else
            {
                this.m_Ay = this.m_Ay8h;
                this.m_Az = this.m_Az8h;
            }

        }

        public double Az
        {
            get
            {
                return m_Az;
            }
        }

        public double Ay
        {
            get
            {
                return m_Ay;
            }
        }



        /// <summary>
        /// Indices 0 to 3 select their own table rows. Any other value, including negatives and 4
        /// or more, falls to the default row. The fields are assigned directly, bypassing the
        /// setter limits. Ay and Az stay as they were until SetAyAndAz is called again.
        /// </summary>
        public void SetByStabilityClassIndex(int stabilityClassIndex)
        {
            switch (stabilityClassIndex)
            {
                    //velmi silně zvýšená stabilita
                case 0:
                    m_Kp = 0.000096;
                    m_Ks = 0.6;
                    m_Km = 184;
                    m_P = 0.33;
                    m_Eta = 0.05;
                    m_By = 0.8844;
                    m_Bz = 0.5076;
                    m_Ay1h = 0.1197;
                    m_Ay8h = 0.1814;
                    m_Az1h = 0.6273;
                    m_Az8h = 0.9508;

                    break;

                case 1:
                    m_Kp = 0.000111;
                    m_Ks = 0.78;
                    m_Km = 200;
                    m_P = 0.25;
                    m_Eta = 0.1;
                    m_By = 0.893;
                    m_Bz = 0.5797;
                    m_Ay1h = 0.1373;
                    m_Ay8h = 0.2081;
                    m_Az1h = 0.5721;
                    m_Az8h = 0.8671;
                    break;

                case 2:
                    m_Kp = 0.000146;
                    m_Ks = 1;
                    m_Km = 236;
                    m_P = 0.18;
                    m_Eta = 0.2;
                    m_By = 0.8986;
                    m_Bz = 0.6564;
                    m_Ay1h = 0.1608;
                    m_Ay8h = 0.2438;
                    m_Az1h = 0.4849;
                    m_Az8h = 0.7349;
                    break;

                case 3:
                    m_Kp = 0.000231;
                    m_Ks = 1.14;
                    m_Km = 300;
                    m_P = 0.14;
                    m_Eta = 0.3;
                    m_By = 0.9018;
                    m_Bz = 0.7549;
                    m_Ay1h = 0.1934;
                    m_Ay8h = 0.2932;
                    m_Az1h = 0.3628;
                    m_Az8h = 0.5498;
                    break;
                    //Velmi snížená stabilita
                default:
                    m_Kp = 0.000556;
                    m_Ks = 1.24;
                    m_Km = 411;
                    m_P = 0.1;
                    m_Eta = 0.5;
                    m_By = 0.8831;
                    m_Bz = 0.9729;
                    m_Ay1h = 0.3329;
                    m_Ay8h = 0.5046;
                    m_Az1h = 0.1999;
                    m_Az8h = 0.303;
                    break;
            }

            // One change notification covers the whole batch of assignments.
            SetChange();
        }

        public void SetByStabilityClassIndexWithName(int stabilityClassIndex)
        {
            // Five names, one for each index 0 to 4, in the same order as the coefficient table.
            string[] stabilityClassesNames = new string[] 
                {"I. třída stability - velmi stabilní",
                 "II. třída stability - stabilní",
                 "III. třída stability - izotermní",
                 "IV. třída stability - normální",
                 "V. třída stability - konvektivní"};

            SetByStabilityClassIndex(stabilityClassIndex);

            // Example: index 7 loads the default coefficients, the same as index 4, but the name
            // becomes "?". The name is written directly after SetByStabilityClassIndex has already
            // called SetChange.
            if (stabilityClassIndex >= 0 && stabilityClassIndex < stabilityClassesNames.Length)
            {
                m_Name = stabilityClassesNames[stabilityClassIndex];
            }
            else
            {
                m_Name = "?";
            }
        }

        /// <summary>
        /// Only stores the index. It does not load coefficients or raise a change.
        /// </summary>
        internal void SetStabilityClassIndex(int stabilityClassIndex)
        {
            m_StabilityClassIndex = stabilityClassIndex;
        }

        internal int StabilityClassIndex
        {
            get
            {
                return m_StabilityClassIndex;
            }
        }
        #region IXmlPersistency Members

        public void Load(XmlNode node)
        {
            // Each attribute falls back to the current field value, so a partial element changes
            // only the fields it contains. A missing element leaves every field unchanged, but the
            // change flag is still cleared.
            XmlNode nodeG = node.SelectSingleNode(nodeKeyGeneral);

            if (nodeG != null)
            {
                m_Id = MyXml.GetAttribute(nodeG, attrKeyId, m_Id);
                m_Name = MyXml.GetAttribute(nodeG, attrKeyName, m_Name);
                m_Kp = MyXml.GetAttribute(nodeG, attrKeyKp, m_Kp);
                m_Ks = MyXml.GetAttribute(nodeG, attrKeyKs, m_Ks);
                m_Km = MyXml.GetAttribute(nodeG, attrKeyKm, m_Km);
                m_P = MyXml.GetAttribute(nodeG, attrKeyP, m_P);
                m_Eta = MyXml.GetAttribute(nodeG, attrKeyEta, m_Eta);
                m_By = MyXml.GetAttribute(nodeG, attrKeyBy, m_By);
                m_Bz = MyXml.GetAttribute(nodeG, attrKeyBz, m_Bz);
                m_Ay1h = MyXml.GetAttribute(nodeG, attrKeyAy1h, m_Ay1h);
                m_Az1h = MyXml.GetAttribute(nodeG, attrKeyAz1h, m_Az1h);
                m_Ay8h = MyXml.GetAttribute(nodeG, attrKeyAy8h, m_Ay8h);
                m_Az8h = MyXml.GetAttribute(nodeG, attrKeyAz8h, m_Az8h);
            }

            SetChange(false);
        }

        /// <summary>
        /// Writes the id, the name and the eleven coefficients as attributes of a new child element
        /// appended to node, then clears the change flag.
        /// </summary>
        public void Save(XmlNode node)
        {
            XmlNode nodeG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
            MyXml.SetAttribute(nodeG, attrKeyId, m_Id);
            MyXml.SetAttribute(nodeG, attrKeyName, m_Name);
            MyXml.SetAttribute(nodeG, attrKeyKp, m_Kp);
            MyXml.SetAttribute(nodeG, attrKeyKs, m_Ks);
            MyXml.SetAttribute(nodeG, attrKeyKm, m_Km);
            MyXml.SetAttribute(nodeG, attrKeyP, m_P);
            MyXml.SetAttribute(nodeG, attrKeyEta, m_Eta);
            MyXml.SetAttribute(nodeG, attrKeyBy, m_By);
            MyXml.SetAttribute(nodeG, attrKeyBz, m_Bz);
            MyXml.SetAttribute(nodeG, attrKeyAy1h, m_Ay1h);
            MyXml.SetAttribute(nodeG, attrKeyAz1h, m_Az1h);
            MyXml.SetAttribute(nodeG, attrKeyAy8h, m_Ay8h);
            MyXml.SetAttribute(nodeG, attrKeyAz8h, m_Az8h);
            node.AppendChild(nodeG);

            SetChange(false);
        }

        #endregion
    }
}
