/*
 * Ties one pollution source to one emission component with an emitted quantity, in four kinds:
 * gas, effluvial, dust with a density and a dust group, and NOx with a separate NO2 quantity.
 * Source and component are held as references but saved only as their ids. Loading therefore needs
 * the source, component and dust group collections to resolve them, and the interface Load, which
 * has no such arguments, throws. Each kind writes its own element wrapping the shared base
 * element, and its Load unwraps that element before calling the base. A pair is identified by Key,
 * built from both ids.
 */
using System;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Uplynovy zdroj s prislusnou slozkou (resp. komponentou) emise.
	/// </summary>
    public abstract class PollutionSourceWithComponent : MutableObjects, IXmlPersistency
	{
        /// <summary>
        /// At least one integer digit and up to fifteen decimals, with trailing zeros dropped: 2.5
        /// formats as 2.5 and 0 as 0.
        /// </summary>
        public const string QuantityFormat = "##0.###############";
        
        private const string nodeKeyGeneral                   = "PollutionSourceWithComponent";
        private const string attrKeyPollutionSourceId         = "PollutionSourceId";
        private const string attrKeyEmissionComponentId       = "EmissionComponentId";
        private const string attrKeyQuantity                  = "Quantity";

		private double m_Quantity;
        private PollutionSource m_PollutionSource;
        /// <summary>
        /// Protected so each subclass can expose it through its own typed property.
        /// </summary>
        protected EmissionComponent m_EmissionComponent;
		
		/// <summary>
		/// Leaves source and component null until Load fills them, so IsValid is false until then.
		/// </summary>
		internal PollutionSourceWithComponent()
		{
		}

		protected PollutionSourceWithComponent(PollutionSource pollutionSource, EmissionComponent emissionComponent, double quantity)
		{
			m_PollutionSource = pollutionSource;
			m_EmissionComponent = emissionComponent;
			m_Quantity = quantity;
		}

        public PollutionSource PollutionSource
        {
            get { return m_PollutionSource; }
            // Compares references and calls SetChange only when a different object is assigned.
            set
            {
                if (m_PollutionSource != value)
                {
                    m_PollutionSource = value;
                    SetChange();
                }
            }
        }

		public EmissionComponent EmissionComponent
		{
			get { return m_EmissionComponent; }
		}
		
		public double Quantity
		{
			get { return m_Quantity; }
			set	{ SetValue(ref m_Quantity, value); }
		}

		/// <summary>
		/// Example: source id A and component id B give the key A|B.
		/// </summary>
		internal string Key
		{
			get { return GetKey(m_PollutionSource, m_EmissionComponent); }
		}

		/// <summary>
		/// Key and Save dereference both references and ToString the source, so they need this to
		/// be true.
		/// </summary>
		internal bool IsValid
		{
            get { return ((m_PollutionSource != null) && (m_EmissionComponent != null)); }
		}

		public override string ToString()
		{
			return "q="+m_Quantity.ToString(QuantityFormat)+" "+m_PollutionSource.Unit;
		}

		internal static string GetKey(PollutionSource pollutionSource, EmissionComponent emissionComponent)
		{
			return string.Format("{0}|{1}", pollutionSource.Id, emissionComponent.Id);
		}

		/// <summary>
		/// Explicit interface implementation that always throws, because resolving the saved ids
		/// needs the collections that only the internal overload receives.
		/// </summary>
		void IXmlPersistency.Load(XmlNode node)
		{
			throw new InvalidOperationException("Unsupported method.");
		}

        /// <summary>
        /// Reads the two ids and resolves them through the collection indexers; the dust group
        /// collection is not used here and is only passed through for the dust kind. Quantity keeps
        /// its current value if its attribute is missing, and an absent element changes nothing.
        /// </summary>
        internal virtual void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                string psId      = MyXml.GetAttribute(nG, attrKeyPollutionSourceId,     string.Empty);
                string ecId      = MyXml.GetAttribute(nG, attrKeyEmissionComponentId,   string.Empty);
                m_PollutionSource   = pollutionSourceColl[psId];
                m_EmissionComponent = emissionComponentColl[ecId];
                m_Quantity          = MyXml.GetAttribute(nG, attrKeyQuantity,   m_Quantity);
            }
            SetChange(false);
        }

        /// <summary>
        /// Writes both ids and the quantity on a new child element under node; both references must
        /// be set, as both are dereferenced.
        /// </summary>
        public virtual void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(nG, attrKeyPollutionSourceId,     m_PollutionSource.Id);
            MyXml.SetAttribute(nG, attrKeyEmissionComponentId,   m_EmissionComponent.Id);
            MyXml.SetAttribute(nG, attrKeyQuantity,              m_Quantity);
            node.AppendChild(nG);
            SetChange(false);
        }
	}

    #region EmissionSourceWithComponentGas

    public class PollutionSourceWithComponentGas : PollutionSourceWithComponent
	{
        /// <summary>
        /// Hides the base element name; this element wraps the base element, so a saved gas pair is
        /// two nested elements.
        /// </summary>
        internal const string nodeKeyGeneral = "PollutionSourceWithComponentGas";
		
        internal PollutionSourceWithComponentGas()
		{
		}

        internal PollutionSourceWithComponentGas(PollutionSource pollutionSource, EmissionComponentGas emissionComponent, double quantity) : base(pollutionSource, emissionComponent, quantity)
		{
		}

		public EmissionComponentGas EmissionComponentGas
		{
			// Null if the stored component is not a gas component.
			get { return m_EmissionComponent as EmissionComponentGas; }
        }

        #region IXmlPersistency Members

        /// <summary>
        /// Unwraps the gas element and hands it to the base, which reads the nested base element.
        /// </summary>
        internal override void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                base.Load(nG, pollutionSourceColl, emissionComponentColl, dustGroupColl);
            }
            SetChange(false);
        }

        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }

        #endregion
    }
    #endregion

    #region EmissionSourceWithComponentEffluvial

    public class PollutionSourceWithComponentEffluvial : PollutionSourceWithComponent
    {
        internal const string nodeKeyGeneral = "PollutionSourceWithComponentEffluvial";

        internal PollutionSourceWithComponentEffluvial()
        {
        }

        internal PollutionSourceWithComponentEffluvial(PollutionSource pollutionSource, EmissionComponentEffluvial emissionComponent, double quantity)
            : base(pollutionSource, emissionComponent, quantity)
        {
        }

        public EmissionComponentEffluvial EmissionComponentEffluvial
        {
            get { return m_EmissionComponent as EmissionComponentEffluvial; }
        }

        #region IXmlPersistency Members

        /// <summary>
        /// Same unwrapping as the gas kind; this kind stores nothing of its own.
        /// </summary>
        internal override void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                base.Load(nG, pollutionSourceColl, emissionComponentColl, dustGroupColl);
            }
            SetChange(false);
        }

        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }

        #endregion
    }
    #endregion

    #region EmissionSourceWithComponentDust

    public class PollutionSourceWithComponentDust : PollutionSourceWithComponent
	{
        internal const string nodeKeyGeneral = "PollutionSourceWithComponentDust";
        private const string attrKeyDensity = "Density";
        private const string attrKeyDustGroupId = "DustGroupId";
        private const string attrKeyDustGroupStatus = "DustGroupStatus";

		/// <summary>
		/// None means no dust group; Shared means a group from the dust group collection, saved by
		/// id; Private means a group held only by this pair and saved inline.
		/// </summary>
		public enum DustGroupStatusEnum
		{
			None,
			Shared,
			Private
		}

		private double m_Density;
		private DustGroup m_DustGroup;
		private DustGroupStatusEnum m_DustGroupStatus;

		internal PollutionSourceWithComponentDust()
		{
		}

		internal PollutionSourceWithComponentDust(PollutionSource pollutionSource, EmissionComponentDust emissionComponent, double quantity)
			: base(pollutionSource, emissionComponent, quantity)
		{
		}

		/// <summary>
		/// Status is forced to None whenever the group is null, so a Shared or Private request with
		/// null ends as None; SetChange is called even if nothing changed.
		/// </summary>
		private void SetDustGroup(DustGroup dustGroup, DustGroupStatusEnum dustGroupStatus)
		{
			m_DustGroup = dustGroup;
			m_DustGroupStatus = (m_DustGroup == null) ? DustGroupStatusEnum.None : dustGroupStatus;

            SetChange();
		}

		public EmissionComponentDust EmissionComponentDust
		{
			get { return m_EmissionComponent as EmissionComponentDust; }
		}

		public double Density
		{
			get { return m_Density; }
			set { SetValue(ref m_Density, value); }
		}

		public DustGroup DustGroup
		{
			get { return m_DustGroup; }
		}

		public void SetDustGroupShared(DustGroup dustGroup)
		{
			SetDustGroup(dustGroup, DustGroupStatusEnum.Shared);
        }
		
		public void SetDustGroupPrivate(DustGroup dustGroup)
		{
            SetDustGroup(dustGroup, DustGroupStatusEnum.Private);
		}

        public void SetDustGroupNone()
		{
			SetDustGroup(null, DustGroupStatusEnum.None);
		}

		public DustGroupStatusEnum DustGroupStatus
		{
			get { return m_DustGroupStatus; }
		}

		public override string ToString()
		{
			string dustGroupIdentification;

			// Shared shows the group name in quotes and Private the group's own text; any value
			// outside the three enum members falls to the default branch.
			switch (m_DustGroupStatus)
			{
				case DustGroupStatusEnum.None		:  dustGroupIdentification = "neuvedena";      break;
				case DustGroupStatusEnum.Shared		:  dustGroupIdentification = "'" + m_DustGroup.Name + "'";  break;
				case DustGroupStatusEnum.Private	:  dustGroupIdentification = m_DustGroup.ToString();        break;
				default								:  dustGroupIdentification = "(chyba!)";       break;
			}

            return base.ToString() + string.Format("; h={0}; PS:{1}", m_Density, dustGroupIdentification);
		}

		/// <summary>
		/// Nacteni uplynoveho zdroje s prachem typu CPREM32 verzi 1.1
		/// </summary>
		internal void LoadV2003Dust(string[] attributes, DustGroupColl dustGroupColl)
		{
			// With fewer than three fields nothing is set. Field 1 is the density, parsed with the
			// invariant culture, and field 2 is the dust group number.
			if (attributes.Length >= 3)	// mel by byt "sourceId;h;index"
			{
				try
				{
					this.m_Density = Convert.ToDouble(attributes[1].Trim(), System.Globalization.NumberFormatInfo.InvariantInfo);
					int dustGroupId = Convert.ToInt32(attributes[2].Trim());

					if (dustGroupId == 0)  // prach je ulozen primo v popisu uplynoveho zdroje ("vlastni prachove spektrum")
					{
						DustGroup dustGroup = new DustGroup();

						// Pairs start at field 4, so field 3 is not read here; fields 4 and 5 form
						// the first pair, 6 and 7 the next. Example: eight fields give two pairs.
						// An odd count from index 4 on makes the last i + 1 read past the array.
						for (int i = 4; i < attributes.Length; i += 2)
						{
							double massfrFrom = Convert.ToDouble(attributes[i + 0].Trim(), System.Globalization.NumberFormatInfo.InvariantInfo);
							double massfrTo = Convert.ToDouble(attributes[i + 1].Trim(), System.Globalization.NumberFormatInfo.InvariantInfo);
							dustGroup.Add(massfrFrom, massfrTo);
						}
						SetDustGroupPrivate(dustGroup);
					}
					else  // je definovana skupina prachu
					{
						// Shared groups are looked up by the number as a string; an unknown number
						// creates a group with that id and a description built from it, and adds
						// it to the collection so later rows with the same number share it.
						DustGroup dustGroup = dustGroupColl[dustGroupId.ToString()];

						if (dustGroup == null)
						{
							dustGroup = new DustGroup(dustGroupId.ToString(), string.Format("{0} (automaticky vytvořena při importu popisu prachu)", dustGroupId));
							dustGroupColl.Add(dustGroup);
						}
						SetDustGroupShared(dustGroup);
					}
				}
				catch (Exception ex) { throw ex; }
			}
		}

        #region IXmlPersistency Members

        /// <summary>
        /// Density and status are read before base.Load, and the group is resolved after it.
        /// Enum.Parse throws if the status text is not one of the three names; a missing attribute
        /// parses the current status back.
        /// </summary>
        internal override void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                m_Density             = MyXml.GetAttribute(nG, attrKeyDensity,          m_Density);
                m_DustGroupStatus     = (DustGroupStatusEnum)Enum.Parse(typeof(DustGroupStatusEnum),
                                         MyXml.GetAttribute(nG, attrKeyDustGroupStatus,  m_DustGroupStatus.ToString()));

                base.Load(nG, pollutionSourceColl, emissionComponentColl, dustGroupColl);
                switch (m_DustGroupStatus)
                {
                    case DustGroupStatusEnum.None  :
                        SetDustGroupNone();
                        break;
                    case DustGroupStatusEnum.Shared:
                        string dustGroupId = MyXml.GetAttribute(nG, attrKeyDustGroupId, string.Empty);
                        // If the lookup yields null, SetDustGroup leaves the status None.
                        SetDustGroupShared(dustGroupColl[dustGroupId]);
                        break;
                    case DustGroupStatusEnum.Private:
                        DustGroup dustGroup = new DustGroup();
                        // The private group is read from this same element, where Save wrote it.
                        dustGroup.Load(nG);
                        SetDustGroupPrivate(dustGroup);
                        break;
                }
            }

            // SetDustGroup called SetChange(), so SetChange(false) must come after it to end Load
            // in the same state as the other kinds.
            SetChange(false);
        }

        /// <summary>
        /// Shared saves only the group id, so Load needs that group in the collection it is given;
        /// Private writes the whole group into this element before the base element is appended.
        /// </summary>
        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(nG, attrKeyDensity, m_Density);
            MyXml.SetAttribute(nG, attrKeyDustGroupStatus, m_DustGroupStatus.ToString());

            switch (m_DustGroupStatus)
            {
                case DustGroupStatusEnum.Shared:
                    MyXml.SetAttribute(nG, attrKeyDustGroupId, m_DustGroup.Id);
                    break;
                case DustGroupStatusEnum.Private:
                    m_DustGroup.Save(nG);
                    break;
                case DustGroupStatusEnum.None:
                default:
                    break;
            }

            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }

        #endregion
    }
    #endregion

    #region EmissionSourceWithComponentNOx

    public class PollutionSourceWithComponentNOx : PollutionSourceWithComponent
	{
        internal const string nodeKeyGeneral = "PollutionSourceWithComponentNOx";
        private const string attrKeyNO2Quantity = "NO2Quantity";

        /// <summary>
        /// Stored alongside the inherited Quantity; no relation between the two is enforced here.
        /// </summary>
        private double m_NO2Quantity;

		internal PollutionSourceWithComponentNOx()
		{
		}

        internal PollutionSourceWithComponentNOx(PollutionSource pollutionSource, EmissionComponentNOx emissionComponent, double quantity)
            : base(pollutionSource, emissionComponent, quantity)
		{
		}

		public EmissionComponentNOx EmissionComponentNOx
		{
			get { return m_EmissionComponent as EmissionComponentNOx; }
		}

		public double NO2Quantity
		{
			get { return m_NO2Quantity; }
			set { SetValue(ref m_NO2Quantity, value); }
		}

		public override string ToString()
		{
			// Shows the base quantity as the NO value, then the NO2 quantity in the source's unit;
			// NO2 uses default number formatting, not QuantityFormat.
			return "NO (v ekvivalentu NO2): " + base.ToString() + string.Format("; NO2: q={0} {1}", m_NO2Quantity, PollutionSource.Unit);
		}

        #region IXmlPersistency Members

        /// <summary>
        /// Reads NO2Quantity from the NOx element, then the base element nested in it.
        /// </summary>
        internal override void Load(XmlNode node, PollutionSourceColl pollutionSourceColl, EmissionComponentColl emissionComponentColl, DustGroupColl dustGroupColl)
        {
            XmlNode nG = node.SelectSingleNode(nodeKeyGeneral);

            if (nG != null)
            {
                m_NO2Quantity          = MyXml.GetAttribute(nG, attrKeyNO2Quantity,   m_NO2Quantity);
                base.Load(nG, pollutionSourceColl, emissionComponentColl, dustGroupColl);
            }
            SetChange(false);
        }

        public override void Save(XmlNode node)
        {
            XmlNode nG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(nG, attrKeyNO2Quantity,   m_NO2Quantity);
            base.Save(nG);
            node.AppendChild(nG);
            SetChange(false);
        }

        #endregion
	}
    #endregion
}
