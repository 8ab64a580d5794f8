using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{	
	#region ReferencePointColl : IXmlPersistency, IEnumerable
	//***************************************************************************************************
	/// <summary>
	/// Kolekce referenčních bodů
	/// </summary>
	//***************************************************************************************************
	public class ReferencePointColl : MutableObjects, IXmlPersistency, IEnumerable
	{

        #region === CONSTS ====
        private const string nodeKeyGeneral = "ReferencePointColl";
		private const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
		private const string nodeFile = "ReferencePoint";
        #endregion
        #region === VARIABLES ===

        private ArrayList m_ItemColl = new ArrayList();
		#endregion
		#region === CONSTRUCTORS ===
        public ReferencePointColl()
        { }
        #endregion
        #region === METHODS ===
        //**************************************************************
        /// <summary>
        /// Vytvoří "default" položku v kolekci a vrátí ji
        /// </summary>
		/// <returns></returns>
        //**************************************************************
        public ReferencePoint Add()
		{
			ReferencePoint item = new ReferencePoint();
			Add(item, true);
			return item;
		}
		//**************************************************************
		/// <summary>
		/// Přidá do kolekce
		/// </summary>
		/// <param name="item"></param>
		//**************************************************************
		public void Add(ReferencePoint item)
		{
			Add(item, true);
		}
		//**************************************************************
		/// <summary>
		/// Vyřadí položku z kolekce
		/// </summary>
		/// <param name="item"></param>
		//**************************************************************
		public void Remove(ReferencePoint item)
		{
			m_ItemColl.Remove(item);
			SetChange();
		}
		//**************************************************************
		/// <summary>
		/// Vyprázdní kolekci
		/// </summary>
		//**************************************************************
		public void Clear()
		{
			m_ItemColl.Clear();
			SetChange();
		}
		#region INDEXER and PROPERTIES

		public ReferencePoint this[int index]
		{
			get { return m_ItemColl[index] as ReferencePoint; }
			set { m_ItemColl[index] = value; }
		}
		//**************************************************************
		/// <summary>
		/// Najde ID a vrátí odpovedající item, pokud existuje, jinak NULL
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		//**************************************************************
		public ReferencePoint GetFor(string id)
		{
			// This is a linear scan that returns the first match by Id.
			foreach (ReferencePoint item in m_ItemColl)
			{
				if (item.Id == id) return item;
			}
			return null;
		}
        //**************************************************************
        public int Count
        {
            get { return m_ItemColl.Count; }
        }

		#endregion
        //**************************************************************
        /// <summary>
        ///  Vrátí první položku nebo null v případě, že je kolekce prázdná
        /// </summary>
        /// <returns></returns>
        //**************************************************************
        public ReferencePoint GetFirst()
		{
			// The first item in insertion order, or null when the collection is empty.
			return (m_ItemColl.Count > 0)  ? (m_ItemColl[0] as ReferencePoint) : null;
		}
        //**************************************************************
        /// <summary>
		/// Přidá referenční body automaticky
        /// </summary>
        /// <param name="basePoint">Počáteční bod od kterého se má začít generovat</param>
        /// <param name="countX">Počet generovaných bodů v ose X</param>
        /// <param name="countY">Počet generovaných bodů v ose Y</param>
        /// <param name="stepX">Krok (v metrech) pro osu X</param>
        /// <param name="stepY">Krok (v metrech) pro osu Y</param>
        /// <param name="altitude">Výše bodu [m]</param>
        /// <param name="heightAboveGround">Výška bodu nad terénem [m]</param>
        /// <param name="startId">Počáteční ID bodu</param>
        /// <param name="stepId">Krok pro generování ID bodu</param>
		/// <param name="delData">Smazat data v kolekci před generováním?</param>
		/// <param name="enabled">Počáteční stav enabled</param>
        //**************************************************************
        public void AddByGenerator(PointF basePoint, int countX, int countY, 
			float stepX, float stepY, float altitude, float heightAboveGround,
			int startId, int stepId, bool delData, bool enabled)
		{
			int id = startId;
			bool set = false;

			if (delData)
				Clear();

			// Points are numbered row by row, with X varying fastest. Example: base (100, 200),
			// countX 3, stepX 50, startId 1, stepId 1. The first row is Ids 1–3 at X = 100, 150,
			// 200, Y = 200. The second row, at Y = 200 + stepY, starts at Id 4.
			for (int y = 0; y < countY; y++)
			{
				float py = basePoint.Y + stepY * y;
				for (int x = 0; x < countX; x++)
				{
					float px = basePoint.X + stepX * x;
					ReferencePoint item = new ReferencePoint(id, new PointF(px, py),
						altitude, heightAboveGround, enabled);
					id += stepId;
					// When delData is true the collection was just cleared, so the duplicate check
					// is skipped. Generated points are then not tested against each other; a
					// stepId of 0 yields equal Ids.
					if (Add(item, false, !delData)) 
						set = true;
				}
			}
			// The change is raised once for the whole batch, and only if at least one point was
			// added. Clear has already raised its own change.
			if (set) SetChange();
		}

        //**************************************************************
        /// <summary>
		/// Přidá reference body z pole (z grafu), s automatickým číslováním
        /// </summary>
        /// <param name="points">Reference body</param>
        /// <param name="altitude">Výše bodu [m]</param>
        /// <param name="heightAboveGround">Výška bodu nad terénem [m]</param>
        /// <param name="startId">Počáteční ID bodu</param>
		/// <param name="stepId">Krok pro generování ID bodu</param>
		/// <param name="clearData">Vyčistit data před naplněním</param>
		/// <param name="enabled">Počáteční stav položky - aktivní</param>
		/// <returns></returns>
        //**************************************************************
		public ReferencePointColl AddByArray(PointF[] points,
			float altitude, float heightAboveGround,
			int startId, int stepId, bool clearData, bool enabled)
		{
			// The returned collection holds only the points actually added here. They are the same
			// instances, not copies.
			ReferencePointColl list = new ReferencePointColl();
			int id = startId;
			bool set = false;

			if (clearData)
				Clear();

			foreach (PointF pt in points)
			{
				ReferencePoint item = new ReferencePoint(id, pt,
					altitude, heightAboveGround, enabled);
				id += stepId;
				if (Add(item, false, !clearData))
				{
					set = true;
					list.Add(item, false);
				}
			}
			if (set) SetChange();
			return list;
		}
        //**************************************************************
		public void ImportFromFile(string fileName)
		{
			if (fileName.Length == 0)
				throw new InvalidOperationException("Missing 'fileName'.");

			// Podle extension detekuj typ souboru - zda nativní nebo starý formát
			if (Path.GetExtension(fileName) == ".rpc")
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities named in the file are not fetched
				// while loading.
				doc.XmlResolver = null;
				FileStream s = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				doc.Load(s);
				s.Close();
				try
				{
					Load(doc.DocumentElement);
				}
				catch { throw; }
				finally 
				{ 
					// This runs even when Load throws. Load calls SetChange(false) on success, so
					// this line marks the collection changed either way. Points read before a
					// failure stay in the collection, because Load appends and never clears.
					SetChange(); 
				}
			}
			else
			{
				LoadV2003(fileName);
			}
		}
        //**************************************************************
        /// <summary>
        /// Naimportuje soubor v starém formátu -- verze pro soubory pocházející ne vl. uživatele
        /// </summary>
        /// <param name="fileName">Soubor pro načtení</param>
        //**************************************************************
        public void LoadV2003V1(string fileName)
		{
            if (fileName.Length == 0)
                throw new InvalidOperationException("Missing 'fileName'.");

			try
			{
				StreamReader sr = File.OpenText(fileName);
				string line;
				char[] delimiters = ",".ToCharArray();
				string[] lineValues;
				bool isSetChange = false;
				while ((line = sr.ReadLine()) != null)
				{
					// Komentář začíná středníkem
					if (line.IndexOf(';') != -1)
						line = line.Substring(0, line.IndexOf(';'));
					lineValues = line.Split(delimiters);
					// Musí mít 5ti prvkové pole (NumberGeneric, X, Y, AzimutDistance, AltitudeDistance)
					if (lineValues.Length == 5)
					{
						ReferencePoint item = new ReferencePoint();
						item.Number = Convert.ToInt32(lineValues[0]);
						item.Location = new PointF(Convert.ToSingle(lineValues[1], NumberFormatInfo.InvariantInfo),
							Convert.ToSingle(lineValues[2], NumberFormatInfo.InvariantInfo));
						item.Altitude = Convert.ToSingle(lineValues[3], NumberFormatInfo.InvariantInfo);
						item.HeightAboveGround = Convert.ToSingle(lineValues[4], NumberFormatInfo.InvariantInfo);
						if (!IsRefPointIn(item))
						{
							Add(item, false);
							isSetChange = true;
						}
					}
				}
				if (isSetChange)
                    SetChange();
                sr.Close();
			}
            catch (Exception e)
            {
                throw e; 
            }
        }
        //**************************************************************
		/// <summary>
        /// Naimportuje soubor v nové formátu verze V2003.1 pro soubory pocházející od uživatele
        /// </summary>
        /// <param name="fileName">Soubor pro načtení</param>
        //**************************************************************
		public void LoadV2003(string fileName)
		{
            if (fileName.Length == 0)
                throw new InvalidOperationException("Missing 'fileName'.");
            int line = 0;
			try
			{
				bool isSetChange = false;
				char[] delimiters = new char[] { ',', ';', '#' };


				foreach (string sourceLine in File.ReadAllLines(fileName))
				{
					line++;

					// The appended ';' means an empty line becomes ";" and is skipped as a
					// comment. Example: "5, 100.5, 200 # note" splits into "5", " 100.5", " 200 ",
					// " note". That gives four fields, so altitude and height keep their defaults.
					string l = sourceLine.Trim() + ";"; // Kvuli komentari na konci radku, abych se dostal k alespon nejakemu separatoru

					// Komentář začíná na začátku řádku
					if (l.StartsWith(";") || l.StartsWith("#") || l.StartsWith("/"))
						continue; // preskoc radek

					// ',', ';' and '#' all separate fields, so a '#' inside a line starts a new
					// field, not a comment. Convert.ToSingle accepts the leading and trailing
					// spaces that survive the split.
					string[] lineValues = l.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

					if (lineValues.Length < 3)
						continue; // preskoc radek

					// Musí mít min. 3te prvkové pole (NumberGeneric, X, Y, AzimutDistance, AltitudeDistance)
					ReferencePoint item = new ReferencePoint()
					{
						Number = Convert.ToInt32(lineValues[0]),
						Location = new PointF(Convert.ToSingle(lineValues[1], NumberFormatInfo.InvariantInfo),
						Convert.ToSingle(lineValues[2], NumberFormatInfo.InvariantInfo))
					};
					if (IsRefPointIn(item))
						continue;

					// Altitude and HeightAboveGround are read only when at least five fields
					// exist. Any fields beyond the fifth are ignored.
					if (lineValues.Length >= 5)
					{
						item.Altitude = Convert.ToSingle(lineValues[3], NumberFormatInfo.InvariantInfo);
						item.HeightAboveGround = Convert.ToSingle(lineValues[4], NumberFormatInfo.InvariantInfo);
					}
					Add(item, false);
					isSetChange = true;
				}
				if (isSetChange)
					SetChange();
			}
			catch (Exception e)
			{
				// Non-header errors are wrapped with the 1-based line number of the failing line.
				// A line count of 0 means the failure happened before any line was processed, for
				// example while opening the file.
				if (line > 0)
					throw new Exception(string.Format("Chyba na rádku {0} ", line), e);
				else
					throw e;
			}
		}
        //**************************************************************
        /// <summary>
        /// Vrátí kolekci obsahující pouze EnabledRefPoint
        /// </summary>
        /// <returns></returns>
        //**************************************************************
        public ReferencePointColl GetEnabledItems()
		{
			ReferencePointColl result = new ReferencePointColl();
			foreach (ReferencePoint item in m_ItemColl)
			{
				if (item.Enabled)
					result.Add(item, false, false);
			}
			return result;
		}
        //**************************************************************
        /// <summary>
        /// Inicializuje Calculator
        /// </summary>
        /// <param name="isDay">Den, noc</param>
        //**************************************************************
        public void InitializeCalculator(SimulationResult simulationResult, bool isDay)
        {
            foreach (ReferencePoint item in m_ItemColl)
            {
                item.InitializeCalculator(simulationResult, isDay);
            }
        }
        //**************************************************************
        /// <summary>
        /// Uvolní Calculator
        /// </summary>
        //**************************************************************
        public void DisposeCalculator()
        {
            foreach (ReferencePoint item in m_ItemColl)
            {
                item.DisposeCalculator(); 
            }
        }
        //**************************************************************
        /// <summary>
        /// Vyčistí data Calculatoru
        /// </summary>
        //**************************************************************
        public void ClearCalculator()
        {
            foreach (ReferencePoint item in m_ItemColl)
            {
                item.Calculator.Clear();
            }
        }

		//**************************************************************
		/// <summary>
		/// Najde maximální hodnotu čísla bodu
		/// </summary>
		/// <returns></returns>
		//**************************************************************
		public int GetMaxNumber()
		{
			// Starting at 0 means an empty collection, or one with only non-positive numbers,
			// returns 0. This compares Number, not the Id used for duplicate checks.
			int maxid = 0;
			foreach (ReferencePoint item in m_ItemColl)
			{
				if (item.Number > maxid)
					maxid = item.Number;
			}
			return maxid;
		}
		//**************************************************************
		private void Add(ReferencePoint item, bool isSetChange)
		{
			Add(item, isSetChange, true);
		}
        //**************************************************************
        /// <summary>
        /// Přidá položku do kolekce, pokud už v ní není
        /// </summary>
        /// <param name="item">Přidávaný refereční bod</param>
		/// <param name="isSetChange">Nastavit změnu?</param>
		/// <param name="isRefPointIn">Nejdřív zkontrolovat jestli už nahodou daný RefPoint neexistuje?</param>
		/// <returns>Byl bod přidán do kolekce?</returns>
        //**************************************************************
        private bool Add(ReferencePoint item, bool isSetChange, bool isRefPointIn)
		{
			// Duplicates are detected by Id only. Passing isRefPointIn = false skips the check,
			// and then equal Ids can coexist.
			if (!isRefPointIn || !IsRefPointIn(item))
			{
				m_ItemColl.Add(item);
				// Subscribing here makes a later edit to a contained point mark this collection
				// changed. This applies to every collection an item is added to, including the
				// results of GetEnabledItems and AddByArray.
				item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);
				if (isSetChange) 
					SetChange();
				return true;
			}
			else
				return false;
		}
        //**************************************************************
        /// <summary>
        /// Zkontroluje, není-li již položka v kolekci bodů
        /// </summary>
        /// <param name="refPoint">Referenční bod pro kontrolu</param>
        /// <returns>Je-li již v seznamu TRUE</returns>
        //**************************************************************
        private bool IsRefPointIn(ReferencePoint refPoint)
		{
			bool result = false;
			foreach (ReferencePoint item in m_ItemColl)
			{
				if (item.Id == refPoint.Id)
				{
					result = true;
					break;
				}
			}
			return result;
		}
        //**************************************************************
        #endregion

        #region IEnumerable Members
        //**************************************************************
        public IEnumerator GetEnumerator()
        {
            return m_ItemColl.GetEnumerator();
        }
        #endregion
        #region IXmlPersistency Members
        //**************************************************************
        /// <summary>
        /// Načte objekt podle daného uzlu XML dokumentu
        /// </summary>
        /// <param name="node">Uzel pro načtení</param>
        //**************************************************************
        public void Load(XmlNode node)
		{
			// Points are appended to the current contents, and ones whose Id is already present
			// are skipped.
			XmlNodeList nodeList = XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral));
			foreach (XmlNode nodeItem in nodeList)
			{
				ReferencePoint item = new ReferencePoint();
				item.Load(nodeItem);
				Add(item, false);
			}
            SetChange(false);
		}
        //**************************************************************
        /// <summary>
        /// Uloží objekt do zadaného uzlu XML dokumentu
        /// </summary>
        /// <param name="node">Uzel pro uložení</param>
        //**************************************************************
        public void Save(XmlNode node)
		{
			XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
            SetChange(false);
        }
        //**************************************************************
        /// <summary>
        /// Uloží objekt do XML souboru
        /// </summary>
        /// <param name="fileName">Název nového souboru</param>
        //**************************************************************
        public void Save(string fileName)
		{
			if (String.IsNullOrEmpty(fileName))
				throw new InvalidOperationException("Missing 'fileName'.");

			// Save(node) resets the changed flag. The flag is restored afterwards, so writing this
			// file does not by itself count as saving pending changes.
			bool ischanged = IsChanged;
			XmlDocument document = new XmlDocument();
			// The root element is named after nodeFile, and Save(node) puts the nodeKeyGeneral
			// list under it. Load looks for that same child, so files written here load back
			// through ImportFromFile.
			document.LoadXml(string.Format(docFile, nodeFile));
			Save(document.DocumentElement);
			FileStream s = new FileStream(fileName, FileMode.Create);
			document.Save(s);
			s.Close();
			if (ischanged) SetChange();
		}
        //**************************************************************
		public void SaveTxt(string fileName)
		{
			if (String.IsNullOrEmpty(fileName))
				throw new InvalidOperationException("Missing 'fileName'.");

			// The capacity is only an initial size. The builder grows as needed.
			StringBuilder st = new StringBuilder(65535);
			foreach(ReferencePoint refpoint in this)
			{
				// Fields are separated by ';' and numbers use invariant formatting with '.' as the
				// decimal point. This matches what LoadV2003 parses.
				st.AppendFormat(NumberFormatInfo.InvariantInfo, 
					"{0};{1};{2};{3};{4}", 
					refpoint.Number,refpoint.Location.X, refpoint.Location.Y,
					refpoint.Altitude, refpoint.HeightAboveGround
				);
				st.AppendLine();
			}
			File.WriteAllText(fileName, st.ToString());

		}
		#endregion
        //**************************************************************
        #region === EVENTS ===
        private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}
		#endregion
	}
	#endregion
}
