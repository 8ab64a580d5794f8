/*
 * Altitude model backed by a flat, row-major collection of altitude points, looked up by finding
 * the grid cell that a point falls in. The constructor subscribes to the collection's change
 * event, so edits to the points set this object's change flag. The model is stored as a
 * HypsographyInternal element that holds the collection data followed by the base element with the
 * shared attributes.
 */
using System; 
using System.Xml; 
using System.Drawing; 

using GALMEZA.Library; 
using GALMEZA.Symos97.Common; 


namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Summary description for HypsographyInternal.
	/// </summary>
	public class HypsographyInternal: HypsographyBase
	{	
		#region public
		
		#region public function
		public override string TypeAsString 
		{ 
			get { return "Interní"; } 
		} 

		public HypsographyInternal()
		{
			m_AltitudePoinColl = new AltitudePointColl();
			m_AltitudePoinColl.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
			
		}
		
		
		
		
		public void ImportFromFile(string fileName)
		{			
		}
		
		public void ExportToFile()
		{			
		}
		
		// nastavi vysku z vyskove matice
		override public float GetAltitude(PointF point)
		{
			float result = float.MinValue;
			
			// RectangleF.Top is Y and Bottom is Y + Height, so this test can pass only when
			// Bounds.Height is zero or negative, with Y holding the upper edge.
			if (point.X >= Bounds.Left && point.Y >= Bounds.Bottom && point.X <= Bounds.Right && point.Y <= Bounds.Top)
			{
				int width = Math.Abs((int)(Bounds.Width/CellSize.Width));
				int height = Math.Abs((int)(Bounds.Height/CellSize.Height));
				int gridX = (int)((point.X - Bounds.Left)/CellSize.Width);
				int gridY = (int)((point.Y - Bounds.Bottom)/CellSize.Height);
				// Flips the row so that row 0 is the top edge; e.g. bounds (0,100,100,-100), 10 by
				// 10 cells, point (25,95): width 10, height 10, gridX 2, gridY 9 becomes 0, index
				// 2.
				gridY = height - gridY - 1;

				// In that example a point on the right or top edge would give column 10 or row -1,
				// so edges are clamped to the last column and the first row.
				if (point.X == Bounds.Right)
				{
					gridX = width - 1;
				}

				if (point.Y == Bounds.Top)
				{
					gridY = 0;
				}
				
				int index = (gridY * width) + gridX;
				// Outside the bounds, or past the end of the collection, the result stays
				// float.MinValue.
				if (index < AltitudePointColl.Count)
				{
					result = AltitudePointColl[index].Altitude;
				}		
			}	
			return result;			
		}
		#endregion

		#region public propertis

		public AltitudePointColl AltitudePointColl
		{
			get{ return m_AltitudePoinColl; }
		}
		#endregion
		#endregion

		#region private
		
		internal const string nodeKeyGeneral = "HypsographyInternal";
			
		#region privates
		AltitudePointColl			m_AltitudePoinColl;
		#endregion
		#endregion

		#region public override function

		public override void Load(XmlNode node)
		{
			// The collection and base.Load both read from this HypsographyInternal element; the
			// base then finds the HypsographyBase child that Save wrote.
			XmlNode nodeKey = node.SelectSingleNode(HypsographyInternal.nodeKeyGeneral);
				
			//load array of points
			if(nodeKey != null)
			{	
				if(m_AltitudePoinColl != null)
					m_AltitudePoinColl.Load(nodeKey);
				
				base.Load (nodeKey);
			}
			SetChange(false);
		}

		public override void Save(XmlNode node)
		{
			XmlNode nodeKey = node.OwnerDocument.CreateNode(XmlNodeType.Element, HypsographyInternal.nodeKeyGeneral, string.Empty);
			
			
			if(m_AltitudePoinColl != null)
				m_AltitudePoinColl.Save(nodeKey);
			
			base.Save(nodeKey);
			
			node.AppendChild(nodeKey);
			SetChange(false);
		}
		#endregion

		#region events
		/// <summary>
		/// Event item_OnObjectChanged.
		/// </summary>
		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}
		#endregion	
	}	
}
