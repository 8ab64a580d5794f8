/*
 * Holds an ordered list of altitude grids, both in-memory point grids and file-backed grids, and
 * answers height queries for single points and for point sequences. Each query walks the list in
 * its stored order and skips disabled items. In square mode, the heights of non-Normal items are
 * summed until the first Normal item that yields a height. Interpolation mode blends four
 * neighbouring cell centres of the Normal grids bilinearly. File-backed items must be opened with
 * InitBeforeGetAltitude before querying and closed with DisposeAfterGetAltitude afterwards. Grids
 * arrive through XML persistence, .hg XML import, or ESRI and Surfer text grids, and every add
 * subscribes the collection to that item's change event.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Collections;
using GALMEZA.Symos97.Common;
using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Kolekce podkladů výškopisu.
	/// </summary>
	public class HypsographyBaseColl : MutableObjects , IXmlPersistency
	{
		private const string nodeKeyGeneral="HypsographyBaseColl";
		/// <summary>
		/// Single.MinValue is the "no height" sentinel throughout. Each query starts from
		/// MissingAltitude, so it is returned when no enabled grid covers the point. A non-sentinel
		/// value becomes the base that found heights are added to: with 200 set and an additive
		/// grid giving 5, the result is 205.
		/// </summary>
		float m_MissingAltitude=Single.MinValue;
		// metoda vypočtu výškopisu
		AltitudeAssesmentModeEnum m_altitudeAssesmentMode=AltitudeAssesmentModeEnum.BySquare ;
		/// <summary>
		/// hypsography : collection - 27.1.2006
		/// </summary>
		ArrayList m_ItemColl=new ArrayList();
		
		/// <summary>
		/// constructor - 27.1.2006
		/// </summary>
		public HypsographyBaseColl()
		{
		}

		/// <summary>
		/// nastavená hodnota za výškopisem mimo podklady - 27.1.2006
		/// </summary>
		public float MissingAltitude
		{ 
			get{return this.m_MissingAltitude;}
			set{SetValue(ref m_MissingAltitude,value);}
		}

		/// <summary>
		/// způsob vyhodnocení výškového profilu - 27.1.2006
		/// </summary>
		public AltitudeAssesmentModeEnum AltitudeAssesmentMode
		{
			get{return this.m_altitudeAssesmentMode;}
			// This value is assigned directly, not through SetValue as MissingAltitude is.
			set{this.m_altitudeAssesmentMode=value;}
		}

		/// <summary>
		/// generuje pole výšek po bodech z pole bodů - 27.1.2006
		/// </summary>
		/// <param name="aPoints"></param>
		/// <returns></returns>
		public float[] GetTerrainProfile(PointF[] aPoints,AltitudeAssesmentModeEnum altitudeAssesmentMode,bool isAdditionalMethod)
		{
			// The result has one height per input point, in input order, and uncovered points get
			// MissingAltitude.
			float[] aAltitude=new float[aPoints.Length];
			int count = 0;
			foreach(PointF point in aPoints)
			{
				aAltitude[count++]=GetAltitude(point,altitudeAssesmentMode,isAdditionalMethod);
			}
			return aAltitude;
		}

		/// <summary>
		/// generuje pole výšek po bodech z pole bodů - 27.1.2006
		/// </summary>
		/// <param name="aPoints"></param>
		/// <returns></returns>
		public float[] GetTerrainProfile(PointF[] aPoints)
		{
			return GetTerrainProfile(aPoints,m_altitudeAssesmentMode);
		}

		/// <summary>
		/// generuje pole výšek po bodech. body jsou um krokem "step"
		/// </summary>
		/// <param name="basePoint"></param>
		/// <param name="targetPoint"></param>
		/// <param name="step"></param>
		/// <returns></returns>
		public  float[] GetTerrainProfile(System.Drawing.PointF basePoint,System.Drawing.PointF targetPoint,double step,AltitudeAssesmentModeEnum altitudeAssesmentMode)
		{
			// MyGeo.GetPoints samples the segment from basePoint to targetPoint at step spacing,
			// and each sample is then resolved like any other point array.
			return GetTerrainProfile(MyGeo.GetPoints(basePoint,targetPoint,step),altitudeAssesmentMode);
		}

		public  float[] GetTerrainProfile(System.Drawing.PointF basePoint,System.Drawing.PointF targetPoint,double step)
		{
			return GetTerrainProfile(basePoint,targetPoint,step,m_altitudeAssesmentMode);
		}

		public float[] GetTerrainProfile(PointF[] aPoints,AltitudeAssesmentModeEnum altitudeAssesmentMode)
		{
			// Overloads without isAdditionalMethod pass true, so non-Normal grids contribute to
			// the result.
			return GetTerrainProfile(aPoints,altitudeAssesmentMode,true);
		}

		/// <summary>
		/// count of enabled hypsographs - 27.1.2006
		/// </summary>
		public int CountOfEnabled
		{
			get
			{
				int count=0;
				// Only Enabled items are counted; every altitude query skips disabled ones too.
				foreach(object o in m_ItemColl)
				{
					if (((HypsographyBase)o).Enabled)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// creation of internal hypsography - 27.1.2006
		/// </summary>
		/// <returns></returns>
		public HypsographyInternal AddHypsographyInternal()
		{
			HypsographyInternal item=new HypsographyInternal();
			this.Add(item,true);
			return item;
		}
		
		/// <summary>
		/// creation of external hypsography - 27.1.2006
		/// </summary>
		/// <returns></returns>
		public HypsographyFile AddHypsographyFile()
		{
			HypsographyFile item=new HypsographyFile();
			this.Add(item,true);
			return item;
		}

		/// <summary>
		/// add hypsography - 30.1.2006
		/// </summary>
		/// <param name="item"></param>
		public void Add(HypsographyBase item)
		{
			Add(item,true);
		}

		/// <summary>
		/// remove hypsography - 30.1.2006
		/// </summary>
		/// <param name="item"></param>
		public void Remove(HypsographyBase item)
		{
			m_ItemColl.Remove(item);
			SetChange();
		}

		/// <summary>
		/// clear - 27.1.2006
		/// </summary>
		public void Clear()
		{
			m_ItemColl.Clear();
			SetChange();
		}
		
		/// <summary>
		/// indexer - 27.1.2006
		/// </summary>
		public HypsographyBase this[int index]
		{
			get{return m_ItemColl[index] as HypsographyBase;}
			// The setter stores the item directly, so unlike Add it neither subscribes to the
			// item's change event nor calls SetChange.
			set{m_ItemColl[index]=value;}
		}

		/// <summary>
		/// count of items - 27.1.2006
		/// </summary>
		public int Count
		{
			get{return m_ItemColl.Count;}
		}

		/// <summary>
		/// first item in colleciton - 30.1.2006
		/// </summary>
		/// <returns></returns>
		public HypsographyBase GetFirst()
		{
			if (m_ItemColl.Count!=0)
			{
				return (HypsographyBase)(m_ItemColl[0]);
			}
			else
			{
				return null;
			}
		}

		public HypsographyBase GetLast()
		{
			if (m_ItemColl.Count!=0)
			{
				return (HypsographyBase)(m_ItemColl[m_ItemColl.Count-1]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// import hypsography <br></br>
		/// 27.1.2006
		/// </summary>
		/// <param name="fileName"></param>
		public void Import(string fileName)
		{
			// An empty name is rejected here, and a null name throws NullReferenceException on
			// .Length.
			if (fileName.Length==0)
			{
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			// The extension comparison is case-sensitive: only ".hg" is read as XML, and every
			// other name goes to text-grid detection.
			if (Path.GetExtension(fileName)==".hg")
			{
				//xml
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				doc.XmlResolver = null;
				FileStream fs=new FileStream(fileName,FileMode.Open,FileAccess.Read);
				doc.Load(fs);
				fs.Close();
				try
				{
					XmlNode node=doc.DocumentElement;
					if (node !=null)
					{
						// The item type comes from the name of the root's first child element,
						// while item.Load receives the root itself. An unknown name adds nothing,
						// yet the finally block still marks the collection changed.
						HypsographyBase item=InstanceFactory(node.ChildNodes[0]);
						if (item !=null)
						{
							item.Load(node);
							this.Add(item,true);
						}
					}
				}
				catch
				{
					throw;
				}
				finally
				{
					SetChange();
				}
			}
			else
			{
				//text
				LoadV2003(fileName);
			}
		}

        /// <summary>
        /// Reads only the ncols and nrows header lines of an ESRI-style grid, taking the text after
        /// the first space. For "ncols 120" and "nrows 50" it returns 6000. The -1 start value is
        /// never returned, since the method either computes the count or throws.
        /// </summary>
        public int GetCountOfCellV2003(string fileName)
        {
            int countOfCell=-1;
            if (fileName.Length==0)
			{
				throw new InvalidOperationException("Missing 'fileName'.");
			}
            try
			{
				StreamReader sr = File.OpenText(fileName);
				char[] charArray=" ".ToCharArray();
				string[] arItems=sr.ReadLine().Split(charArray,2);
				string[] arItems1_1=sr.ReadLine().Split(charArray,2);
				int nCols=Convert.ToInt32(arItems[1].Trim());
				int nRows=Convert.ToInt32(arItems1_1[1].Trim());
                countOfCell = nCols * nRows;
				sr.Close();
				
				
				return countOfCell;
			}
			catch(Exception ex)
			{
				throw ex;
			}
        }

		/// <summary>
		/// load of hypsography 2003 - 24.3.2006
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadV2003(string fileName)
		{
			if (fileName.Length==0)
			{
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			try
			{
				StreamReader sr = File.OpenText(fileName);
				// Only the first line is read, to sniff the format. A first token containing
				// "ncols" means ESRI and one containing "dsaa" means Surfer; anything else returns
				// without adding a grid.
				string[] arItems0=sr.ReadLine().Split(" ".ToCharArray(),2);
				sr.Close();
				if (arItems0.Length!=0)
				{
					if (arItems0[0].ToLower().Contains("ncols"))
					{
						LoadV2003Esri(fileName);
					}
					else if (arItems0[0].ToLower().Contains("dsaa"))
					{
						LoadV2003Surf(fileName);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// load hypsography 2003 esri - 27.1.2006
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadV2003Esri(string fileName)
		{
			if (fileName.Length==0)
			{
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			try
			{
				StreamReader sr = File.OpenText(fileName);
				char[] charArray=" ".ToCharArray();
				// The ESRI header is six lines: ncols, nrows, x of the lower-left corner, y of the
				// lower-left corner, cell size, and a sixth line that is read and not used. Grid
				// data starts right after it.
				string[] arItems=sr.ReadLine().Split(charArray,2);
				string[] arItems1_1=sr.ReadLine().Split(charArray,2);
				string[] arItems2=sr.ReadLine().Split(charArray,2);
				string[] arItems3=sr.ReadLine().Split(charArray,2);
				string[] arItems4=sr.ReadLine().Split(charArray,2);
				string[] arItems5=sr.ReadLine().Split(charArray,2);
				int nCols=Convert.ToInt32(arItems[1].Trim());
				int nRows=Convert.ToInt32(arItems1_1[1].Trim());
				// Invariant culture makes the decimal point parse the same on every system locale.
				float xLeftLow=Convert.ToSingle(arItems2[1].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
				float yLeftLow=Convert.ToSingle(arItems3[1].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
                float cellSize = Convert.ToSingle(arItems4[1].Trim(), System.Globalization.NumberFormatInfo.InvariantInfo);
				// Internal grids are capped at 100000 cells; for example, 400 columns by 300 rows
				// gives 120000 and is rejected.
				if ( (nCols * nRows) > 100000)
				{
					throw new ArgumentException(string.Format("Příliš mnoho buněk pro interní výškopis (max. 100000 ).\nPoužijte výškopis v souboru."));
				}
			
                HypsographyInternal item = new HypsographyInternal();
                // Y is the upper edge and Height is negative, so Bounds.Top is the top and
                // Bounds.Bottom is the lower-left y. Example: with xll 1000, yll 2000, cell 10, 40
                // columns and 50 rows, the rectangle is (1000, 2500, 400, -500), giving Top 2500
                // and Bottom 2000.
                item.Bounds = new RectangleF(xLeftLow, yLeftLow + nRows * cellSize, nCols * cellSize, -1 * nRows * cellSize);
                item.CellSize = new RectangleF(0, 0, cellSize, cellSize);
				item.Name="Importován z TXT souboru (typ Esri)";
				item.AltitudePointColl.Clear();
				// Text rows run from top to bottom. Each value is stored at the lower-left corner
				// of its cell, so row 0 of the example lands at y = 2500 - 10 = 2490. Values are
				// split on single spaces, and every row needs at least nCols tokens.
				for (int y=0;y<nRows;y++)
				{
                    string[] items = sr.ReadLine().Split(charArray);
                    for (int x=0;x<nCols;x++)
					{
                        item.AltitudePointColl.Add(new AltitudePoint(new PointF(item.Bounds.Left + x * item.CellSize.Width, item.Bounds.Top - (y + 1) * item.CellSize.Height), Convert.ToSingle(items[x], System.Globalization.NumberFormatInfo.InvariantInfo)));
					}
				}
				sr.Close();
				Add(item);
                SetChange();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// load hypsography 2003 surfer - 29.4.2006
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadV2003Surf(string fileName)
		{
			if (fileName.Length==0)
			{
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			try
			{
				StreamReader sr = File.OpenText(fileName);
				char[] charArray=" ".ToCharArray();
				// The Surfer header is "DSAA", then ncols nrows, then xmin xmax, then ymin ymax,
				// then a fifth line that is read and not used. Coordinates describe node
				// positions.
				string[] arItems0=sr.ReadLine().Split(charArray);
				string[] arItems=sr.ReadLine().Split(charArray,2);
				string[] arItems1_1=sr.ReadLine().Split(charArray,2);
				string[] arItems2=sr.ReadLine().Split(charArray,2);
				string[] arItems3=sr.ReadLine().Split(charArray,2);
				int nCols=Convert.ToInt32(arItems[0].Trim());
				int nRows=Convert.ToInt32(arItems[1].Trim());
				float xLeftLow=Convert.ToSingle(arItems1_1[0].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
				float xRightTop=Convert.ToSingle(arItems1_1[1].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
				float yLeftLow=Convert.ToSingle(arItems2[0].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
				float yRightTop=Convert.ToSingle(arItems2[1].Trim(),System.Globalization.NumberFormatInfo.InvariantInfo);
                // Node spacing is span / (count - 1) and must be equal on both axes. For x from 0
                // to 90 with 10 columns and y from 0 to 40 with 5 rows, both spacings are 10.
                if ((yRightTop - yLeftLow) / (nRows - 1) != (xRightTop - xLeftLow) / (nCols - 1))
                {
                    throw new ArgumentException(string.Format("Vzdálenosti mezi body na osách si neodpovídají (X : {0}, Y : {1}\n", (xRightTop - xLeftLow) / (nCols - 1), (yRightTop - yLeftLow) / (nRows - 1)));
                }
				if ( (nCols * nRows) > 100000)
				{
					throw new ArgumentException(string.Format("Příliš mnoho buněk pro interní výškopis (max. 100000 ).\nPoužijte výškopis v souboru."));
				}
			
				// The bounds are built as in the ESRI loader from nRows * cellSize and nCols *
				// cellSize, using the x spacing as the square cell size.
				float cellSize=(xRightTop-xLeftLow)/(nCols-1);
                HypsographyInternal item = new HypsographyInternal();
                item.Bounds = new RectangleF(xLeftLow, yLeftLow + nRows * cellSize, nCols * cellSize, -1 * nRows * cellSize);
                item.CellSize = new RectangleF(0, 0, cellSize, cellSize);
				item.Name="Importován z TXT souboru (typ Surfer)";
				item.AltitudePointColl.Clear();
				
				// Each grid row is wrapped over ceil(nCols / 10) text lines of at most 10 values.
				// For 23 columns that is 3 lines, the last holding 3 values.
				int countOfRow=0;
				countOfRow=nCols/10;
				if (nCols % 10 !=0)
				{
					countOfRow++;
				}

				// All rows are buffered first because Surfer lists rows from ymin upward, while
				// points are added top row first; sList[nRows - y - 1] reverses that order.
				ArrayList sList=new ArrayList();
				for (int y=0;y<nRows;y++)
				{
					string[] buf=new string[countOfRow];
					for (int i=0;i<countOfRow;i++)
					{
						buf[i] = sr.ReadLine();
					}
					sList.Add(buf);
                    // Consumes the blank line that follows each wrapped row.
                    sr.ReadLine();
				}

				for (int y=0;y<nRows ;y++)
				{
					for(int i=0;i<countOfRow;i++)
					{
						string[] items;
						int countLastRow=10;
						if (i==countOfRow-1 && nCols % 10!=0)
						{
							countLastRow=nCols % 10;
						} 						
                        // The split limit equals the number of values expected on that line, so a
                        // full line yields 10 tokens and the last line of a 23-column row yields
                        // 3.
                        items = ((string[])(sList[nRows - y - 1]))[i].Split(charArray,countLastRow);
						
						for(int x=0;x<countLastRow;x++)
						{
							// The column index within the grid row is x + 10 * i, where i is the
							// wrapped line number.
							item.AltitudePointColl.Add(
                                new AltitudePoint(new PointF(item.Bounds.Left + (x + 10 * i) * item.CellSize.Width, item.Bounds.Top - (y + 1) * item.CellSize.Height), Convert.ToSingle(items[x], System.Globalization.NumberFormatInfo.InvariantInfo))
                                );
						}
						
					}
				}
				sr.Close();
				Add(item);
				SetChange();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// inicial for all external hypsographs for get altitude - 20.6.2006
		/// </summary>
		public void InitBeforeGetAltitude()
		{
			// Each enabled file item that has no stream yet gets its whole file read into a
			// MemoryStream, and any read failure is replaced by an InvalidOperationException
			// naming the file. Items that already hold a stream are left as they are, so calling
			// this again does not reopen them.
			foreach(HypsographyBase item in m_ItemColl)
			{
				if (item.Enabled)
				{
					if (item is HypsographyFile)
					{
						HypsographyFile hypsographyFile=item as HypsographyFile;
						if (hypsographyFile.HypsographyFileStream==null)
						{
							try
							{
                                hypsographyFile.HypsographyFileStream = new MemoryStream(File.ReadAllBytes(hypsographyFile.FileName));
							}
							catch
							{
								throw new InvalidOperationException( "Soubor s výškopisem "+hypsographyFile.FileName +" nenalezen.");
							}
							if (hypsographyFile.HypsographyReader==null)
							{
								hypsographyFile.HypsographyReader=new BinaryReader(hypsographyFile.HypsographyFileStream);
								hypsographyFile.SetParametersByFileHeader();
							}
							hypsographyFile.IsInit=true;
						}
					}
				}
			}
		}

		/// <summary>
		/// dispose streams of all external hypsographies - 20.6.2006
		/// </summary>
		public void DisposeAfterGetAltitude()
		{
			// Only enabled file items that hold a stream are visited. Their stream and reader are
			// closed and set to null, and IsInit is cleared so that a later InitBeforeGetAltitude
			// reopens them.
			foreach(HypsographyBase item in m_ItemColl)
			{
				if (item.Enabled)
				{
					if (item is HypsographyFile)
					{
						if (item is HypsographyFile)
						{
							HypsographyFile hypsographyFile=item as HypsographyFile;
							if (hypsographyFile.HypsographyFileStream!=null)
							{
								hypsographyFile.HypsographyFileStream.Close();
								hypsographyFile.HypsographyFileStream=null;
								if(hypsographyFile.HypsographyReader!=null)
								{
									hypsographyFile.HypsographyReader.Close();
									hypsographyFile.HypsographyReader=null;
								}
								hypsographyFile.IsInit=false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// vrací výšku ve světě daného bodu - 27.1.2006
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public float GetAltitude(PointF point)
		{
			return GetAltitude(point,true);
		}

		public float GetAltitude(PointF point,bool isAdditionalMethod)
		{
			return GetAltitude(point,m_altitudeAssesmentMode,isAdditionalMethod);
		}

		/// <summary>
		/// vrací výšku ve světě daného bodu  - 27.1.2006
		/// </summary>
		/// <param name="point"></param>
		/// <param name="altitudeAssesmentMode"></param>
		/// <returns></returns>
		public float GetAltitude(PointF point,AltitudeAssesmentModeEnum altitudeAssesmentMode)
		{
			return GetAltitude(point,altitudeAssesmentMode,true);
		}

		public float GetAltitude(PointF point,AltitudeAssesmentModeEnum altitudeAssesmentMode,bool isAdditionalMethod)
		{
			if (altitudeAssesmentMode==AltitudeAssesmentModeEnum.BySquare)
			{
				return GetAltitudeBySquare(point,isAdditionalMethod);
			}
			else
			{
				return GetAltitudeByInterpolation(point,isAdditionalMethod);
			}
		}

		/// <summary>
		/// vrací výšku ze čtverců - 14.3.2006
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public float GetAltitudeBySquare(PointF point,bool isAdditionalMethod)
		{
			// Items are visited in list order. When isAdditionalMethod is true, the heights of
			// non-Normal items are summed, and the first Normal item with a height adds its own
			// and stops the walk: additive 5 plus Normal 300 gives 305. Items listed after that
			// Normal item are never reached. When isAdditionalMethod is false, only Normal items
			// are asked, and the first hit is returned.
			float value=MissingAltitude;
			float altitude=Single.MinValue;
			foreach (HypsographyBase item in m_ItemColl)
			{
				if (item.Enabled==true)
				{
					if (isAdditionalMethod || item.HypsographyType==HypsographyTypeEnum.Normal)
					{
						altitude=item.GetAltitude(point);
						if (altitude!=Single.MinValue)
						{
							if (value!=Single.MinValue)
							{
								value+=altitude;
							}
							else
							{
								value=altitude;
							}
							if (item.HypsographyType==HypsographyTypeEnum.Normal)
							{
								break;
							}
						}
					}
				}
			}
			return value;
		}

		/// <summary>
		/// vrací výšku z interpolace okolních bodů - 14.3.2006
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public float GetAltitudeByInterpolation(PointF point,bool isAdditionalMethod)
		{
			// Non-Normal items before the first enabled Normal item are added as in square mode.
			// The first enabled Normal item always ends the walk, even when it yields no height,
			// so later Normal grids are not consulted here.
			float value=MissingAltitude;
			float altitude=Single.MinValue;
			float centerCellAltitude=Single.MinValue;

			foreach (HypsographyBase item in m_ItemColl)
			{
				if (item.Enabled==true)
				{
					if (item.HypsographyType==HypsographyTypeEnum.Normal)
					{
						// If interpolation has no full set of neighbours, the square height of the
						// point's own cell is used instead.
						altitude=GetCalculatedAltitude(item,point,ref centerCellAltitude);
						// Where interpolation fails at an edge, the square value of the main grid
						// is taken instead.
						if (altitude==Single.MinValue)
						{
							altitude=centerCellAltitude;
						}
					}
					else
					{
						altitude=item.GetAltitude(point);
					}
					if (altitude!=Single.MinValue && value!=Single.MinValue)
					{
						value+=altitude;
					}
					else if (altitude!=Single.MinValue)
					{
						value=altitude;
					}
					if (item.HypsographyType==HypsographyTypeEnum.Normal)
					{
						break;
					}
				}
			}
			return value;
		}

		/// <summary>
		/// kalkulace výšky v bodě z hladké plochy - 14.3.2006
		/// </summary>
		/// <param name="hypsography"></param>
		/// <param name="point"></param>
		/// <param name="centerCellAltitude"></param>
		/// <returns></returns>
		private float GetCalculatedAltitude(HypsographyBase hypsography,PointF point,ref float centerCellAltitude)
		{
			// The point's cell is found by truncating its offset from Left and Bottom, and the
			// three neighbour cell centres on the point's side are chosen, forming a 2x2 box of
			// centres around the point. Example: with Left 0, Bottom 0, cell 10 and point (23,
			// 37), the cell is (2, 3) with centre (25, 35). The point lies left of and above the
			// centre, so the box spans x 15 to 25 and y 35 to 45. A point outside Bounds only
			// writes a console message and returns the sentinel.
			float returnedAlt=Single.MinValue;
			centerCellAltitude=Single.MinValue;
			if (point.X<hypsography.Bounds.Left || point.Y<hypsography.Bounds.Bottom || point.X>hypsography.Bounds.Right || point.Y>hypsography.Bounds.Top)
			{
				Console.WriteLine("Mimo oblast. ");
			}
			else
			{
				int countCellX=(int)((point.X-hypsography.Bounds.Left)/hypsography.CellSize.Width);
				int countCellY=(int)((point.Y-hypsography.Bounds.Bottom)/hypsography.CellSize.Height);

				PointF centerPoint=new PointF((float)(hypsography.Bounds.Left+countCellX*hypsography.CellSize.Width+hypsography.CellSize.Width/2.0),(float)(hypsography.Bounds.Bottom+countCellY*hypsography.CellSize.Height+hypsography.CellSize.Height/2.0));
				PointF pointTR=centerPoint;
				PointF pointTL=centerPoint;
				PointF pointBL=centerPoint;
				PointF pointBR=centerPoint;
				if ((centerPoint.X-point.X)>0)
				{
					pointTL.X-=hypsography.CellSize.Width;
					pointBL.X-=hypsography.CellSize.Width;
				}
				else
				{
					pointTR.X+=hypsography.CellSize.Width;
					pointBR.X+=hypsography.CellSize.Width;
				}
				if ((centerPoint.Y-point.Y)>0)
				{
					pointBL.Y-=hypsography.CellSize.Height;
					pointBR.Y-=hypsography.CellSize.Height;
				}
				else
				{
					pointTL.Y+=hypsography.CellSize.Height;
					pointTR.Y+=hypsography.CellSize.Height;
				}
			
				// Corner heights come from square lookups without additive grids, so they are the
				// first covering Normal grid's values. That grid is not necessarily the one passed
				// in.
				float Atr=GetAltitude(pointTR,AltitudeAssesmentModeEnum.BySquare,false);
				float Atl=GetAltitude(pointTL,AltitudeAssesmentModeEnum.BySquare,false);
				float Abl=GetAltitude(pointBL,AltitudeAssesmentModeEnum.BySquare,false);
				float Abr=GetAltitude(pointBR,AltitudeAssesmentModeEnum.BySquare,false);
				if(Atr!=Single.MinValue && Atl!=Single.MinValue && Abl!=Single.MinValue && Abr!=Single.MinValue)
				{
					// g1 and g2 place the point in the box on a scale from -1 to 1, and the four
					// weights sum to 1. In the example, g1 = 0.6 and g2 = -0.6, giving weights of
					// 0.16 for bottom-left, 0.64 for bottom-right, 0.16 for top-right and 0.04 for
					// top-left.
					float g1=(2*(point.X-pointTL.X))/(pointTR.X-pointBL.X)-1;
					float g2=2*(point.Y-pointBL.Y)/(pointTR.Y-pointBL.Y)-1;
					returnedAlt=(float)(((1-g1)*(1-g2)/4)*Abl+((1+g1)*(1-g2)/4)*Abr+((1+g1)*(1+g2)/4)*Atr+((1-g1)*(1+g2)/4)*Atl);
				}
				else
				{
					// When any corner lies outside the covered area, the sentinel is returned and
					// the caller receives this cell's square height to fall back on.
					centerCellAltitude=GetAltitude(point,AltitudeAssesmentModeEnum.BySquare,false);
				}
			}
			return returnedAlt;
		}
		
		public bool PositionUp(HypsographyBase item)
		{
			return Position(item, -1);
		}

		public bool PositionDown(HypsographyBase item)
		{
			return Position(item, 1);
		}

		/// <summary>
		/// Posune výškopis v seznamu o step míst a přečísluje pořadí všech výškopisů 1, 2, …;
		/// vrací false, když posun není možný
		/// </summary>
		private bool Position(HypsographyBase item, int step)
		{
			// For [A, B, C], PositionDown(B) gives [A, C, B] with Order values 1, 2, 3. An item
			// that is absent, or that would be moved past either end, returns false and nothing
			// changes.
			int index = m_ItemColl.IndexOf(item);
			if (index < 0 || index + step < 0 || index + step >= m_ItemColl.Count)
				return false;
			m_ItemColl[index] = m_ItemColl[index + step];
			m_ItemColl[index + step] = item;
			for (int i = 0; i < m_ItemColl.Count; i++)
				((HypsographyBase)m_ItemColl[i]).Order = i + 1;
			return true;
		}

		
		#region XmlIO
		/// <summary>
		/// instance factory - 27.1.2006
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private HypsographyBase InstanceFactory(XmlNode node)
		{
			// Maps the element name to a subtype; any other name yields null, which callers skip.
			HypsographyBase item=null;
			switch (node.Name)
			{
				case "HypsographyFile":
					item=new HypsographyFile();
					break;
				case "HypsographyInternal":
					item=new HypsographyInternal();
					break;
				default:
					break;
			}
			return item;
		}

		/// <summary>
		/// vrací kvadrant načteného výškopisu - 29.1.2006
		/// </summary>
		/// <returns></returns>
		public GALMEZA.Library.MyGeo.Quadrant GetQuadrant()
		{
			// The quadrant is derived from the Bounds of the first item only.
			if (m_ItemColl.Count==0)
			{
				return MyGeo.Quadrant.None;
			}
			else
			{
				return MyGeo.GetQuadrant(((HypsographyBase)m_ItemColl[0]).Bounds);
			}
		}

		/// <summary>
		/// method for call add with changed parameters - 27.1.2006
		/// </summary>
		/// <param name="item"></param>
		/// <param name="isSetChange"></param>
		private void Add(HypsographyBase item,bool isSetChange)
		{
			// Subscribing here makes any later edit to the item mark the collection changed.
			// Loading from XML passes false so that each restored item does not mark a change.
			m_ItemColl.Add(item);
			item.OnObjectChanged+=new ObjectChangedCallBack(item_OnObjectChanged);
			if(isSetChange)
			{
				SetChange();
			}
		}

		/// <summary>
		/// load - 27.1.2006
		/// </summary>
		/// <param name="node"></param>
		public void Load(XmlNode node)
		{
			// Entries are appended to the existing items; those without a child element or with an
			// unknown type are skipped. The loop ends with SetChange(false), as Save does.
			foreach(XmlNode itemNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
			{
                if (itemNode.ChildNodes.Count > 0)
                {
                    HypsographyBase item = InstanceFactory(itemNode.ChildNodes[0]);
                    if (item != null)
                    {
                        item.Load(itemNode);
                        Add(item, false);
                    }
                }
			}
			SetChange(false);
		}

		/// <summary>
		/// save - 27.1.2006
		/// </summary>
		/// <param name="node"></param>
		public void Save(XmlNode node)
		{
			XmlPersistency.SetArrayList(node,nodeKeyGeneral,m_ItemColl);
			SetChange(false);
		}
		#endregion
		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
            // Sorting happens in place, so enumerating the collection reorders m_ItemColl by
            // Order. That changes both the walk order of every altitude query and the positions
            // seen by the indexer.
            m_ItemColl.Sort(HypsographyBase.OrderComparer);
			return m_ItemColl.GetEnumerator();
		}

		#endregion

		private void item_OnObjectChanged(object sender)
		{
			// Any change reported by a contained item is forwarded as a change of the whole
			// collection.
			SetChange();
		}
	}
}
