/*
 * Serves as the base for the emission component kinds. It keeps an identifier, abbreviation, name,
 * enabled flag, wind rose step, an optional wind rose reference and a collection of
 * concentrations, and persists them as one XML element. Subclasses wrap this element in their own
 * element and pass that wrapper to the base Load and Save. The constructor wires a handler so that
 * changes in the concentration collection count as changes of the component. Save(string) writes a
 * whole component to its own file.
 */
namespace GALMEZA.Symos97.Base
{
	using System;
	using System.IO;
	using System.Xml;
	using GALMEZA.Symos97.Common;
	using GALMEZA.Library;
	
	public abstract class EmissionComponent : MutableObjects, IXmlPersistency
	{
		#region [- Consts and Fields -]
		
		public const string FileExt = "ec";
		public const string FileFilter = "Veličina (*.ec)|*.ec";
		
		private const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
		public const string nodeFile = "EmissionComponent";
		
		private const string nodeKeyGeneral = "EmissionComponent";
		private const string attrKeyId = "id";
		private const string attrKeyAbbrev = "abbrev";
		private const string attrKeyName = "name";
		private const string attrKeyWindRoseStep = "windRoseStep";
		private const string attrKeyEnabled = "enabled";
		private const string attrKeyWindRoseId = "windRoseId";
		
		/// <summary>
		/// Each instance gets a fresh identifier, which Load replaces with the stored one when the
		/// attribute is present.
		/// </summary>
		private string m_Id = Guid.NewGuid().ToString();
		private string m_Abbrev = String.Empty;
		private string m_Name = String.Empty;
		private double m_WindRoseStep = 1;
		private bool m_Enabled = true;
		/// <summary>
		/// Only the Id of the referenced wind rose is persisted, and Load resolves it back through
		/// the collection it is given.
		/// </summary>
		private WindRose m_WindRose = null;
		private ConcentrationColl m_ConcentrationColl;
		
		#endregion
		
		
		#region [- Constructors -]
		public EmissionComponent()
			: 
			base()
		{
			m_ConcentrationColl = new ConcentrationColl();
			m_ConcentrationColl.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
		}
		#endregion
		
		#region [- Properties -]
		
		public string Id
		{
			get
			{
				return m_Id;
			}
		}
		
		public string Abbrev
		{
			get
			{
				return m_Abbrev;
			}
			set
			{
				base.SetValue(ref m_Abbrev, value);
			}
		}
		
		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				base.SetValue(ref m_Enabled, value);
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
				base.SetValue(ref m_Name, value);
			}
		}
		
		public double WindRoseStep
		{
			get
			{
				return m_WindRoseStep;
			}
			set
			{
				base.SetValue(ref m_WindRoseStep, value);
			}
		}
		
		public WindRose WindRose
		{
			get
			{
				return m_WindRose;
			}
			set
			{
				if (m_WindRose != value)
				{
					m_WindRose = value;
					base.SetChange();
				}
			}
		}
		
		public ConcentrationColl ConcentrationColl
		{
			get
			{
				return m_ConcentrationColl;
			}
		}
		
		public abstract string TypeAsString
		{
			get;
		}
		#endregion
		
		#region [- Methods -]
		
		/// <summary>
		/// fileName must be non-empty; a null fileName fails already at the Length check.
		/// </summary>
		public void Save(string fileName)
		{
			if (fileName.Length == 0)
				throw new System.InvalidOperationException("Missing 'fileName'.");
			
			// Save(XmlNode) ends by clearing the change state, so the earlier state is captured
			// here and re-applied after writing. As a result, a component that was marked changed
			// stays marked after being written to a file.
			bool isChanged = this.IsChanged;
		
		// vytvorit vychozi XmlDocument
			XmlDocument xmlDoc = new XmlDocument();
			// The root element is named by nodeFile, and the Save call is virtual. For a gas
			// component the file therefore nests EmissionComponent > EmissionComponentGas >
			// EmissionComponent, and the innermost element holds the shared attributes.
			xmlDoc.LoadXml(String.Format(docFile, nodeFile));
		// ulozit do nej
			this.Save(xmlDoc.DocumentElement);
		// zapsat do souboru
			FileStream fs = new FileStream(fileName, FileMode.Create);
			xmlDoc.Save(fs);
			fs.Close();
		
			if (isChanged)
			{
				this.SetChange();
			}
		}
		
		#endregion
		
		#region [- Handlers (Member) -]
		
		/// <summary>
		/// This handler is subscribed to the concentration collection in the constructor, so any
		/// change there marks this component changed.
		/// </summary>
		private void item_OnObjectChanged(object sender)
		{
			this.SetChange();
		}
		#endregion
		
		#region [- IXmlPersistency Members -]
		/// <summary>
		/// Loading through the interface throws; components are loaded only through the overload
		/// that also takes the wind rose collection.
		/// </summary>
		void IXmlPersistency.Load(XmlNode node)
		{
			throw new System.InvalidOperationException("Unsupported method.");
		}
		
		public virtual void Load(XmlNode node, WindRoseColl windRoseColl)
		{
			XmlNode child = node.SelectSingleNode(nodeKeyGeneral);
			if (child != null)
			{
				// The fields are assigned directly rather than through the setters, and each read
				// passes the field's current value as the default.
				m_Id = MyXml.GetAttribute(child, attrKeyId, m_Id);
				m_Abbrev = MyXml.GetAttribute(child, attrKeyAbbrev, m_Abbrev);
				m_Name = MyXml.GetAttribute(child, attrKeyName, m_Name);
				m_Enabled = MyXml.GetAttribute(child, attrKeyEnabled, m_Enabled);
				m_WindRoseStep = MyXml.GetAttribute(child, attrKeyWindRoseStep, m_WindRoseStep);
			
				string windRoseId = MyXml.GetAttribute(child, attrKeyWindRoseId, String.Empty);
				// A missing or empty windRoseId, or a null collection, leaves the component
				// without a wind rose; otherwise the wind rose is looked up by its Id.
				if (windRoseId.Length == 0 || windRoseColl == null)
					m_WindRose = null;
				else
				{
					m_WindRose = windRoseColl[windRoseId];
				}
				
				m_ConcentrationColl.Load(child);
			}
			
			base.SetChange(false);
		}
		
		public virtual void Save(XmlNode node)
		{
			XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
			MyXml.SetAttribute(child, attrKeyId, m_Id);
			MyXml.SetAttribute(child, attrKeyAbbrev, m_Abbrev);
			MyXml.SetAttribute(child, attrKeyName, m_Name);
			MyXml.SetAttribute(child, attrKeyEnabled, m_Enabled);
			MyXml.SetAttribute(child, attrKeyWindRoseStep, m_WindRoseStep);
			// windRoseId is written only when a wind rose is set, and Load reads a missing
			// attribute back as no wind rose.
			if (m_WindRose != null)
				MyXml.SetAttribute(child, attrKeyWindRoseId, m_WindRose.Id);
			
			// The concentrations go inside the same element, so Load finds them in the child it
			// passes to ConcentrationColl.Load.
			m_ConcentrationColl.Save(child);
			node.AppendChild(child);
						
			base.SetChange(false);
		}
		
		#endregion
	}
}
