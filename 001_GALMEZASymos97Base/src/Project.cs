/*
 * Holds one project: its description, simulation parameters, situation map and the collections of
 * wind roses, dust groups, reference points, source groups and clusters, emission components,
 * pollution sources, hypsography bases and source–component links. The constructor subscribes to
 * every child's change event, and IsChanged also checks each child's own flag, so an edit anywhere
 * marks the project changed until Load or SaveAs clears it. Load and SaveAs hand the root XML
 * element to each child in a fixed order. The Remove overloads cascade removals or clear
 * references in dependent collections before raising their events, and the Calc methods solve one
 * flow formula for each of its three variables.
 */
using GALMEZA.Library;
using GALMEZA.Symos97.Common;
using C1.C1Zip;
using System;
using System.IO;
using System.Xml;

namespace GALMEZA.Symos97.Base
{
    public class Project : MutableObjects
    {
        public const string DefaultDateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public const float MinAltitude = -100.0f;
        public const float MaxAltitude = 9000.0f;

        /// <summary>
        /// Standard atmospheric pressure in pascals; Pressure starts here, so the factor Pressure /
        /// PressureDefault in the Calc methods is 1 by default.
        /// </summary>
        public const double PressureDefault = 101325.0;

        public const string ProjectExt = "s97";
        public const string ProjectFileFilter = "Projekt Symos'97 (*.s97)|*.s97";

        public const string ProjectExtXml = "xml";
        public const string ProjectFileFilterXml = "Soubor Xml (*.xml)|*.xml";

        #region Delegates

        public delegate void WindRoseChangedCallBack(object sender, WindRose windRose);
        public delegate void WindRoseRemovedCallBack(object sender, WindRose windRose);

        public delegate void DustGroupRemovedCallBack(object sender, DustGroup dustGroup);

        public delegate void PollutionSourceGroupRemovedCallBack(object sender, PollutionSourceGroup pollutionSourceGroup);
        public delegate void PollutionSourceClusterRemovedCallBack(object sender, PollutionSourceCluster pollutionSourceCluster);

        public delegate void PollutionSourceGroupCollChangedCallBack(object sender, PollutionSourceGroupColl pollutionSourceGroupColl);
        public delegate void PollutionSourceClusterCollChangedCallBack(object sender, PollutionSourceClusterColl pollutionSourceClusterColl);
        public delegate void DustGroupCollChangedCallBack(object sender, DustGroupColl dustGroupColl);

        public delegate void PollutionSourceGroupChangedCallBack(object sender, PollutionSourceGroup pollutionSourceGroup);
        public delegate void PollutionSourceClusterChangedCallBack(object sender, PollutionSourceCluster pollutionSourceCluster);

        #endregion Delegates

        #region Events

        public event WindRoseRemovedCallBack OnWindRoseRemoved;
        public event WindRoseChangedCallBack OnWindRoseChanged;

        public event DustGroupRemovedCallBack OnDustGroupRemoved;

        public event PollutionSourceGroupRemovedCallBack OnPollutionSourceGroupRemoved;
        public event PollutionSourceClusterRemovedCallBack OnPollutionSourceClusterRemoved;

        public event PollutionSourceGroupCollChangedCallBack OnPollutionSourceGroupCollChanged;
        public event PollutionSourceClusterCollChangedCallBack OnPollutionSourceClusterCollChanged;
        public event DustGroupCollChangedCallBack OnDustGroupCollChanged;

        public event PollutionSourceGroupChangedCallBack OnPollutionSourceGroupChanged;
        public event PollutionSourceClusterChangedCallBack OnPollutionSourceClusterChanged;

        #endregion Events

        /// <summary>
        /// The placeholder {0} appears twice, so string.Format puts nodeProject into both the start
        /// and the end tag of the empty root.
        /// </summary>
        private const string docProject = @"<?xml version=""1.0"" encoding=""UNICODE""?><{0}></{0}>";

        private const string nodeProject = "Symos97Project";

        /// <summary>
        /// A new GUID per instance; Load does not replace it, so a reloaded project gets a
        /// different Id.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private string m_FileName = string.Empty;

        private ProjectDescription m_ProjectDescription = new ProjectDescription();
        private WindRoseColl m_WindRoseColl = new WindRoseColl();
        private DustGroupColl m_DustGroupColl = new DustGroupColl();
        private ReferencePointColl m_ReferencePointColl = new ReferencePointColl();
        private PollutionSourceGroupColl m_PollutionSourceGroupColl = new PollutionSourceGroupColl();
        private PollutionSourceClusterColl m_PollutionSourceClusterColl = new PollutionSourceClusterColl();
        private EmissionComponentColl m_EmissionComponentColl = new EmissionComponentColl();
        private PollutionSourceColl m_PollutionSourceColl = new PollutionSourceColl();
        private HypsographyBaseColl m_HypsographyBaseColl = new HypsographyBaseColl();
        private PollutionSourceWithComponentColl m_PollutionSourceWithComponentColl = new PollutionSourceWithComponentColl();
        private SimulationResultColl m_SimulationResultColl = new SimulationResultColl();
        private SimulationParameters m_SimulationParameters = new SimulationParameters();
        private SituationMap m_SituationMap = new SituationMap();

        /// <summary>
        /// Not created here; it stays null until set through BackgroudWorker.
        /// </summary>
        private SYMOSBackgroudWorker m_SYMOSBackgroudWorker = null;

        private double m_Pressure = Project.PressureDefault;

        #region Contructor

        public Project()
        {
            m_ProjectDescription.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_WindRoseColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_DustGroupColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_ReferencePointColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_PollutionSourceGroupColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_PollutionSourceClusterColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_EmissionComponentColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_PollutionSourceColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_HypsographyBaseColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_PollutionSourceWithComponentColl.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_SimulationParameters.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
            m_SituationMap.OnObjectChanged += new ObjectChangedCallBack(SomeObject_OnObjectChanged);
        }

        #endregion Contructor

        #region Methods

        private void SomeObject_OnObjectChanged(object sender)
        {
            this.SetChange(true);
        }

        /// <summary>
        /// True if the project's own flag or any child's flag is set, so a child change counts even
        /// when its event was not seen.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return base.IsChanged          ||
                       m_ProjectDescription.IsChanged ||
                       m_WindRoseColl.IsChanged ||
                       m_DustGroupColl.IsChanged ||
                       m_ReferencePointColl.IsChanged ||
                       m_PollutionSourceGroupColl.IsChanged ||
                       m_PollutionSourceClusterColl.IsChanged ||
                       m_EmissionComponentColl.IsChanged ||
                       m_PollutionSourceColl.IsChanged ||
                       m_HypsographyBaseColl.IsChanged ||
                       m_PollutionSourceWithComponentColl.IsChanged ||
                       m_SimulationParameters.IsChanged ||
                       m_SituationMap.IsChanged;
            }
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public ProjectDescription ProjectDescription
        {
            get
            {
                return m_ProjectDescription;
            }
        }

        public SituationMap SituationMap
        {
            get { return m_SituationMap; }
        }

        public WindRoseColl WindRoseColl
        {
            get
            {
                return m_WindRoseColl;
            }
        }

        public DustGroupColl DustGroupColl
        {
            get
            {
                return m_DustGroupColl;
            }
        }

        public ReferencePointColl ReferencePointColl
        {
            get
            {
                return m_ReferencePointColl;
            }
        }

        public PollutionSourceGroupColl PollutionSourceGroupColl
        {
            get
            {
                return m_PollutionSourceGroupColl;
            }
        }

        public PollutionSourceClusterColl PollutionSourceClusterColl
        {
            get
            {
                return m_PollutionSourceClusterColl;
            }
        }

        public EmissionComponentColl EmissionComponentColl
        {
            get
            {
                return m_EmissionComponentColl;
            }
        }

        public PollutionSourceColl PollutionSourceColl
        {
            get
            {
                return m_PollutionSourceColl;
            }
        }

        public HypsographyBaseColl HypsographyBaseColl
        {
            get
            {
                return m_HypsographyBaseColl;
            }
        }

        public PollutionSourceWithComponentColl PollutionSourceWithComponentColl
        {
            get
            {
                return m_PollutionSourceWithComponentColl;
            }
        }

        public SimulationParameters SimulationParameters
        {
            get
            {
                return m_SimulationParameters;
            }
        }

        public SYMOSBackgroudWorker BackgroudWorker
        {
            get
            {
                return m_SYMOSBackgroudWorker;
            }
            set
            {
                m_SYMOSBackgroudWorker = value;
            }
        }

        public double Pressure
        {
            get
            {
                return m_Pressure;
            }
            set
            {
                m_Pressure = value;
            }
        }

        /// <summary>
        /// FileName is cleared first and set only after every child has loaded, so a failed load
        /// leaves the project without a file name. The file is first read as C1Zip-compressed XML;
        /// if that throws for any reason, it is read again as plain XML, so both formats SaveAs
        /// writes can be loaded. An error in the plain read propagates after both streams are
        /// closed.
        /// </summary>
        public void Load(string fileName)
        {
            this.FileName = string.Empty;
            XmlDocument doc = new XmlDocument();
            FileStream fsRead = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            C1ZStreamReader srRead = null;
            try
            {
                srRead = new C1ZStreamReader(fsRead);
                doc.Load(srRead);
                srRead.Close();
            }
            catch
            {
                // The failed compressed read has already moved the stream position, so it must be
                // rewound before the plain read.
                fsRead.Position = 0;
                doc.Load(fsRead);
            }
            finally
            {
                if (srRead != null)
                    srRead.Close();
                fsRead.Close();
            }

            // Order matters: emission components are loaded with the wind roses, pollution sources
            // with the groups and clusters, and the source–component links with sources,
            // components and dust groups, so each of those must be loaded before the collection
            // that receives it.
            m_ProjectDescription.Load(doc.DocumentElement);
            m_SimulationParameters.Load(doc.DocumentElement);
            m_WindRoseColl.Load(doc.DocumentElement);
            m_DustGroupColl.Load(doc.DocumentElement);
            m_ReferencePointColl.Load(doc.DocumentElement);
            m_PollutionSourceGroupColl.Load(doc.DocumentElement);
            m_PollutionSourceClusterColl.Load(doc.DocumentElement);
            m_EmissionComponentColl.Load(doc.DocumentElement, m_WindRoseColl);
            m_PollutionSourceColl.Load(doc.DocumentElement, m_PollutionSourceGroupColl, m_PollutionSourceClusterColl);
            m_HypsographyBaseColl.Load(doc.DocumentElement);
            m_PollutionSourceWithComponentColl.Load(doc.DocumentElement, m_PollutionSourceColl,
                        m_EmissionComponentColl, m_DustGroupColl);
            m_SituationMap.Load(doc.DocumentElement);

            this.FileName = fileName;
            this.SetChange(false);
        }

        /// <summary>
        /// Uses the current FileName, so for a project never loaded or saved under a name SaveAs
        /// throws InvalidOperationException.
        /// </summary>
        public void Save(bool isCompress)
        {
            this.SaveAs(this.FileName, isCompress);
        }

        /// <summary>
        /// Builds a fresh document with an empty root, lets each child append its nodes, then
        /// writes it to fileName; FileMode.Create replaces any existing file. With isCompress the
        /// XML goes through a C1Zip writer, otherwise it is written plain, and Load reads either.
        /// </summary>
        public void SaveAs(string fileName, bool isCompress)
        {
            if (fileName.Length == 0)
                throw new System.InvalidOperationException("Missing 'fileName'.");

            XmlDocument docSaveFile = new XmlDocument();
            docSaveFile.LoadXml(string.Format(Project.docProject, Project.nodeProject));

            m_ProjectDescription.Save(docSaveFile.DocumentElement);
            m_SimulationParameters.Save(docSaveFile.DocumentElement);
            m_WindRoseColl.Save(docSaveFile.DocumentElement);
            m_DustGroupColl.Save(docSaveFile.DocumentElement);
            m_ReferencePointColl.Save(docSaveFile.DocumentElement);
            m_PollutionSourceGroupColl.Save(docSaveFile.DocumentElement);
            m_PollutionSourceClusterColl.Save(docSaveFile.DocumentElement);
            m_EmissionComponentColl.Save(docSaveFile.DocumentElement);
            m_PollutionSourceColl.Save(docSaveFile.DocumentElement);
            m_HypsographyBaseColl.Save(docSaveFile.DocumentElement);
            m_PollutionSourceWithComponentColl.Save(docSaveFile.DocumentElement);
            m_SituationMap.Save(docSaveFile.DocumentElement);

            FileStream fsWrite = new FileStream(fileName, FileMode.Create);
            if (isCompress)
            {
                // The compressing writer is closed so that it writes the end of the compressed data.
                C1ZStreamWriter zsWrite = new C1ZStreamWriter(fsWrite);
                docSaveFile.Save(zsWrite);
                zsWrite.Close();

            }
            else
                docSaveFile.Save(fsWrite);
            fsWrite.Close();

            // Reached only after the write succeeded, so a failed write keeps the previous
            // FileName.
            this.FileName = fileName;
            this.SetChange(false);
        }

        /// <summary>
        /// Formats the current local time as yyyy-MM-dd HH-mm and adds the .s97 extension; hour and
        /// minute are joined by a hyphen because Windows file names cannot contain a colon.
        /// </summary>
        public static string GetNewFileName()
        {
            return string.Format("{0:yyyy-MM-dd HH-mm}.{1}", DateTime.Now, Project.ProjectExt);
        }

        #region Remove and change objects

        /// <summary>
        /// Also drops every source–component link that references the source, so no link is left
        /// pointing at a removed source.
        /// </summary>
        public void Remove(PollutionSource item)
        {
            m_PollutionSourceColl.Remove(item);
            m_PollutionSourceWithComponentColl.RemoveFor(item);
        }

        public void Remove(EmissionComponent item)
        {
            m_EmissionComponentColl.Remove(item);
            m_PollutionSourceWithComponentColl.RemoveFor(item);
        }

        /// <summary>
        /// Emission components that use the wind rose are given null in its place;
        /// OnWindRoseRemoved is raised last, after both collections are updated.
        /// </summary>
        public void Remove(WindRose item)
        {
            m_WindRoseColl.Remove(item);
            m_EmissionComponentColl.UpdateFor(item, null);
            if (OnWindRoseRemoved != null)
                OnWindRoseRemoved(this, item);
        }

        /// <summary>
        /// Dust items that used this group get a null dust group through
        /// PollutionSourceWithComponentColl.UpdateFor before OnDustGroupRemoved is raised.
        /// </summary>
        public void Remove(DustGroup item)
        {
            m_DustGroupColl.Remove(item);
            m_PollutionSourceWithComponentColl.UpdateFor(item, null);
            if (OnDustGroupRemoved != null)
                OnDustGroupRemoved(this, item);
        }

        /// <summary>
        /// Casting null picks the PollutionSourceGroup overload of UpdateFor; a bare null would be
        /// ambiguous with the cluster overload and would not compile.
        /// </summary>
        public void Remove(PollutionSourceGroup item)
        {
            m_PollutionSourceGroupColl.Remove(item);
            m_PollutionSourceColl.UpdateFor(item, (PollutionSourceGroup)null);
            if (OnPollutionSourceGroupRemoved != null)
                OnPollutionSourceGroupRemoved(this, item);
        }

        /// <summary>
        /// Same order as for groups; the cast selects the cluster overload.
        /// </summary>
        public void Remove(PollutionSourceCluster item)
        {
            m_PollutionSourceClusterColl.Remove(item);
            m_PollutionSourceColl.UpdateFor(item, (PollutionSourceCluster)null);
            if (OnPollutionSourceClusterRemoved != null)
                OnPollutionSourceClusterRemoved(this, item);
        }

        /// <summary>
        /// Hypsography bases and reference points have no dependent collections here, so removal
        /// touches only their own collection and raises no event.
        /// </summary>
        public void Remove(HypsographyBase item)
        {
            m_HypsographyBaseColl.Remove(item);
        }

        public void Remove(ReferencePoint item)
        {
            m_ReferencePointColl.Remove(item);
        }

        /// <summary>
        /// Only raises OnPollutionSourceGroupChanged; nothing is added to or changed in any
        /// collection here.
        /// </summary>
        public void AddOrChangedData(PollutionSourceGroup pollutionSourceGroup)
        {
            if (OnPollutionSourceGroupChanged != null)
                OnPollutionSourceGroupChanged(this, pollutionSourceGroup);
        }

        public void AddOrChangedData(PollutionSourceCluster pollutionSourceCluster)
        {
            if (OnPollutionSourceClusterChanged != null)
                OnPollutionSourceClusterChanged(this, pollutionSourceCluster);
        }

        public void AddOrChangedData(WindRose windRose)
        {
            if (OnWindRoseChanged != null)
                OnWindRoseChanged(this, windRose);
        }

        /// <summary>
        /// Raises the collection-level event with the current group collection; nothing in this
        /// class calls it, so callers fire it when they need listeners to refresh.
        /// </summary>
        public void InvokeSourceGroupChanged()
        {
            if (OnPollutionSourceGroupCollChanged != null)
                OnPollutionSourceGroupCollChanged(this, m_PollutionSourceGroupColl);
        }

        public void InvokeSourceClusterChanged()
        {
            if (OnPollutionSourceClusterCollChanged != null)
                OnPollutionSourceClusterCollChanged(this, m_PollutionSourceClusterColl);
        }

        public void InvokeDustGroupCollChanged()
        {
            if (OnDustGroupCollChanged != null)
                OnDustGroupCollChanged(this, m_DustGroupColl);
        }

        #endregion Remove and change objects

        /// <summary>
        /// The range is derived from pollution sources and reference points only.
        /// </summary>
        public CoordinateRange GetCoordinateRange()
        {
            return CoordinateRange.GetCoordinateRange(m_PollutionSourceColl, m_ReferencePointColl);
        }

        #endregion Methods

        #region Calc

        /// <summary>
        /// Evaluates π·d²/4 · w0 · 273.15/(273.15+ts) · Pressure/PressureDefault, rounded to 3
        /// decimals. ts = -273.15 would make the denominator zero, so it is rejected; Pressure only
        /// multiplies and is not checked. Example: d = 1, w0 = 10, ts = 0 at default pressure gives
        /// π/4·10 = 7.85398…, returned as 7.854.
        /// </summary>
        public double CalcVS(double ts, double d, double w0)
        {
            if (ts == -273.15)
                throw new ArgumentOutOfRangeException("ts", ts, "Teplota spalin 'ts' nesmí být -273.15.");
            return Math.Round(Math.PI * Math.Pow(d, 2) / 4 * w0 * (273.15 / (273.15 + ts)) * (this.Pressure / Project.PressureDefault), 3);
        }

        /// <summary>
        /// Solves the CalcVS formula for w0: 4·vs·(273.15+ts)·PressureDefault /
        /// (π·d²·273.15·Pressure), rounded to 2 decimals. Pressure and d are divisors and must be
        /// non-zero; ts appears only in the numerator and is not checked. Example: vs = 7.854, ts =
        /// 0, d = 1 at default pressure gives 31.416/3.14159… ≈ 10.
        /// </summary>
        public double CalcW0(double ts, double vs, double d)
        {
            if (this.Pressure == 0)
                throw new ArgumentOutOfRangeException("Tlak", this.Pressure, "Tlak nesmí být nulový.");
            if (d == 0)
                throw new ArgumentOutOfRangeException("d", d, "Průměr výduchu 'd' nesmí být nulový.");
            return Math.Round(4 * vs * (273.15 + ts) * Project.PressureDefault / (Math.PI * Math.Pow(d, 2) * 273.15 * this.Pressure), 2);
        }

        /// <summary>
        /// Solves the same formula for d as the square root of 4·vs·(273.15+ts)·PressureDefault /
        /// (π·w0·273.15·Pressure), rounded to 2 decimals. A negative radicand, for example with vs
        /// below zero, makes Math.Sqrt return NaN rather than throw. Example: vs = 7.854, w0 = 10,
        /// ts = 0 at default pressure gives √1.0000 = 1.
        /// </summary>
        public double CalcD(double ts, double vs, double w0)
        {
            if (this.Pressure == 0)
                throw new ArgumentOutOfRangeException("Tlak", this.Pressure, "Tlak nesmí být nulový.");
            if (w0 == 0)
                throw new ArgumentOutOfRangeException("w0", w0, "Výstupní rychlost spalin 'w0' nesmí být nulová.");
            return Math.Round(Math.Sqrt(4 * vs * (273.15 + ts) * Project.PressureDefault / (Math.PI * w0 * 273.15 * this.Pressure)), 2);
        }

        #endregion Calc
    }
}
