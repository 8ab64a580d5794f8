using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using GALMEZA.Symos97.Common;
using C1.C1Zip;

namespace GALMEZA.Symos97.Base
{
	//Kolekce Zdroju znecisteni
	public class PollutionSourceColl : MutableObjects, System.Collections.IEnumerable
	{
		// pripona XML souboru
		public const string FileExt = "psc";

		// filtr xml souboru kontroly
		public const string FileFilter = "Zdroje znečištění (*.psc)|*.psc";

		// pripona textoveho souboru
		public const string FileExtTxt = "txt";

		// filtr xml souboru kontroly
		public const string FileFilterTxt = "Textový soubor (*.txt)|*.txt";

		//Kolekce Zdroje znečištění uložené v hashtable
		private Hashtable	m_ItemColl = new Hashtable();

		//Struktura XML souboru
		private const string	docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?>" +
										  "<{0}></{0}>";

		//Kořenový element XML souboru s kolekci zdrojů znečištění
		private const string	nodeFile = "PollutionSourceColl";

		//Element XLM souboru z kolekci zdrojů znečištění a jmeno této kolekce
		private const string	nodeKeyGeneral = "PollutionSourceColl";

		//Inicializátor vlastností pouze pro dané zdroje znečištění
		PollutionSourceInitializer _PollutionSourceInitializer = new PollutionSourceInitializer();

		/// <summary>
		/// Konstruktor
		/// </summary>
		public PollutionSourceColl()
		{
		}

		/// <summary>
		/// Vytvoření a přidání nového zdroje znečištění do kolekce
		/// </summary>
		public PollutionSourcePoint AddPollutionSourcePoint()
		{
			//Vytvoření nového
			PollutionSourcePoint p = new PollutionSourcePoint();

			//Naplnění do inicializační třídy
			_PollutionSourceInitializer.Init(p);

			//Přidání do kolekce
			this.Add(p, true);
			// If the initialized Id already exists, Add throws after Init has run.
			return p;
		}

		/// <summary>
		/// Vytvoření a přidání nového zdroje znečištění do kolekce
		/// </summary>
		public PollutionSourceSquare AddPollutionSourceSquare()
		{
			//Vytvoření nového
			PollutionSourceSquare p = new PollutionSourceSquare();

			//Naplnění do inicializační třídy
			_PollutionSourceInitializer.Init(p);

			//Přidání do kolekce
			this.Add(p, true);
			return p;
		}

		/// <summary>
		/// Vytvoření a přidání nového zdroje znečištění do kolekce
		/// </summary>
		public PollutionSourceLine AddPollutionSourceLine()
		{
			//Vytvoření nového
			PollutionSourceLine p = new PollutionSourceLine();

			//Naplnění do inicializační třídy
			_PollutionSourceInitializer.Init(p);

			//Přidání do kolekce
			this.Add(p, true);
			return p;
		}

        /// <summary>
        /// Vytvoření a přidání nového zdroje znečištění do kolekce
        /// </summary>
        public PollutionSourceVolume AddPollutionSourceVolume()
        {
            //Vytvoření nového
            PollutionSourceVolume p = new PollutionSourceVolume();

            //Naplnění do inicializační třídy
            _PollutionSourceInitializer.Init(p);

            //Přidání do kolekce
            this.Add(p, true);
            return p;
        }
        
        /// <summary>
		/// Inicializátor vlastností při vkládání 
		/// </summary>
		public PollutionSourceInitializer PollutionSourceInitializer
		{
			// The new initializer applies to all later calls of the Add… factory methods.
			set{_PollutionSourceInitializer = value;}
			get{return _PollutionSourceInitializer;}
		}

		/// <summary>
		/// Zařazení dalsího elementu do pole
		/// </summary>
		/// <param name="item">Element</param>
		public void Add(PollutionSource item)
		{
			this.Add(item, true);
		}

		/// <summary>
		/// Zařazení elementu pokud nebude existovat(podle ID)
		/// </summary>
		/// <param name="item">Element</param>
		/// <returns>Vrací jestli se podařilo (true = ano)</returns>
		public bool AddOnlyMissing(PollutionSource item)
		{
			// A null item or an existing Id returns false and changes nothing. A successful add
			// does not mark the collection changed.
			if (item != null && !m_ItemColl.ContainsKey(item.Id))
			{
				this.Add(item, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Zrušení elementu z pole
		/// </summary>
		/// <param name="item">Element</param>
		public void Remove(PollutionSource item)
		{
			// An absent Id still marks the collection changed. A null item throws.
			m_ItemColl.Remove(item.Id);
			SetChange();
		}

		/// <summary>
		/// Vrácení elementu podle ID
		/// </summary>
		/// <param name="id">ID zdroje znečištění</param>
		/// <returns>Nalezený zdroj znečištění</returns>
		public PollutionSource this[string id]
		{
			// Returns null when the Id is absent.
			get{return m_ItemColl[id] as PollutionSource;}
		}

		/// <summary>
		/// Vrátí počet zdrojů znečištění
		/// </summary>
		public int Count
		{
			get{return m_ItemColl.Count;}
		}

		/// <summary>
		/// Vymění odkazy na skupinu zdrojů znečištění
		/// </summary>
		/// <param name="itemOld">Stará hodnota prvku</param>
		/// <param name="itemNew">Nová hodnota prvku</param>
		public void UpdateFor(PollutionSourceGroup itemOld, PollutionSourceGroup itemNew)
		{
			foreach (PollutionSource ps in m_ItemColl.Values)
			{
				// This compares references. Passing null as itemOld moves every source without a
				// group into itemNew.
				if (ps.PollutionSourceGroup == itemOld) 
				{
					ps.PollutionSourceGroup = itemNew;
				}
			}
		}

		/// <summary>
		/// Vymění odkazy na soustavu zdrojů znečištění
		/// </summary>
		/// <param name="itemOld">Stará hodnota prvku</param>
		/// <param name="itemNew">Nová hodnota prvku</param>
		public void UpdateFor(PollutionSourceCluster itemOld, PollutionSourceCluster itemNew)
		{
			foreach (PollutionSource ps in m_ItemColl.Values)
			{
				if (ps.PollutionSourceCluster == itemOld) 
				{
					ps.PollutionSourceCluster = itemNew;
				}
			}
		}

		/// <summary>
		/// Uložení do souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru, do kterého uložit</param>
		public void SaveTxt(string fileName)
		{
			//Kontrola parametru
			if (string.IsNullOrEmpty(fileName))
				throw new InvalidOperationException("Missing 'fileName'.");

			//Naplnění textu
			StringBuilder sb = new StringBuilder(65535);

			foreach (PollutionSource ps in this)
			{
				// Values are written with the invariant culture, so decimals use '.'. There is no
				// header line, and rows follow Hashtable order.
				sb.AppendFormat(NumberFormatInfo.InvariantInfo, "{0};{1};{2};{3}", ps.Number, ps.Location.X, ps.Location.Y, ps.Altitude);
				sb.AppendLine();
			}
			//Uložení jako text
			System.IO.File.WriteAllText(fileName, sb.ToString());
		}

		/// <summary>
		/// Uložení do souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru, do kterého uložit</param>
		public void SavePointParametersTxt(string fileName)
		{
			//Kontrola parametru
			if (string.IsNullOrEmpty(fileName))
				throw new InvalidOperationException("Missing 'fileName'.");

			//Naplnění textu
			StringBuilder sb = new StringBuilder(65535);
			// Point sources write 0 in the Y0 column. Only point and square sources are written.
			sb.AppendLine("Cislo;X;Y;Z;H;Vs;ts;d;w0;Alfa;Pd;Y0");

			foreach (PollutionSource ps in this)
			{
				if (ps is PollutionSourcePoint)
				{
					sb.AppendFormat(NumberFormatInfo.InvariantInfo, "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", ps.Number, ps.Location.X, ps.Location.Y, ps.Altitude,
						(ps as PollutionSourcePoint).H, (ps as PollutionSourcePoint).Vs, (ps as PollutionSourcePoint).ts, (ps as PollutionSourcePoint).d, (ps as PollutionSourcePoint).w0, (ps as PollutionSourcePoint).Alfa, (ps as PollutionSourcePoint).Pd, 0);
					sb.AppendLine();
				}
				if (ps is PollutionSourceSquare)
				{
					//Povrch = Y0 <==>> 0
					sb.AppendFormat(NumberFormatInfo.InvariantInfo, "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", ps.Number, ps.Location.X, ps.Location.Y, ps.Altitude,
						(ps as PollutionSourceSquare).H, (ps as PollutionSourceSquare).Vs, (ps as PollutionSourceSquare).ts, (ps as PollutionSourceSquare).d, (ps as PollutionSourceSquare).w0, (ps as PollutionSourceSquare).Alfa, (ps as PollutionSourceSquare).Pd, (ps as PollutionSourceSquare).Y0);
					//Vyvýšený == Y0 <<== 0
					sb.AppendLine();
				}
				
			}
			//Uložení jako text
			System.IO.File.WriteAllText(fileName, sb.ToString());
		}
		/// <summary>
		/// Uložení do souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru, do kterého uložit</param>
		public void SaveLineParametersTxt(string fileName)
		{
			//Kontrola parametru
			if (string.IsNullOrEmpty(fileName))
				throw new InvalidOperationException("Missing 'fileName'.");

			//Naplnění textu
			StringBuilder sb = new StringBuilder(65535);
			// The header ends with ';', but the rows have no trailing separator. Only line sources
			// are written.
			sb.AppendLine("Cislo;X;Y;Z;X1el;Y1el;X2el;Y2el;X0el;Z0el;Alfa;Pd;");

			foreach (PollutionSource ps in this)
			{
				if (ps is PollutionSourceLine)
				{
					//Povrch = Y0 <==>> 0
					sb.AppendFormat(NumberFormatInfo.InvariantInfo, 
						"{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", 
						ps.Number, ps.Location.X, ps.Location.Y, ps.Altitude,
						(ps as PollutionSourceLine).StartPoint.X, (ps as PollutionSourceLine).StartPoint.Y, 
						(ps as PollutionSourceLine).EndPoint.X, (ps as PollutionSourceLine).EndPoint.Y, 
						(ps as PollutionSourceLine).X0el, (ps as PollutionSourceLine).Z0el, 
						(ps as PollutionSourceLine).Alfa, (ps as PollutionSourceLine).Pd);
					//Vyvýšený == Y0 <<== 0
					sb.AppendLine();
				}
				
			}
			//Uložení jako text
			System.IO.File.WriteAllText(fileName, sb.ToString());
		}
		/// <summary>
		/// Uložení do souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru, do kterého uložit</param>
		/// <param name="isCompress">Komprimovat</param>
		public void Save(string fileName, bool isCompress)
		{
			// A null name throws NullReferenceException here, not the InvalidOperationException
			// below.
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			else
			{
				//Nacteni struktury souboru
				XmlDocument	doc = new XmlDocument();
				// The root element is named after nodeFile. The declared UNICODE encoding decides
				// how XmlDocument writes the file.
				doc.LoadXml(string.Format(PollutionSourceColl.docFile, PollutionSourceColl.nodeFile));		

				//Pomocne kolekce
				PollutionSourceGroupColl	pollutionSourceGroupColl  = new PollutionSourceGroupColl();
				PollutionSourceClusterColl	pollutionSourceClusterColl = new PollutionSourceClusterColl(); 
				PollutionSourceColl			pollutionSourceCollTMP = new PollutionSourceColl();

				//seskladani kolekci (prirazeni vsech ObjectType)
				foreach (PollutionSource ps in m_ItemColl.Values)
				{
					// A temporary collection is used so that only the groups and clusters
					// referenced by the sources are written beside them.
					pollutionSourceCollTMP.Add(ps);
					pollutionSourceGroupColl.AddOnlyMissing(ps.PollutionSourceGroup);
					pollutionSourceClusterColl.AddOnlyMissing(ps.PollutionSourceCluster);
				}

				//Naplneni daty
				pollutionSourceGroupColl.Save(doc.DocumentElement);
				pollutionSourceClusterColl.Save(doc.DocumentElement);
				pollutionSourceCollTMP.Save(doc.DocumentElement);
		
				//Uloz XML (volitelně komprimace)
				FileStream fs1 = new FileStream(fileName, FileMode.Create);
				if (isCompress)
				{
					C1ZStreamWriter zip = new C1ZStreamWriter(fs1);
					doc.Save(zip);
					zip.Close();
				}
				else
				{
					doc.Save(fs1);		
				}
				fs1.Close();
			}
		}


		/// <summary>
		/// Načtení souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru</param>
		/// <param name="pollutionSourceGroupColl">Seznam objektů pro dereference</param>
		/// <param name="pollutionSourceClusterColl">Seznam soustav pro dereference</param>
		public void Load(string fileName, PollutionSourceGroupColl pollutionSourceGroupColl, PollutionSourceClusterColl pollutionSourceClusterColl)
		{
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			XmlDocument doc = new XmlDocument();

			//Nacteni dat z XML
			FileStream fs1 = new FileStream(fileName, FileMode.Open, FileAccess.Read );
			doc.Load(fs1);
			fs1.Close();

			try
			{
                // Groups and clusters from the file are merged into the caller's collections.
                // Entries already there are kept.
                PollutionSourceGroupColl pollutionSourceGroupCollOLD = new PollutionSourceGroupColl();
                pollutionSourceGroupCollOLD.Load(doc.DocumentElement);
                foreach (PollutionSourceGroup psg in pollutionSourceGroupCollOLD)
                {
                    pollutionSourceGroupColl.AddOnlyMissing(psg);
                }

                PollutionSourceClusterColl pollutionSourceClusterCollOLD = new PollutionSourceClusterColl();
                pollutionSourceClusterCollOLD.Load(doc.DocumentElement);
                foreach (PollutionSourceCluster psg in pollutionSourceClusterCollOLD)
                {
                    pollutionSourceClusterColl.AddOnlyMissing(psg);
                }


				//Nacteni dat z XML
				PollutionSourceColl pollutionSourceColl = new PollutionSourceColl();

				// Sources are first read into a temporary collection, then merged. A source whose
				// Id already exists here is skipped, not replaced.
				pollutionSourceColl.Load(doc.DocumentElement, pollutionSourceGroupColl, pollutionSourceClusterColl);				

				if (pollutionSourceColl.Count > 0) 
				{
					//Zápis do existující kolekce
					foreach (PollutionSource ps in pollutionSourceColl)
					{
						AddOnlyMissing(ps);
					}
					SetChange();//stejne se ukládá při composesave bug
				}
			}
			catch 
			{
				throw; 
			}
			finally 
			{
                // This runs even when loading fails, so the collection is always marked changed.
                SetChange();
			}
		}
		/// <summary>
		/// Načtení zdrojů znečištění z textového souboru
		/// </summary>
		/// <param name="fileName">Jméno souboru</param>
		/// <param name="pollutionSourceClusterColl">Seznam soustav pro dereference</param>
		/// <param name="pollutionSourceGroupColl">Seznam skupin pro dereference</param>
		public void LoadV2003Point(string fileName, PollutionSourceClusterColl pollutionSourceClusterColl, PollutionSourceGroupColl pollutionSourceGroupColl)
		{
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			
			FileStream fs1 = null;
			StreamReader sr1 = null;

			int newItemCount = 0;

			double H=0;
			double d=0;
			try
			{
				// Open the file
				fs1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr1 = new StreamReader(fs1, Encoding.GetEncoding("Windows-1250"));

				//Nacteni dat z textu
				string line = sr1.ReadLine();
				
				while (line != null)
				{
					if (line.Length > 0)
					{
						//Popis je za ";" (atributy jsou před ním)
						string[] s1 = line.Split(new char[] { ';' }, 2);
						string description = s1.Length > 1 ? s1[1] : string.Empty;
						
						//Zpracování atributů
						string[] s2;
						if (s1.Length > 0) 
						{
							s2 = s1[0].Split(',');
						}
						else
						{
							s2 = string.Empty.Split(',');
						}

						//K dispozici je soutava
						if (s2.Length >= 7)
						{
							PollutionSource pollutionSourceNew = null;

							try 
							{
								string number = s2[0].Trim();
								// Round-tripping through int turns " 007" into "7". The lookup key
								// then matches the Number written by the other loaders. A
								// non-integer throws, and the catch below drops the line.
								number = Convert.ToInt32(number).ToString();

								// These are parsed with the invariant culture, so the decimal
								// separator must be '.'. The ',' is already taken as the field
								// separator.
								PointF location = new PointF(Convert.ToSingle(s2[1].Trim(), NumberFormatInfo.InvariantInfo), Convert.ToSingle(s2[2].Trim(), NumberFormatInfo.InvariantInfo));
								float altitude = Convert.ToSingle(s2[3].Trim(), NumberFormatInfo.InvariantInfo);

								int type = Convert.ToInt32(s2[4].Trim());
								string pollutionSourceClusterId = s2[5].Trim();

								//Kolekce skupin není v nastavení, doplnit s popiskem - aby se v tom odkazu vyznali
								string pollutionSourceGroupId = s2[6].Trim();
								PollutionSourceGroup pollutionSourceGroup;

								// Group id "0" means no group. An unknown group id creates a new
								// group, even if the line is dropped later because of a bad type
								// or a duplicate number.
								if (pollutionSourceGroupId != "0")
								{
									pollutionSourceGroup = pollutionSourceGroupColl[pollutionSourceGroupId];
									if (pollutionSourceGroup == null)
									{
										pollutionSourceGroup = pollutionSourceGroupColl.Add(pollutionSourceGroupId, string.Format("{0}; Automaticky vytvořena při importu zdrojů znečištění.", pollutionSourceGroupId));
									}							
								}
								else
								{
									pollutionSourceGroup = null;
								}

								//Podle typu se daný zdroj datového typu Line načte
								switch (type) 
								{
									case 1:
                                        // Every imported source gets H = 0 and d = 0. The cluster
                                        // is looked up by id as written, with no "0" handling.
                                        pollutionSourceNew = new PollutionSourcePoint(number, Convert.ToInt32(number), location, altitude, number, description, H, d, pollutionSourceClusterColl[pollutionSourceClusterId], pollutionSourceGroup);
										break;

									case 2:
                                        pollutionSourceNew = new PollutionSourceSquare(number, Convert.ToInt32(number), location, altitude, number, description, H, d, pollutionSourceClusterColl[pollutionSourceClusterId], pollutionSourceGroup);
										break;

									case 3:
                                        pollutionSourceNew = new PollutionSourceLine(number, Convert.ToInt32(number), location, altitude, number, description, H, d, pollutionSourceClusterColl[pollutionSourceClusterId], pollutionSourceGroup);
										break;
								}

								//Nakonec se pokusíme přidat, já takový vůbec nevěřím, že se to do pracovní kolekce dá přidat. :)
                                if (AddOnlyMissing(pollutionSourceNew))
								{
									newItemCount++;
								}
							}
							catch (Exception)
							{
								//Pokud je řádek chybný, nebude přidán. :)
							}
						}
					}
					line = sr1.ReadLine();
				}
			}
			catch 
			{
				throw; 
			}
			finally 
			{
				//Uzavření souborů (i když nebudou otevřeny)
				if (fs1 != null) fs1.Close();
				if (sr1 != null) sr1.Close();
			}

			// The collection is marked changed only when at least one new source was added.
			if (newItemCount > 0)
			{
				SetChange();
			}
		}

		/// <summary>
		/// Načtení popisu rozličných látek podle zadané hodnoty a jejich uložení v aktuální kolekci
		/// </summary>
		/// <param name="fileName">Název souboru</param>
		/// <param name="pollutionSourceWithComponentColl">Kolekce zdrojů s látkami</param>
		/// <param name="emissionComponent">Emisní látka</param>
		public void LoadV2003Description(string fileName, PollutionSourceWithComponentColl pollutionSourceWithComponentColl, EmissionComponent emissionComponent)
		{
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			
			FileStream fs1 = null;
			StreamReader sr1 = null;

			try
			{
				// Open the file
				fs1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr1 = new StreamReader(fs1, Encoding.GetEncoding("Windows-1250"));

				//Nacteni dat z textu
				string line = sr1.ReadLine();
				
				while (line != null)
				{
					if (line.Length > 0)
					{
						//Projdi komentar za ";" (atributy)
						string[] line2 = line.Split(';');
						
						//Zpracování atributů
						string[] line3 = (line2.Length > 0 ? line2[0] : string.Empty).Split(',');

						//Atributy OK
						if (line3.Length == 10)
						{
							try
							{
								string number = line3[0].Trim();
								number = Convert.ToInt32(number).ToString();

								PollutionSource ps = this[number];

								if (ps != null)
								{
									ps.LoadV2003Description(line3);
									double sig = Convert.ToDouble(line3[1].Trim(), NumberFormatInfo.InvariantInfo); 

									pollutionSourceWithComponentColl.AddOrReplace(ps, emissionComponent, sig);
								}
							}
							catch (Exception)
							{
							}
						}
					}
					line = sr1.ReadLine();
				}
			}
			catch 
			{
				throw; 
			}
			finally 
			{
				//Uzavření souborů (i když nebudou otevřeny)
				if (fs1 != null) fs1.Close();
				if (sr1 != null) sr1.Close();
			}

			// The collection is marked changed even when no line matched.
			SetChange();
		}
		/// <summary>
		/// Načtení popisu NOx podle zadané hodnoty a jejich uložení v aktuální kolekci
		/// </summary>
		/// <param name="fileName">Název souboru</param>
		/// <param name="pollutionSourceWithComponentColl">Kolekce zdrojů s látkami</param>
		/// <param name="emissionComponent">Emisní látka</param>
		public void LoadV2003DescriptionNOx(string fileName, PollutionSourceWithComponentColl pollutionSourceWithComponentColl, EmissionComponent emissionComponent)
		{
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}
			
			FileStream fs1 = null;
			StreamReader sr1 = null;

			try
			{
				// Open the file
				fs1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr1 = new StreamReader(fs1, Encoding.GetEncoding("Windows-1250"));


				//Nacteni dat z textu
				string line = sr1.ReadLine();
				
				while (line != null)
				{
					if (line.Length > 0)
					{
						//Projdi komentar za ";" (atributy)
						string[] line2 = line.Split(';');
						
						//Zpracování atributů
						string[] line3 = (line2.Length > 0 ? line2[0] : string.Empty).Split(',');

						//Atributy OK
						if (line3.Length == 11)
						{
							try
							{
								string number = line3[0].Trim();
								number = Convert.ToInt32(number).ToString();

								PollutionSource ps = this[number];

								if (ps != null)
								{
									ps.LoadV2003Description(line3);
									double sigNO2 = Convert.ToDouble(line3[1].Trim(), NumberFormatInfo.InvariantInfo); 
									double sigNO = Convert.ToDouble(line3[2].Trim(), NumberFormatInfo.InvariantInfo); 

									pollutionSourceWithComponentColl.AddOrReplace(ps, emissionComponent, sigNO2, sigNO);
								}
							}
							catch (Exception)
							{
							}
						}
					}
					line = sr1.ReadLine();
				}
			}
			catch 
			{
				throw; 
			}
			finally 
			{
				//Uzavření souborů (i když nebudou otevřeny)
				if (fs1 != null) fs1.Close();
				if (sr1 != null) sr1.Close();
			}

			SetChange();
		}

		/// <summary>
		/// Načtení popisu prášku podle zadané hodnoty a jejich uložení v aktuální kolekci
		/// </summary>
		/// <param name="fileName">Název souboru</param>
		/// <param name="pollutionSourceWithComponentColl">Kolekce zdrojů s látkami</param>
		/// <param name="emissionComponent">Emisní látka (prach)</param>
		/// <param name="dustGroupColl">Kolekce skupin prachu</param>
		public void LoadV2003Dust(string fileName, PollutionSourceWithComponentColl pollutionSourceWithComponentColl, EmissionComponent emissionComponent, DustGroupColl dustGroupColl)
		{
			if (fileName.Length == 0)
			{		
				throw new InvalidOperationException("Missing 'fileName'.");
			}

			// This is checked before the file is opened, so a wrong component type leaves
			// everything untouched.
			if (!(emissionComponent is EmissionComponentDust))
			{
				throw new ArgumentException("Zadaná veličina není třídy 'EmissionComponentDust' (prach)", "emissionComponent");
			}

			FileStream fs1 = null;
			StreamReader sr1 = null;

			try
			{
				// Open the file
				fs1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr1 = new StreamReader(fs1, Encoding.GetEncoding("Windows-1250"));

				//Nacteni dat z textu
				string line = sr1.ReadLine();
				
				while (line != null)
				{
					if (line.Length > 0)
					{
						//Projdi komentar za ";" (atributy)
						string[] line2 = line.Split(';');
						
						//Zpracování atributů
						string[] line3 = (line2.Length > 0 ? line2[0] : string.Empty).Split(',');

						//Atributy OK
						if (line3.Length >= 3)
						{
							try
							{
								string number = line3[0].Trim();
								number = Convert.ToInt32(number).ToString();

								PollutionSource ps = this[number];

								if (ps != null)
								{

									PollutionSourceWithComponentDust pswc = pollutionSourceWithComponentColl.GetFor(ps, emissionComponent) as PollutionSourceWithComponentDust;

									// Pokud polutant nemel atributy, tak se v tomto pripade uspese z tohoto souboru doplni :)
									if (pswc == null)
									{
										// A source with no record for the component gets one
										// created with value 0, which the dust data then fills. If
										// the record is not a dust record, the null access throws
										// and the catch drops the line.
										pswc = pollutionSourceWithComponentColl.Add(ps, emissionComponent, 0) as PollutionSourceWithComponentDust;
									}
									
									//Naplnit
									pswc.LoadV2003Dust(line3, dustGroupColl);
								}
							}
							catch (Exception)
							{
							}
						}
					}
					line = sr1.ReadLine();
				}
			}
			catch 
			{
				throw; 
			}
			finally 
			{
				//Uzavření souborů (i když nebudou otevřeny)
				if (fs1 != null) fs1.Close();
				if (sr1 != null) sr1.Close();
			}

			SetChange();
		}
		
		/// <summary>
		/// Funkce vrací pole pro povolené zdroje znečištění.
		/// </summary>
		/// <returns></returns>
		public PollutionSourceColl GetEnabledItems()
		{
			PollutionSourceColl collection = new PollutionSourceColl();
			
			foreach (PollutionSource item in m_ItemColl.Values)
			{
				if (item.Enabled)
				{
					// The same instances are shared, not copied. The new collection also
					// subscribes to their change events.
					collection.Add(item, false);
				}
			}
			return collection;
		}

		/// <summary>
		/// Funkce vrací pole zdrojů znečištění seřazené podle zadaného porovnání.
		/// </summary>
		/// <returns></returns>
		public Array GetAsSortedArray(IComparer comparer, PollutionSourceSortOrderEnum order)
		{
			// Descending is the ascending sort reversed. Array.Sort is not stable, so equal items
			// may come out in any order. With None, the order is the Hashtable's, which is
			// unspecified.
			PollutionSource[] collection = new PollutionSource[this.m_ItemColl.Count];
			
			this.m_ItemColl.Values.CopyTo(collection, 0);

			switch (order) 
			{
				case PollutionSourceSortOrderEnum.Ascending:
					Array.Sort(collection, comparer);
					break;

				case PollutionSourceSortOrderEnum.Descending:
					Array.Sort(collection, comparer);
					Array.Reverse(collection);
					break;

				case PollutionSourceSortOrderEnum.None:
					
					break;
			}

			return collection;
		}

		//Spočítá to, co se po kázdý krok nemění
		/// <summary>
		/// Předpočítání verzí, které se nemenní s krokem po větrné růžici
		/// </summary>
		/// <param name="project">Projekt - od něj se odvijí meodika a všechny konstanty</param>
		/// <param name="windRose">Větrná růžice</param>
		/// <param name="emissionComponent">Emisní látka - k ní jsou dodatečné informace v ZZ</param>
		public void InitializeCalculator(Project project, WindRose windRose, EmissionComponent emissionComponent)
		{
			// Sources are collected first because a Hashtable cannot be changed while it is being
			// enumerated. Sources with no calculator are removed from this collection for good,
			// without marking a change.
			System.Collections.ArrayList psToRemove = new System.Collections.ArrayList();
			foreach (PollutionSource ps in m_ItemColl.Values)
			{
				// Prepocet se spustit, pokud zdroj znecisteni umi danou latku
				ps.InitializeCalculator(project, windRose, emissionComponent);

				if (ps.Calculator == null)
				{
					//Pokud nemůže spočítat pro danou látku, tak se má odebrat uživateli ze seznamu, ale to by vyžadovalo: "necistota = 0?"
					psToRemove.Add(ps);
                    
					
				}
			}
            
			//Odebrat tam kde nepočítají.
			foreach (PollutionSource ps in psToRemove)
			{
				this.m_ItemColl.Remove(ps.Id);
			}
		}

		public void DisposeCalculator()
		{
			//Odebrat interní sdílenou kolekci calculátorů - spočítaných po větru 
			foreach (object ps in m_ItemColl.Values)
			{
				((PollutionSource)ps).DisposeCalculator();
			}
		}

		//Prepocita dle meteos
		/// <summary>
		/// Výpočet pro nový směr větru - uloží se v dané instanci Calculatoru - pouze nastavení směru větru a natočení - počítá kazdý zdroj  
		/// </summary>
		public void ChangeAngle(double angle)
		{
			// InitializeCalculator must run first. It removes every source left without a
			// Calculator, so each remaining source has one here.
			foreach (object ps in m_ItemColl.Values)
			{
				((PollutionSource)ps).Calculator.ChangeAngle(angle);
			}
		}

		//Prepocita dle meteos
		/// <summary>
		/// Výpočet pro novou střední rychlost větru
		/// </summary>
		/// <param name="windSpeed">Střední rychlost větru z větrné růžice</param>
		public virtual void ChangeWindSpeed(WindSpeed windSpeed)
		{
			try
			{
				foreach (object ps in m_ItemColl.Values)
				{
					((PollutionSource)ps).Calculator.ChangeWindSpeed(windSpeed);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		//Prepocita dle meteos
		/// <summary>
		/// Výpočet pro novou třídu stability
		/// </summary>
		/// <param name="stabilityClass">Třída stability</param>
		public virtual void ChangeStabilityClass(StabilityClass stabilityClass)
		{
			try
			{
				foreach (object ps in m_ItemColl.Values)
				{
					((PollutionSource)ps).Calculator.ChangeStabilityClass(stabilityClass);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Vrací nejvyšší číslo ze všech zdrojů znečištění v kolekci.
		/// </summary>
		/// <returns>Čislo</returns>
		public int GetMaxNumber()
		{
			// An empty collection, or one with no positive numbers, returns 0.
			int number = 0;

			foreach (PollutionSource item in m_ItemColl.Values)
			{
				if (item.Number > number)
				{
					number = item.Number;
				}
			}
			return number;
		}

		/// <summary>
		/// Zařazení dalšího elementu do pole
		/// </summary>
		/// <param name="item">Element</param>
		private void Add(PollutionSource item, bool isSetChange)
		{
			// Hashtable.Add throws ArgumentException on a duplicate Id, and a null item throws
			// before anything is stored. Each successful add subscribes this collection to the
			// item's change event.
			m_ItemColl.Add(item.Id, item);

			item.OnObjectChanged += new ObjectChangedCallBack(item_OnObjectChanged);

			if (isSetChange) 
			{
				SetChange();		
			}
		}

		/// <summary>
		/// Vytvoření nové instance odpovídající tagu XML souboru při načítání
		/// </summary>
		/// <param name="node">Daný tag</param>
		/// <returns>Příslušná instance</returns>
		private PollutionSource InstanceFactory(XmlNode node)
		{
			PollutionSource pollutionSource;

			if (node.Name == "PollutionSourcePoint")
			{
				pollutionSource = new PollutionSourcePoint();	
			}
			else if (node.Name == "PollutionSourceLine")
			{
				pollutionSource = new PollutionSourceLine();	
			}
			else if (node.Name == "PollutionSourceSquare")
			{
				pollutionSource = new PollutionSourceSquare();	
			}
            else if (node.Name == "PollutionSourceVolume")
            {
                pollutionSource = new PollutionSourceVolume();
            }
            else
			{
				pollutionSource = null;	
			}
			return pollutionSource;
		}

		/// <summary>
		/// Načtení dat z node XML souboru
		/// </summary>
		/// <param name="node">Node, ze kterého načítat</param>
		/// <param name="pollutionSourceGroupColl">Kolekce Skupin</param>
		/// <param name="pollutionSourceClusterColl">Kolekce soustav</param>
		public void Load(XmlNode node, PollutionSourceGroupColl pollutionSourceGroupColl, PollutionSourceClusterColl pollutionSourceClusterColl)
		{
			// The name of each wrapper's first child element picks the concrete type. Unknown
			// names and empty wrappers are skipped. Existing items are not cleared, so a duplicate
			// Id throws.
			foreach (XmlNode childNode in XmlPersistency.GetNodeListForArrayList(node.SelectSingleNode(nodeKeyGeneral)))
			{
				if (childNode.ChildNodes.Count > 0) 
				{
					PollutionSource pollutionSource = InstanceFactory(childNode.ChildNodes[0]);
					if (pollutionSource != null) 
					{
						pollutionSource.Load(childNode, pollutionSourceClusterColl, pollutionSourceGroupColl);
						Add(pollutionSource, false);
					}
				}
			}
			// A fresh load counts as unchanged, even though Add subscribed the events.
			SetChange(false);
		}

		/// <summary>
		/// Uložení dat do node XML souboru
		/// </summary>
		/// <param name="node">Node, do kterého ukládat</param>
		public void Save(XmlNode node)
		{
			// Saving clears the change flag of this collection.
			XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ItemColl);
			SetChange(false);
		}

		/// <summary>
		/// Vrací Enumerator pro průchod kolekcí
		/// </summary>
		/// <returns>Vrací Enumarator</returns>
		public System.Collections.IEnumerator GetEnumerator() 
		{
			// The collection must not be changed while this enumerator is in use, or MoveNext
			// throws.
			return m_ItemColl.Values.GetEnumerator();
		}

		/// <summary>
		/// Provede Change kolekce při jakékoli změně nějaké položky
		/// </summary>
		/// <param name="sender"></param>
		private void item_OnObjectChanged(object sender)
		{
			SetChange();
		}
	}
}
