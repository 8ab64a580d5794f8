/*
 * Represents one simulation run: its id, start and end times, engine name, program version, the
 * emission component and parameters it used, and a collection of per-reference-point results. A
 * run creates it through the public constructor, brackets the work with SimulationStart and
 * SimulationEnd, and fills it with Add. Export writes everything into one XML document, together
 * with the project's reference points, source groups and the component's wind rose, and can
 * compress it with C1Zip. Import reads such a file back, compressed or plain, first loading the
 * header and then the results, which are linked to freshly loaded points, groups and wind rose.
 * ExportExcell and ExportDBF write the results as a table.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;
using System.Collections.Generic;

using C2Extenders;

using GALMEZA.Library;
using GALMEZA.Symos97.Common;
using GALMEZA.DBFSupport;

using C1.C1Zip;

namespace GALMEZA.Symos97.Base {

    public class SimulationResult : MutableObjects, IXmlPersistency {

        /// <summary>
        /// XML declaration plus an empty root element; {0} becomes the root name, so Export starts
        /// from a document whose DocumentElement is that root.
        /// </summary>
        private const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
        public const string FileExt = "sre";
        public const string FileFilter = "Výsledky simulace (*.sre)|*.sre";
        private const string nodeFile = "SimulationResult";
        /// <summary>
        /// The root and the header element share this name; Load finds the header as a child of
        /// whatever node it receives.
        /// </summary>
        private const string nodeKeyGeneral = "SimulationResult";
        private const string nodeKeyConcreteEmissionComponent = "ConcreteEmissionComponent";

        private const string attrKeyId = "id";
        private const string attrKeyStartTime = "startTime";
        private const string attrKeyEndTime = "endTime";
        private const string attrKeyTask = "task";
        private const string attrKeyProjectId = "projectId";
        private const string attrKeySimulationEngineName = "simulationEngineName";
        private const string attrKeyProgramVersion = "programVersion";

        /// <summary>
        /// The initializer gives each instance a new id; the loading path replaces it when the file
        /// has one.
        /// </summary>
        private string m_Id = Guid.NewGuid().ToString();
        private string m_ProjectId = string.Empty;
        private DateTime m_StartTime;
        private DateTime m_EndTime;
        private string m_Task = string.Empty;
        private string m_FileName = string.Empty;
        private string m_SimulationEngineName = string.Empty;
        private string m_ProgramVersion = string.Empty;
        private EmissionComponent m_EmissionComponent;
        private SimulationParameters m_SimulationParameters;
        private ResultColl m_ResultColl;
        /// <summary>
        /// Set by Load to show that only the header has been read; Import clears it after the
        /// results are loaded.
        /// </summary>
        private bool m_IsOnlyNotation;

        /// <summary>
        /// The passed parameters object is stored by reference, so setting the concentration mode
        /// below also changes it for the caller.
        /// </summary>
        public SimulationResult(EmissionComponent emissionComponent, SimulationParameters simulationParameters, string task,
                string simulationEngineName, string projectId) {
            this.m_Id = Guid.NewGuid().ToString();
            this.m_ProjectId = string.Empty;
            this.m_Task = string.Empty;
            this.m_FileName = string.Empty;
            this.m_SimulationEngineName = string.Empty;
            this.m_ProgramVersion = string.Empty;

            // These placeholder times stay in place until SimulationStart and SimulationEnd record
            // real times.
            this.m_StartTime = DateTime.MinValue;
            this.m_EndTime = DateTime.MaxValue;
            this.m_SimulationParameters = simulationParameters;
            this.m_Task = task;
            this.m_SimulationEngineName = simulationEngineName;
            this.m_ProgramVersion = MyAssembly.GetAssemblyVersion();
            this.m_ProjectId = projectId;
            this.m_EmissionComponent = emissionComponent;

            this.m_ResultColl = new ResultColl(5000);

            // Gas components decide the mode, eight-hour when the component asks for it and
            // one-hour otherwise; other component types keep the mode already set.
            if (this.m_EmissionComponent is EmissionComponentGas) {
                EmissionComponentGas emissionComponentGas = (EmissionComponentGas)this.m_EmissionComponent;
                if (emissionComponentGas.Is8HourConcentration) {
                    this.m_SimulationParameters.ConcentrationCalculateMode = ConcentrationCalculateModeEnum.EightHours;
                }
                else {
                    this.m_SimulationParameters.ConcentrationCalculateMode = ConcentrationCalculateModeEnum.OneHour;
                }
            }
        }

        /// <summary>
        /// Loading path: the parameter and result holders are created before Load, because Load
        /// fills the parameters from the header; the results stay empty here.
        /// </summary>
        internal SimulationResult(XmlNode node) {
            this.m_SimulationParameters = new SimulationParameters();
            this.m_ResultColl = new ResultColl(0);
            this.Load(node);
        }

        public string Id {
            get { return this.m_Id; }
        }

        public DateTime EndTime {
            get { return this.m_EndTime; }
        }

        public DateTime StartTime {
            get { return this.m_StartTime; }
        }

        public string SimulationEngineName {
            get { return this.m_SimulationEngineName; }
        }

        public string ProgramVersion {
            get { return this.m_ProgramVersion; }
        }

        public SimulationParameters SimulationParameters {
            get { return this.m_SimulationParameters; }
        }

        public EmissionComponent EmissionComponent {
            get { return this.m_EmissionComponent; }
        }

        public bool IsOnlyNotation {
            get { return this.m_IsOnlyNotation; }
        }

        internal void Export(Project project) {
            // The abbreviation becomes part of the file name, so each character the file system
            // forbids is replaced by an underscore, e.g. "A/B" becomes "A_B".
            string c = this.m_EmissionComponent.Abbrev;
            foreach (char d in Path.GetInvalidFileNameChars()) {
                c = c.Replace(d, '_');
            }
            // The file goes in the project file's folder and is named from the end time formatted
            // yyyy-MM-dd HH-mm-ss, the cleaned abbreviation, the engine name and the .sre
            // extension; this overload never compresses.
            string fileName = string.Format("{0}\\{1:yyyy-MM-dd HH-mm-ss} {2} {3}.{4}", Path.GetDirectoryName(project.FileName), this.m_EndTime, c, this.m_SimulationEngineName, FileExt);
            this.Export(fileName, project, false);
        }

        public void Export(string fileName, Project project, bool isCompress) {
            // An empty name is rejected before any document or file is created.
            if (fileName.Length == 0)
                throw new InvalidOperationException("Missing 'fileName'.");

            // The change flag is read before saving and set again at the end if it was set, so
            // writing the file does not leave this object looking unchanged.
            bool isChanged = this.IsChanged;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(string.Format(SimulationResult.docFile, SimulationResult.nodeFile));
            XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, SimulationResult.nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(node, SimulationResult.attrKeyId, this.m_Id);
            MyXml.SetAttribute(node, SimulationResult.attrKeyStartTime, this.m_StartTime);
            MyXml.SetAttribute(node, SimulationResult.attrKeyEndTime, this.m_EndTime);
            MyXml.SetAttribute(node, SimulationResult.attrKeyTask, this.m_Task);
            MyXml.SetAttribute(node, SimulationResult.attrKeySimulationEngineName, this.m_SimulationEngineName);
            MyXml.SetAttribute(node, SimulationResult.attrKeyProgramVersion, this.m_ProgramVersion);
            MyXml.SetAttribute(node, SimulationResult.attrKeyProjectId, this.m_ProjectId);
            XmlNode nodeEC = xmlDocument.CreateNode(XmlNodeType.Element, nodeKeyConcreteEmissionComponent, string.Empty);
            this.m_EmissionComponent.Save(nodeEC);
            node.AppendChild(nodeEC);
            // Parameters go inside the header element, which is the node that Load later reads
            // them from.
            this.m_SimulationParameters.Save(node);
            xmlDocument.DocumentElement.AppendChild(node);
            // Reference points, source groups, wind rose and component are saved directly under
            // the root, beside the header, where Import loads them.
            project.ReferencePointColl.Save(xmlDocument.DocumentElement);
            project.PollutionSourceGroupColl.Save(xmlDocument.DocumentElement);
            this.EmissionComponent.WindRose.Save(xmlDocument.DocumentElement);
            this.EmissionComponent.Save(xmlDocument.DocumentElement);
            // Results go inside the header element, the node that Import later hands to
            // ResultColl.Load.
            this.m_ResultColl.Save(node);
            // FileMode.Create overwrites any existing file with the same name.
            FileStream fs = new FileStream(fileName, FileMode.Create);
            if (isCompress) {
                // With isCompress set, the XML passes through a C1Zip stream writer over the file;
                // Import tries this form first.
                C1ZStreamWriter zip = new C1ZStreamWriter(fs);
                xmlDocument.Save(zip);
                zip.Close();
            }
            else {
                xmlDocument.Save(fs);
            }
            fs.Close();
            if (isChanged) {
                base.SetChange();
            }

            // The name is stored only after the write has finished, and Remove later deletes this
            // file.
            this.m_FileName = fileName;
        }

        public void ExportExcell(string fileName, List<DataColumn> exportedColumnList, List<DataColumn> sortedColumnList, bool includeColumnHeader) {
            // Both table exports build the same DataTable from the results; the caller picks the
            // exported columns and the sort columns.
            DataTable dataTable = this.m_ResultColl.GetAsDataTable();
            C1ExcelExtender c1Excel = C1ExcelExtender.DataTable2ExcelBook(dataTable, exportedColumnList, sortedColumnList, includeColumnHeader);
            c1Excel.Save(fileName);
        }

        public void ExportDBF(string fileName, List<DataColumn> exportedColumnList, List<DataColumn> sortedColumnList) {
            CDBFFile dbf = new CDBFFile();
            dbf.FileName = fileName;
            CDBFFile.DataTable2DBF(dbf, this.m_ResultColl.GetAsDataTable(), exportedColumnList, sortedColumnList);
            dbf.Close();
        }

        public void Import(string fileName) {
            XmlDocument xmlDocument = new XmlDocument();
            // With no XmlResolver set, external resources that the file references are not fetched
            // while loading.
            xmlDocument.XmlResolver = null;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            C1ZStreamReader zip = null;
            try {
                // The compressed form is tried first; if opening or reading it throws, the catch
                // block reads the file as plain XML.
                zip = new C1ZStreamReader(fs);
                xmlDocument.Load(zip);
                zip.Close();
            }
            catch {
                // The stream is rewound because the failed compressed attempt may already have
                // read bytes.
                fs.Position = 0;
                xmlDocument.Load(fs);
            }
            finally {
                if (zip != null) {
                    zip.Close();
                }
                fs.Close();
            }
            // Loads the header first, which also sets IsOnlyNotation to true. The end of this method
            // clears that flag once the results are read.
            this.Load(xmlDocument.DocumentElement);
            ReferencePointColl referencePointColl = new ReferencePointColl();
            referencePointColl.Load(xmlDocument.DocumentElement);
            PollutionSourceGroupColl pollutionSourceGroupColl = new PollutionSourceGroupColl();
            pollutionSourceGroupColl.Load(xmlDocument.DocumentElement);
            WindRose windRose = new WindRose();
            windRose.Load(xmlDocument.DocumentElement);
            windRose.StabilityClassColl.SetSymos97Index(); // tohle je hack - vysledky Symos97 maji spravne hodnoty standardnich radku StabilityClass (Symos97 index <> 0)
            // The loaded wind rose replaces the one on the component that Load just created, so
            // the results resolve against the rose saved with them.
            this.m_EmissionComponent.WindRose = windRose;
            // Results are read from the header element, matching where Export wrote them, and are
            // linked to the points, groups and wind rose loaded above.
            this.m_ResultColl.Load(xmlDocument.DocumentElement.SelectSingleNode(SimulationResult.nodeKeyGeneral), referencePointColl,
                    windRose, pollutionSourceGroupColl);
            this.m_IsOnlyNotation = false;
            this.m_FileName = fileName;
        }

        public string Task {
            get { return this.m_Task; }
        }

        public string ProjectId {
            get { return this.m_ProjectId; }
        }

        public ResultColl ResultColl {
            get { return this.m_ResultColl; }
        }

        public string FileName {
            get { return this.m_FileName; }
            set { this.m_FileName = value; }
        }

        public void Remove() {
            // Deletes the file last exported or imported; if no name was ever set the path is
            // empty, and File.Delete throws ArgumentException.
            File.Delete(this.m_FileName);
        }

        internal void SimulationStart() {
            // Both timestamps use local time from DateTime.Now.
            this.m_StartTime = DateTime.Now;
        }

        internal void SimulationEnd() {
            this.m_EndTime = DateTime.Now;
        }

        internal void Add(Result result) {
            this.m_ResultColl.Add(result);

        }

        public void Load(XmlNode node) {
            // Each header attribute falls back to the current value when it is absent.
            XmlNode n = node.SelectSingleNode(nodeKeyGeneral);
            if (n != null) {
                this.m_Id = MyXml.GetAttribute(n, SimulationResult.attrKeyId, this.m_Id);
                this.m_StartTime = MyXml.GetAttribute(n, SimulationResult.attrKeyStartTime, this.m_StartTime);
                this.m_EndTime = MyXml.GetAttribute(n, SimulationResult.attrKeyEndTime, this.m_EndTime);
                this.m_Task = MyXml.GetAttribute(n, SimulationResult.attrKeyTask, this.m_Task);
                this.m_SimulationEngineName = MyXml.GetAttribute(n, SimulationResult.attrKeySimulationEngineName, this.m_SimulationEngineName);
                this.m_ProgramVersion = MyXml.GetAttribute(n, SimulationResult.attrKeyProgramVersion, this.m_ProgramVersion);
                this.m_ProjectId = MyXml.GetAttribute(n, SimulationResult.attrKeyProjectId, this.m_ProjectId);
                XmlNode nodeEC = n.SelectSingleNode(SimulationResult.nodeKeyConcreteEmissionComponent);
                // The concrete component type is chosen by EmissionComponentColl.InstanceFactory
                // from the first child of its element and then loaded from that element; without
                // that element nodeEC is null and a NullReferenceException is thrown.
                this.m_EmissionComponent = EmissionComponentColl.InstanceFactory(nodeEC.FirstChild);
                this.m_EmissionComponent.Load(nodeEC, null);
                this.m_SimulationParameters.Load(n);
            }
            base.SetChange(false);
            // Set whether or not a header was found; only Import clears it again.
            this.m_IsOnlyNotation = true;
        }

        public void Save(XmlNode node) {
            throw new NotImplementedException("SimulationResult.Save(XmlNode node)");
        }
    }
}
