using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Meteorological conditions group: wind speed, stability class, dir.
	/// </summary>
	public class WindRose : MutableObjects, IXmlPersistency
	{
		#region WindRoseExceptions
		/// <summary>
		/// Exception is thrown when number of rows in wind rose file exceed maximum.
		/// </summary>
		public class TooManyRowsInWindRoseFileException:Exception
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="fileName">Name of file.</param>
			public TooManyRowsInWindRoseFileException(string fileName):
				base(String.Format("Příliš mnoho datových řádků v souboru '{0}' s větrnou růžicí.",fileName))
			{}
		}

		/// <summary>
		/// Exception is thrown when number of round in wind rose file is less than minimum. Type of file is V2003.
		/// </summary>
		public class TooLitleRowsInWindRoseFileException:Exception
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="fileName">Name of file.</param>
			public TooLitleRowsInWindRoseFileException(string fileName):
				base(String.Format("Příliš málo datových řádků v souboru '{0}' s větrnou růžicí.",fileName))
			{}
		}

		/// <summary>
		/// Exception is thrown wen value of DirectionCount diviseble 360° .
		/// </summary>
		public class InvalidDirectionCountException:Exception
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="directionCount">total direction count</param>
			public InvalidDirectionCountException( int  directionCount) : base( String.Format( "Počet sloupců větrné růžic '{0}' nedělí bezezbytku 360.", directionCount) )
			{
			}
		}

		/// <summary>
		/// Exception is thrown wen total direction count in importing file is different file is in WindRose.
		/// </summary>
		public class  UnequalDirectionCountException:Exception
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public UnequalDirectionCountException () : base( "Nestejný počet směrů větru v importovaném souboru." )
			{
			}
		}
		#endregion

		#region Private data
		private const	string	docFile			  = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
		private const	string	nodeFile		  = "WindRose";
		#endregion

		#region Data & constants for IXmlPersistency
		private const string	nodeKeyGeneral     = "WindRose";

		private const string	attrKeyId			= "id";
		private const string	attrKeyDirectionCount = "directionCount";
		private const string	attrKeyDescription = "description";
		#endregion

		// File type.
		/// <summary>
		/// Extension of new file.
		/// </summary>
		public const	string	FileExt			= "wr";
		/// <summary>
		/// File filter for dialogs.
		/// </summary>
		public const  string FileFilter	= "Větrná růžice (*.wr)|*.wr";

		/// <summary>
		/// Default constuctor.
		/// </summary>
		public WindRose()
		{
			m_WindSpeedColl = new WindSpeedColl();
			m_WindSpeedColl.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
			m_WindSpeedColl.OnAddOrRemoveWindSpeed += new WindSpeedColl.AddOrRemoveWindSpeedCallBack(windSpeedColl_OnAddOrRemoveWindSpeed);

			m_StabilityClassColl = new StabilityClassColl();
			m_StabilityClassColl.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
			m_StabilityClassColl.OnAddOrRemoveStabilityClass += new StabilityClassColl.AddOrRemoveStabilityClassCallBack(stabilityClassColl_OnAddOrRemoveStabilityClass);

			m_WindRoseDataColl = new WindRoseDataColl();
			m_WindRoseDataColl.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
		}

		/// <summary>
		/// Unique id.
		/// </summary>
		public string Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}
		private		string		m_Id				= Guid.NewGuid().ToString();

		/// <summary>
		/// Wind rose description.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { SetValue(ref m_Description,value); }
		}
		private		string		m_Description	= "Nová růžice";

		/// <summary>
		/// Get or set direction count of the wind rose.
		/// </summary>
		public int DirectionCount
		{
			get{ return m_DirectionCount; }
			set
			{
				if( m_DirectionCount!=value)
				{
					SetValue( ref m_DirectionCount, value );
					// Realigning here adds or drops records so the data again matches the new
					// direction count. The check above skips this work when the value is
					// unchanged.
					m_WindRoseDataColl.AlignData( m_StabilityClassColl, m_WindSpeedColl, m_DirectionCount);
				}
			}
		}
		private int m_DirectionCount=8;

		/// <summary>
		/// Angle (degrees) of sector from circle.
		/// </summary>
		public double SectorAngle
		{
			get { return 360.0/m_DirectionCount; }
		}

		/// <summary>
		/// Collection of wind speed.
		/// </summary>
		public WindSpeedColl WindSpeedColl
		{
			get{ return m_WindSpeedColl; }
		}
		private		WindSpeedColl				m_WindSpeedColl;

		/// <summary>
		/// Collection of StabilityClass.
		/// </summary>
		public StabilityClassColl StabilityClassColl
		{
			get{ return m_StabilityClassColl; }
		}
		private		StabilityClassColl				m_StabilityClassColl;

		/// <summary>
		/// Collection of WindRoseData.
		/// </summary>
		public WindRoseDataColl WindRoseDataColl
		{
			get{ return m_WindRoseDataColl; }
		}
		private		WindRoseDataColl				m_WindRoseDataColl;

		/// <summary>
		/// Returns relative frequency of calm.
		/// </summary>
		/// <param name="stabilityClass">stability class</param>
		/// <param name="windSpeed">wind speed</param>
		/// <returns>relative frequency of calm</returns>
		public double GetCALM( StabilityClass stabilityClass,  WindSpeed windSpeed)
		{
			// Calm is kept as one extra record at direction index DirectionCount, just after the
			// last real direction (0..DirectionCount-1).
			return m_WindRoseDataColl[stabilityClass,windSpeed,m_DirectionCount].Value;
		}

		/// <summary>
		/// Save file of wind rose.
		/// </summary>
		/// <param name="fileName">name of file</param>
		public void Save(string fileName)
		{
			if (fileName.Length == 0)
				throw new InvalidOperationException("Missing 'fileName'.");

			// Save(XmlNode) clears the change flag, but writing to a file does not make the rose
			// unchanged, so the earlier flag is put back.
			bool wasChanged = IsChanged;		// doc is not saved in WindRose
			XmlDocument doc = new XmlDocument();
			
			doc.LoadXml(String.Format(docFile,nodeFile));
			Save(doc.DocumentElement);
			
			FileStream stream = new FileStream(fileName,FileMode.Create);
			doc.Save(stream);
			stream.Close();
			if( wasChanged)
				SetChange();
		}

		/// <summary>
		/// Load file of wind rose.
		/// </summary>
		/// <param name="fileName">name of file</param>
		public void Load(string fileName)
		{
			if (fileName.Length == 0)
				throw new InvalidOperationException("Missing 'fileName'.");

			// Only the .wr extension is read as XML; any other file name is parsed as the
			// comma-separated format.
			if ( Path.GetExtension(fileName) == "." + FileExt )
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external entities and DTDs named in the file are not fetched.
				doc.XmlResolver = null;
				FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read );
				doc.Load(stream);
				stream.Close();
				try
				{
					Load(doc.DocumentElement);
				}
				catch
				{
					throw;
				}
				finally
				{
					// Runs whether or not loading succeeds, so the rose counts as changed
					// afterwards even though Load(XmlNode) cleared the flag.
					SetChange();
				}
				return;
			}

			LoadV2003(fileName);
		}

		/// <summary>
		/// Import from CSV file.
		/// </summary>
		/// <param name="fileName">name of file</param>
		public void LoadV2003(string fileName)
		{

			if (fileName.Length == 0)
				throw new InvalidOperationException("Missing 'fileName'.");

			FileStream file = null;
			StreamReader sr = null;
			string desc = null;

			ArrayList linesV2003 = new ArrayList( 11 );

			try
			{
				file = new FileStream(fileName,FileMode.Open,FileAccess.Read);
				// The comma-separated format is read as Windows-1250 text. Lines starting with ';'
				// are comments, and the first one with text after ';' becomes the description.
				sr = new StreamReader( file, Encoding.GetEncoding("Windows-1250") );
				string line = sr.ReadLine();
				while( line!=null)
				{
					if(line.Length >0)
					{
						if (line.StartsWith(";"))
						{
							if(desc==null && line.Length>1)
								desc=line.Substring(1);
						}
						else
						{
							linesV2003.Add(line);
							// A file with more than 11 data rows is rejected as soon as the
							// twelfth row is read, before the whole file has been read.
							if( linesV2003.Count >11)
								throw new TooManyRowsInWindRoseFileException(fileName);
						}
					}
					line = sr.ReadLine();
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if( file!=null) file.Close();
				if( sr!=null) sr.Close();
			}

			if( desc!=null)
				m_Description = desc;
			else
				m_Description = Path.GetFileNameWithoutExtension( fileName );

			// stabilityClassIndex: 0-A, 1-B, 2-C, 3-D, 4-E
			// speed:	1.7 or 5 or 11

			// create stability classes
			StabilityClass sc0 = m_StabilityClassColl.Add(1,0);
			StabilityClass sc1 = m_StabilityClassColl.Add(2,1);
			StabilityClass sc2 = m_StabilityClassColl.Add(3,2);
			StabilityClass sc3 = m_StabilityClassColl.Add(4,3);
			StabilityClass sc4 = m_StabilityClassColl.Add(5,4);

			// create wind speedws
			WindSpeed ws1 = m_WindSpeedColl.Add(1.7);
			WindSpeed ws2 = m_WindSpeedColl.Add(5.0);
			WindSpeed ws3 = m_WindSpeedColl.Add(11.0);

			// This is checked only after the classes and speeds have been added, so a short file
			// still leaves them in the collections.
			if( linesV2003.Count<11)
				throw new TooLitleRowsInWindRoseFileException(fileName);
			
			string[] cols = ((string) linesV2003[0]).Split(',');
			// The first data row fixes the direction count: each row holds DirectionCount
			// direction columns plus one extra column, so a row of 9 values gives 8 directions.
			this.DirectionCount =  cols.Length -1;
			// Runs after DirectionCount is set so every (class, speed) pair has a record for each
			// direction and the extra column before any row is written.
			AlignData();
			// The 11 rows follow a fixed order: A at 1.7; B at 1.7 and 5; C and D at 1.7, 5 and
			// 11; E at 1.7 and 5. This matches IsStandardCombination.
			SetWindRoseData(sc0, ws1, linesV2003[0] as string);
			SetWindRoseData(sc1, ws1, linesV2003[1] as string);
			SetWindRoseData(sc1, ws2, linesV2003[2] as string);
			SetWindRoseData(sc2, ws1, linesV2003[3] as string);
			SetWindRoseData(sc2, ws2, linesV2003[4] as string);
			SetWindRoseData(sc2, ws3, linesV2003[5] as string);
			SetWindRoseData(sc3, ws1, linesV2003[6] as string);
			SetWindRoseData(sc3, ws2, linesV2003[7] as string);
			SetWindRoseData(sc3, ws3, linesV2003[8] as string);
			SetWindRoseData(sc4, ws1, linesV2003[9] as string);
			SetWindRoseData(sc4, ws2, linesV2003[10] as string);
			SetChange();
		}

		private void SetWindRoseData(StabilityClass stabilityClass, WindSpeed windSpeed, string line)
		{
			string[] cols = line.Split(',');
			// Every row must have as many columns as the first row, otherwise the import stops
			// partway with some rows already written.
			if( cols.Length-1 != m_DirectionCount)
				throw new UnequalDirectionCountException();

			// The loop runs to DirectionCount inclusive because the last column is stored at index
			// DirectionCount, the same slot GetCALM reads.
			for( int i = 0; i<m_DirectionCount+1; i++)
			{
				this.m_WindRoseDataColl[stabilityClass,windSpeed,i].Value = Convert.ToDouble( cols[i], NumberFormatInfo.InvariantInfo);
			}
		}

		/// <summary>
		/// Check existence all records for valid combination of stability class and wind speed.
		/// </summary>
		public void AlignData()
		{
			m_WindRoseDataColl.AlignData( m_StabilityClassColl, m_WindSpeedColl, m_DirectionCount );
		}

		/// <summary>
		/// Returns description of the wind rose.
		/// </summary>
		/// <returns>wind rose description</returns>
		public override string ToString()
		{
			return m_Description;
		}

		/// <summary>
		/// True, if wind rose sign is standard and so it is possible to calculate max index of concetration (StabilityClass,wind speed).
		/// False, otherwise.
		/// </summary>
		public bool IsStandard
		{
			get
			{
				// Standard layout: 5 classes and speeds exactly 1.7, 5 and 11. The data of each
				// class must also be positive only for the standard combinations and zero for the
				// rest.
				if( m_StabilityClassColl.Count!= 5)
					return false;
				if( m_WindSpeedColl.Count!= 3)
					return false;
				// Exact floating-point comparison; this works because the standard speeds are
				// written as these same literals.
				if( m_WindSpeedColl[0].Speed!=1.7 || m_WindSpeedColl[1].Speed!=5.0 || m_WindSpeedColl[2].Speed!=11.0)
					return false;

				if( !IsStandardSign( m_WindRoseDataColl.GetFor(m_StabilityClassColl[0]), 1, 0, 0) )
					return false;
				if( !IsStandardSign( m_WindRoseDataColl.GetFor(m_StabilityClassColl[1]), 1, 1, 0) )
					return false;
				if( !IsStandardSign( m_WindRoseDataColl.GetFor(m_StabilityClassColl[2]), 1, 1, 1) )
					return false;
				if( !IsStandardSign( m_WindRoseDataColl.GetFor(m_StabilityClassColl[3]), 1, 1, 1) )
					return false;
				if( !IsStandardSign( m_WindRoseDataColl.GetFor(m_StabilityClassColl[4]), 1, 1, 0) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Returns true if combination (StabilityClass, Speed) is valid for calculate max value of isopleth.
		/// </summary>
		/// <param name="stabilityClassIndex">Index of  stability class.</param>
		/// <param name="speed">Speed.</param>
		/// <returns>true if combination is valid, false otherwise.</returns>
		public static bool IsStandardCombination( int stabilityClassIndex, double speed)
		{
			if( stabilityClassIndex == 0 && speed == 1.7)
				return true;
			if( stabilityClassIndex == 1 && speed == 1.7)
				return true;
			if( stabilityClassIndex == 1 && speed == 5)
				return true;
			if( stabilityClassIndex == 2 && speed == 1.7)
				return true;
			if( stabilityClassIndex == 2 && speed == 5)
				return true;
			if( stabilityClassIndex == 2 && speed == 11)
				return true;
			if( stabilityClassIndex == 3 && speed == 1.7)
				return true;
			if( stabilityClassIndex == 3 && speed == 5)
				return true;
			if( stabilityClassIndex == 3 && speed == 11)
				return true;
			if( stabilityClassIndex == 4 && speed == 1.7)
				return true;
			if( stabilityClassIndex == 4 && speed == 5)
				return true;

			return false;
		}

		private bool IsStandardSign( WindRoseDataColl windRoseDataColl, int sign1_7, int sign5, int sign11)
		{

			// Math.Sign of the sum is 1 for any positive total and 0 for all zeros. This relies on
			// values being at least 0, which the Value setter enforces.
			if( Math.Sign(  windRoseDataColl.GetFor(m_WindSpeedColl[0]).Sum() ) != sign1_7)
				return false;
			if( Math.Sign( windRoseDataColl.GetFor(m_WindSpeedColl[1]).Sum() ) != sign5 )
				return false;
			if( Math.Sign( windRoseDataColl.GetFor(m_WindSpeedColl[2]).Sum() ) != sign11)
				return false;

			return true;
		}

		/// <summary>
		/// Create recalculated wind rose.
		/// </summary>
		/// <param name="angularStep">angularStep upward or downward</param>
		/// <param name="angularRotation">angleRotation upward or downward </param>
		/// <returns></returns>
		public RecalculateWindRose GetRecalculateWindRose( double angularStep, double angularRotation)
		{
			return new RecalculateWindRose(this, angularStep, angularRotation);
		}

		/// <summary>
		/// Load data from node
		/// </summary>
		/// <param name="node">node</param>
		public void Load(XmlNode node)
		{
			XmlNode myNode = node.SelectSingleNode(nodeKeyGeneral);
			if( myNode!=null)
			{
				m_Id = Library.MyXml.GetAttribute(myNode, attrKeyId, m_Id);
				// The field is assigned directly, so no realignment happens; the data records come
				// from the file instead.
				m_DirectionCount = Library.MyXml.GetAttribute(myNode, attrKeyDirectionCount, m_DirectionCount);
				m_Description = Library.MyXml.GetAttribute(myNode, attrKeyDescription, m_Description);

				// Classes and speeds must be loaded before the data, because data records refer to
				// them by id.
				m_StabilityClassColl.Load(myNode);
				m_WindSpeedColl.Load(myNode);
				m_WindRoseDataColl.Load(myNode,m_StabilityClassColl, m_WindSpeedColl);
			}
			SetChange(false);
		}

		/// <summary>
		/// Save data to node
		/// </summary>
		/// <param name="node">node</param>
		public void Save(XmlNode node)
		{
			XmlNode _node = node.OwnerDocument.CreateNode(XmlNodeType.Element,nodeKeyGeneral,String.Empty);

			Library.MyXml.SetAttribute(_node,attrKeyId,m_Id);
			Library.MyXml.SetAttribute(_node,attrKeyDirectionCount,m_DirectionCount);
			Library.MyXml.SetAttribute(_node,attrKeyDescription,m_Description);

			m_WindSpeedColl.Save(_node);
			m_StabilityClassColl.Save(_node);
			m_WindRoseDataColl.Save(_node);

			node.AppendChild(_node);
			SetChange(false);
		}


		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}
		
		private void windSpeedColl_OnAddOrRemoveWindSpeed(object sender)
		{
			AlignData();
		}

		private void stabilityClassColl_OnAddOrRemoveStabilityClass(object sender)
		{
			AlignData();
		}

		/// <summary>
		/// Creates default wind rose: stability classes - A, B, C, D, E; wind speed - 1,7; 5.0 and 11 m/s; direction count 8; all data values are zero.
		/// </summary>
		public static WindRose GetDefaultWindRose()
		{
			WindRose theWindRose = new WindRose {DirectionCount = 8,
				Description = "Standardní větrná růžice",
				StabilityClassColl =
				                     	{{1, 0}, {2, 1}, {3, 2}, {4, 3}, {5, 4}},
				WindSpeedColl = {1.7, 5, 11}
			};
			theWindRose.AlignData();

			return theWindRose;
		}

		internal WindSpeedColl GetStandardWindSpeedForMax(StabilityClass stabilityClass)
		{
			WindSpeedColl windSpeedColl = new WindSpeedColl();
			// For each class, lists the speeds searched for the maximum. The existing standard
			// speed object is reused where it falls in the range, which needs the speed order 1.7,
			// 5, 11.
			switch (stabilityClass.StabilityClassIndex)
			{
				case 0:
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[0], 1.5, 2.0, 0.1);
					break;
				case 1:
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[0], 1.5, 3.0, 0.1);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[1], 3.2, 5.0, 0.2);
					break;
				case 2:
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[0], 1.5, 3, 0.1);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[1], 3.2, 7.0, 0.2);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[2], 7.5, 15.0, 0.5);
					break;
				case 3:
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[0], 1.5, 3.0, 0.1);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[1], 3.2, 7.0, 0.2);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[2], 7.5, 15.0, 0.5);
					break;
				case 4:
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[0], 1.5, 3.0, 0.1);
					AddStandardWindSpeed(windSpeedColl,WindSpeedColl[1], 3.2, 5.0, 0.2);
					break;
			}
			return windSpeedColl;
		}

		private void AddStandardWindSpeed(WindSpeedColl windSpeedColl, WindSpeed existsWindSpeed, double speedStart, double speedStop, double speedStep)
		{
			// Number of points including both ends, for example (2.0-1.5)/0.1+1 = 6.
			// Convert.ToInt32 rounds, so a quotient like 4.9999 still gives 5.
			int count = Convert.ToInt32((speedStop - speedStart)/speedStep) + 1;
			for (int i = 0; i < count; i++) 
			{
				// Rounding to 8 places removes float drift, so for example 1.5+2*0.1 equals 1.7
				// exactly and matches the existing speed.
				double val = Math.Round(speedStart + i*speedStep,8);
				if( existsWindSpeed.Speed==val)
					windSpeedColl.Add(existsWindSpeed);
				else
					windSpeedColl.Add(val);

			}
		}
	}
}
