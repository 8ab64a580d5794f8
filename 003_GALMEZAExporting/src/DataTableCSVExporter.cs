/*
 * Defines the exporter family and the registry that picks an exporter. The abstract
 * DataTableExporter gives each format a code, a display name, an extension and two Export
 * overloads, one for a file and one for a stream. DataTableExporterCollection builds its list of
 * twelve exporters on first use and finds an entry by 0-based index, by code or by file extension.
 * The list order is significant: ExportDialogFilter joins the entries in that order, and
 * GetExportDialogFilterIndex returns 1-based positions within it. DataTableCSVExporter passes its
 * settings to MyDataTable.SaveAsCSV, while ColumnExporter writes the chosen columns to a stream
 * itself.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using GALMEZA.Library;

namespace GALMEZA.Exporting
{
    /// <summary>
    /// Exportuje tabulku do CSV souboru
    /// </summary>
    public class DataTableCSVExporter : DataTableExporter
    {
        /// <summary>
        /// Passed unchanged to SaveAsCSV together with the other three settings on every Export
        /// call.
        /// </summary>
        private bool _IsExportHeader = true;
        private string _ColumnDelimiter = ";";
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian. The registry holds a single instance of this
        /// class, so any setting changed through these properties applies to every later export
        /// made through that instance.
        /// </summary>
        private Encoding _Encoding = Encoding.Unicode;
        /// <summary>
        /// The field initializer reads the culture when the instance is created. If the thread
        /// culture changes afterwards, this exporter keeps the earlier culture until the property
        /// is set.
        /// </summary>
        private CultureInfo _CultureInfo = CultureInfo.CurrentCulture;

        public bool IsExportHeader
        {
            get { return _IsExportHeader; }
            set { _IsExportHeader = value; }
        }

        public string ColumnDelimiter
        {
            get { return _ColumnDelimiter; }
            set { _ColumnDelimiter = value; }
        }

        public Encoding Encoding
        {
            get { return _Encoding; }
            set { _Encoding = value; }
        }

        public CultureInfo CultureInfo
        {
            get { return _CultureInfo; }
            set { _CultureInfo = value; }
        }

        /// <summary>
        /// "CSV" is the key that GetDataTableExporterOrDefault and GetExportDialogFilterIndex
        /// compare against.
        /// </summary>
        public override string Code
        {
            get { return "CSV"; }
        }

        public override string Name
        {
            get { return "Text s detailním nastavením"; }
        }

        public override string Extension
        {
            get { return "csv"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            // SaveAsCSV does all the writing, using the four configured values.
            MyDataTable.SaveAsCSV(dataTable, fileName, _IsExportHeader, _ColumnDelimiter, _Encoding, _CultureInfo);
        }

        public override void Export(DataTable dataTable, Stream stream)
        {
            // Only file export is available; the stream overload always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Base type that every registered exporter derives from. Code identifies an exporter in
    /// lookups, and Name with Extension form its entry in the file dialog.
    /// </summary>
    public abstract class DataTableExporter
    {
        public abstract String Code { get; }
        public abstract String Name { get; }
        public abstract String Extension { get; }

        public abstract void Export(DataTable dataTable, string fileName);

        public abstract void Export(DataTable dataTable, Stream stream);

   
        public String ExportDialogFilter
        {
            // Builds a description and pattern pair in file dialog filter syntax. For Name
            // "Tabulka XML" and Extension "xml" it gives "Tabulka XML (*.xml)|*.xml".
            get { return String.Format("{0} (*.{1})|*.{1}", Name, Extension); }
        }

        public override string ToString()
        {
            // Same text without the pattern part, for example "Tabulka XML (*.xml)", for display
            // in lists.
            return String.Format("{0} (*.{1})", Name, Extension);
        }
    }

     /// <summary>
    /// Výčtový seznam exportérů
    /// </summary>
    public class DataTableExporterCollection
    {
        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private DataTableExporterCollection()
        {}

        /// <summary>
        /// Stays null until ExportMachineList is first read, which fills it with the default
        /// exporters.
        /// </summary>
        private static List<DataTableExporter> _ExportMachineList = null;

        static DataTableExporterCollection()
        {
            _ExportMachineList = null;
        }

        public static void Export(DataTable dataTable, string fileName, int filterIndex)
        {
            // filterIndex is used directly as a 0-based list position. In the default list, 0
            // selects the DBF3 exporter and 11 selects CSV.
            GetDataTableExporter(filterIndex).Export(dataTable, fileName);
        }

        public static void Add(DataTableExporter dataTableExporter)
        {
            // Goes through the ExportMachineList property, so the first call builds the default
            // list before appending the new exporter at its end.
            ExportMachineList.Add(dataTableExporter);
        }

        public static DataTableExporter GetDataTableExporter(int index)
        {
            // An out-of-range index throws a plain Exception whose Czech message contains the
            // index.
            if (index < 0 || index >= ExportMachineList.Count)
                throw new Exception(string.Format("Exportér s indexem {0} neexistuje.", index));
            return ExportMachineList[index];
        }

        /// <summary>
        /// Uses an exact, case-sensitive match, and the first match wins when codes repeat. An
        /// unknown or null code falls back to the first list entry. If the list is empty, indexing
        /// element 0 throws.
        /// </summary>
        public static DataTableExporter GetDataTableExporterOrDefault(string code)
        {
            foreach (DataTableExporter export in ExportMachineList)
            {
                if (export.Code.Equals(code)) return export;
            }
            return ExportMachineList[0];
        }


        /// <summary>
        /// Path.GetExtension includes the leading dot, so "report.XLSX" yields ".XLSX", which
        /// matches "." + "xlsx" regardless of case. The five DBF exporters share "dbf" and the two
        /// PDF exporters share "pdf", so the earliest one wins: "a.dbf" gives DBF3 and "a.pdf"
        /// gives PDFP. A name with no extension falls back to entry 0.
        /// </summary>
        public static DataTableExporter GetDataTableExporterByExtOrDefault(string fileName)
        {
            string ext = System.IO.Path.GetExtension(fileName);
            foreach (DataTableExporter export in ExportMachineList)
            {
                if (("." + export.Extension).Equals(ext, StringComparison.OrdinalIgnoreCase)) return export;
            }
            return ExportMachineList[0];
        }


        public static string ExportDialogFilter
        {
            // Joining with "|" produces one dialog filter string in list order, so the dialog's
            // 1-based filter k corresponds to list index k-1.
            get { return String.Join("|", ExportMachineList.Select(it => it.ExportDialogFilter).ToArray()); }
        }

        public static List<DataTableExporter> ExportMachineList
        {
            get
            {
                if (_ExportMachineList != null)
                    return _ExportMachineList;

                // The field is assigned before InitializeExportMachineList runs. That method calls
                // Add, which reads this property again; if the field were still null, each Add
                // would start initialization over.
                _ExportMachineList = new List<DataTableExporter>();

                InitializeExportMachineList();

                return _ExportMachineList;
            }
        }

        /// <summary>
        /// Returns the 1-based position, or 0 when no code matches. In the default list "XML" sits
        /// at index 8, so the method returns 9. Removing exporters shifts these positions.
        /// </summary>
        public static int GetExportDialogFilterIndex(string code)
        {
            int ind = 0;
            foreach (DataTableExporter export in ExportMachineList)
            {
                if(export.Code == code) return ind + 1;
  
                ind += 1;
            }
            return 0;
        }

        /// <summary>
        /// This order decides the fallback exporter (the first entry, DBF3) and which exporter wins
        /// when several share an extension.
        /// </summary>
        private static void InitializeExportMachineList()
        {
            Add(new DataTableDBFExporter());
            Add(new DataTableDBFLatin2Exporter());
            Add(new DataTableDBFISOLatin2Exporter());
            Add(new DataTableDBFWindows1250Exporter());
            Add(new DataTableDBFASCIINoCZExporter());
            Add(new DataTableXLSExporter());
            Add(new DataTableXLS07Exporter());
            Add(new DataTableTXTExporter());
            Add(new DataTableXMLExporter());
            Add(new DataTablePDFPortraitExporter());
            Add(new DataTablePDFLandscapeExporter());
            Add(new DataTableCSVExporter());
        }

        /// <summary>
        /// Vyřadí exportéry do DBF souboru
        /// </summary>
        public static void RemoveDBFExporters()
        {
            // The "DBF3" prefix covers all five DBF codes: DBF3, DBF3_852, DBF3_ISO_LATIN2,
            // DBF3_1250 and DBF3_ASCII_NOCZ. After removal, XLS97 becomes the first entry and
            // therefore the fallback.
            ExportMachineList.RemoveAll(it => it.Code.StartsWith("DBF3"));
        }

        /// <summary>
        /// Vyřadí exportéry do PDF
        /// </summary>
        public static void RemovePDFExporters()
        {
            // Removes both PDFP and PDFL.
            ExportMachineList.RemoveAll(it => it.Code.StartsWith("PDF"));
        }
    }


    /// <summary>
    /// Writes only the named columns as delimited text, with the code, name, extension and
    /// delimiters chosen per instance. It is not among the default registered exporters.
    /// </summary>
    public class ColumnExporter : DataTableExporter
    {
        /// <summary>
        /// Holds the caller's list object as given, so later changes to that list change what
        /// Export writes.
        /// </summary>
        private List<string> _ColumnNameList = null;
        private string _Code;
        private string _Name;
        private string _Extension;
        private string _ColumnDelimiter = ";";
        private string _StringDelimiter = "\"";

        public List<string> ColumnNameList
        {
            get { return _ColumnNameList; }
        }

        public override string Code
        {
            get { return _Code; }
        }

        public override string Name
        {
            get { return _Name; }
        }

        public override string Extension
        {
            get { return _Extension; }
        }

        public string ColumnDelimiter
        {
            get { return _ColumnDelimiter; }
        }

        public string StringDelimiter
        {
            get { return _StringDelimiter; }
        }

        /// <summary>
        /// Konstruktor exportéru sloupců z DataTable
        /// </summary>
        /// <param name="code">kód exportéru</param>
        /// <param name="name">název exportéru</param>
        /// <param name="extension">přípona exportéru</param>
        /// <param name="columnNameList">jména sloupců pro export</param>
        /// <param name="columnDelimiter">oddělovač sloupců</param>
        /// <param name="stringDelimiter">oddělovač stringových sloupců</param>
        public ColumnExporter(string code, string name, string extension, List<string> columnNameList, string columnDelimiter, string stringDelimiter)
        {
            _Code = code;
            _Name = name;
            _Extension = extension;
            _ColumnNameList = columnNameList;
            _ColumnDelimiter = columnDelimiter;
            _StringDelimiter = stringDelimiter;
        }

        /// <summary>
        /// Konstruktor exportéru sloupců z DataTable
        /// </summary>
        /// <param name="code">kód exportéru</param>
        /// <param name="name">název exportéru</param>
        /// <param name="extension">přípona exportéru</param>
        /// <param name="columnNameList">jména sloupců pro export</param>
        public ColumnExporter(string code, string name, string extension, List<string> columnNameList)
            : this(code, name, extension, columnNameList, ";", "\"")
        {
        }

        /// <summary>
        /// Konstruktor exportéru sloupců z DataTable
        /// </summary>
        /// <param name="code">kód exportéru</param>
        /// <param name="name">název exportéru</param>        
        /// <param name="extension">přípona exportéru</param>
        /// <param name="columnName">název sloupce pro export</param>
        public ColumnExporter(string code, string name, string extension, string columnName)
            : this(code, name, extension, new List<string> { columnName })
        {
        }

        /// <summary>
        /// Vyexportuje do souboru
        /// </summary>
        /// <param name="dataTable">DataTable k exportu</param>
        /// <param name="fileName">název souboru</param>
        public override void Export(DataTable dataTable, string fileName)
        {
            // File.Create creates the file or overwrites an existing one, and the using block
            // disposes the stream even if the export throws.
            using (Stream stream = File.Create(fileName))
            {
                Export(dataTable, stream);
                stream.Flush();
                stream.Close();
            }
        }

        /// <summary>
        /// Vyexportuje do streamu
        /// </summary>
        /// <param name="dataTable">DataTable k exportu</param>
        /// <param name="stream">cílový stream</param>
        public override void Export(DataTable dataTable, Stream stream)
        {
            // The writer uses Encoding.Default and is never disposed, so the caller's stream stays
            // open. The Flush at the end is what pushes the buffered text into the stream.
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);

            // An empty ColumnNameList makes Last() throw. A name not found in the table gives a
            // null column, which fails when its DataType is read.
            DataColumn lastColumn = dataTable.Columns[ColumnNameList.Last()];

            foreach (DataRow row in dataTable.Rows)
            {
                foreach (string columnName in ColumnNameList)
                {
                    DataColumn column = dataTable.Columns[columnName];

                    // Strings are wrapped in StringDelimiter and written otherwise unchanged, so
                    // abc becomes "abc" with the defaults. DateTime values use a fixed yyyy-MM-dd
                    // HH:mm:ss pattern. Other types go through TextWriter.Write(object), which
                    // formats them with the writer's current culture.
                    if (column.DataType == typeof(string))
                        writer.Write("{0}{1}{0}", StringDelimiter, row[column]);
                    else if (column.DataType == typeof(DateTime))
                        writer.Write("{0:yyyy-MM-dd HH:mm:ss}", row[column]);
                    else
                        writer.Write(row[column]);

                    // Puts a delimiter between columns but not after the last one. The check
                    // compares column objects, so an earlier repeat of the last listed column is
                    // also written without a delimiter.
                    if (column != lastColumn)
                        writer.Write(_ColumnDelimiter);
                }
                // Ends every row, including the last, with a newline. No header row is written.
                writer.Write(writer.NewLine);
            }

            writer.Flush();
        }
    }
}
