/*
 * Abstract base for gridded altitude models. It holds an enabled flag, bounds, cell size, type,
 * name and display order, and tracks changes through MutableObjects. The shared fields are written
 * as attributes on a HypsographyBase XML element. Save(fileName) wraps that element in a new
 * document and writes it to disk; because Save(XmlNode) is virtual, a subclass can nest its own
 * data around it. Subclasses supply GetAltitude and TypeAsString, and OrderComparer sorts
 * instances by Order.
 */
using System; 
using System.Collections; 
using System.Xml; 
using System.Drawing; 

using GALMEZA.Library; 
using GALMEZA.Symos97.Common; 


namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Predek objektu reprezentujici vyskopis.
	/// </summary>
	public abstract class HypsographyBase: MutableObjects, IXmlPersistency
	{		
		#region private
		
		public const string FileExt = "hg";
		public const string FileFilter = "Výškopis (*.hg)|*.hg";
		
		/// <summary>
		/// XML skeleton whose {0} is filled with the element name to make an empty root element;
		/// Save(fileName) uses it as the document to write into.
		/// </summary>
		const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?>" + 
			"<{0}>" +
			"</{0}>";
		
		public const string nodeFile = nodeKeyGeneral;
		const string nodeKeyGeneral = "HypsographyBase";
		
		const string attrKeyEnabled = "enabled";
		const string attrKeyBounds = "bounds";
		const string attrKeyCellSize = "cellSize";
		const string attrKeyHypsographyType = "hypsographyType";
		const string attrKeyName = "name";
		const string attrKeyOrder = "order";
		
		#region privates

		bool						m_Enabled = true;
		RectangleF					m_Bounds = new RectangleF(0,0,0,0);
		RectangleF					m_CellSize = new RectangleF(0,0,0,0);
		
		HypsographyTypeEnum m_HypsographyType; 
		string m_Name; 
		int m_Order; 
		#endregion

		#endregion

		#region public
		public override string ToString()
		{
			// Cell count is columns times rows, each being bounds over cell size, made positive by
			// Math.Abs because the bounds height may be negative; e.g. 100 by -100 bounds with 10
			// by 10 cells gives 100.
			return string.Format("Počet výšek : {0:N0}", Math.Abs(m_Bounds.Height/m_CellSize.Height * (m_Bounds.Width/m_CellSize.Width)));
		}
		
		public abstract string TypeAsString
		{
			get;
		}
		public bool Enabled
		{
			get{ return m_Enabled; }
			set{ SetValue(ref m_Enabled, value);}
		}
		public RectangleF Bounds
		{
			get{ return m_Bounds;	}
			set{ SetValue(ref m_Bounds, value);	}
		}
		
		public RectangleF CellSize
		{
			get{ return m_CellSize;	}
			set{ SetValue(ref m_CellSize, value); }
		}
		/// <summary> 
		/// Prace ve zpravovanych objektech. 
		/// </summary> 
				public HypsographyTypeEnum HypsographyType 
				{ 
					get { return m_HypsographyType; } 
					// Marks the object as changed only when the value actually differs.
					set { if (m_HypsographyType != value) { m_HypsographyType = value; SetChange(); } } 
				} 
		
				public string Name
				{ 
					get { return m_Name; } 
					set { SetValue(ref m_Name, value); } 
				} 
		
				public int Order
				{ 
					get { return m_Order; } 
					set { SetValue(ref m_Order, value); } 
				} 
		
		/// <summary> 
		/// Převede HypsographyTypeEnum na čitelný řetezec 
		/// </summary> 
				public string HypsographyTypeAsString(HypsographyTypeEnum hypsographyType) 
				{ 
					// Matches on the enum member name; any value other than the two listed falls
					// back to the Normal label.
					switch (hypsographyType.ToString()) 
					{ 
						case nameof(HypsographyTypeEnum.Addition): return "Přičítací"; 
						case nameof(HypsographyTypeEnum.Normal): return "Normální"; 
					} 
					return "Normální"; 
		
				} 
		
		
		
		

		#region public function

		public void Save(string fileName)
		{	
			if (fileName.Length == 0) 
			{ 
				throw new InvalidOperationException("Missing 'fileName'."); 
			}

			// Save(XmlNode) clears the change flag, so the earlier state is captured here and
			// restored after writing; writing a file therefore does not mark the object as
			// unchanged.
			bool changed = IsChanged;
						
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(string.Format(docFile, nodeKeyGeneral));
			// Virtual call, so a subclass's Save places its own element under the root.
			Save(xmlDoc.DocumentElement);
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			xmlDoc.Save(fs);
			fs.Close();

			if (changed)
			{
				SetChange(); 
			}
		}		
		#region this 
		/// <summary>
		/// Returns a new comparer on each access; it sorts ascending by Order and throws
		/// InvalidCastException for items that are not HypsographyBase.
		/// </summary>
		public static System.Collections.IComparer OrderComparer 
		{ 
			get { return new OrderComparerClass(); } 
		} 
		
		private class OrderComparerClass: System.Collections.IComparer
		{
				public int Compare(object x, object y) 
				{ 
					HypsographyBase thisX = (HypsographyBase)x;
					HypsographyBase thisY = (HypsographyBase)y;
        			return thisX.Order.CompareTo(thisY.Order);
				}
		}
		#endregion
		
		public MyGeo.Quadrant GetQuadrant()
		{
			return MyGeo.GetQuadrant(m_Bounds);
		}
		

		#endregion

		#region public virtual function

		abstract public float GetAltitude(PointF point);
		/// <summary>
		/// Loading through the interface always throws; callers must use the public virtual Load
		/// instead.
		/// </summary>
		void IXmlPersistency.Load(XmlNode node)
		{
			throw new InvalidOperationException("Unsupported method.");
		}

		public virtual void Load(XmlNode node)
		{
			// Reads a child element named HypsographyBase of the given node; each missing
			// attribute keeps the current field value as its default, and a missing child changes
			// only the change flag.
			XmlNode nodeKey = node.SelectSingleNode(nodeKeyGeneral);

			if(nodeKey != null)
			{	
				m_Enabled = MyXml.GetAttribute(nodeKey, attrKeyEnabled, m_Enabled);
				m_Bounds = XmlPersistency.GetAttribute(nodeKey, attrKeyBounds, m_Bounds);
				m_CellSize = XmlPersistency.GetAttribute(nodeKey, attrKeyCellSize, m_CellSize);
				// Enum.Parse throws ArgumentException when the stored text is not a member name.
				m_HypsographyType = (HypsographyTypeEnum)Enum.Parse(typeof(HypsographyTypeEnum), MyXml.GetAttribute(nodeKey, attrKeyHypsographyType, m_HypsographyType.ToString()));
				m_Name = MyXml.GetAttribute(nodeKey, attrKeyName, m_Name);
				m_Order = MyXml.GetAttribute(nodeKey, attrKeyOrder, m_Order);
				
			}
			// Fields are assigned directly, bypassing the setters, and the flag is then cleared so
			// a freshly loaded object counts as unchanged.
			SetChange(false);
		}
		public virtual void Save(XmlNode node)
		{
			// The new element is appended to the given node only after all attributes are set;
			// Load expects this same child nesting.
			XmlNode nodeKey = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
			
			MyXml.SetAttribute(nodeKey, attrKeyEnabled, m_Enabled);
			XmlPersistency.SetAttribute(nodeKey, attrKeyBounds, m_Bounds);
			XmlPersistency.SetAttribute(nodeKey, attrKeyCellSize, m_CellSize);
			MyXml.SetAttribute(nodeKey, attrKeyHypsographyType, m_HypsographyType.ToString());
			MyXml.SetAttribute(nodeKey, attrKeyName, m_Name);
			MyXml.SetAttribute(nodeKey, attrKeyOrder, m_Order);
			
			node.AppendChild(nodeKey);
			SetChange(false);
		}
		#endregion

		#endregion

		#region events

		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}
		#endregion	
	}	
}
