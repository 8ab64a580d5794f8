/*
 * Exports to dBASE III files; the variants differ only in text encoding. The base class creates a
 * CDBFFile with its virtual Encoding and the target file name, fills it with DataTable2DBF, then
 * closes it. Subclasses override only Encoding, Code and Name, and inherit the "dbf" extension and
 * the export routine. Every code begins with "DBF3", which RemoveDBFExporters relies on.
 */
using System;
using System.Data;
using System.IO;
using GALMEZA.DBFSupport;
using System.Text;

namespace GALMEZA.Exporting
{
    /// <summary>
    /// Exportuje do DBF3
    /// </summary>
    public class DataTableDBFExporter : DataTableExporter
    {
        /// <summary>
        /// Virtual so each subclass can choose its code page. Export reads it once per call.
        /// </summary>
        public virtual Encoding Encoding
        {
            get
            {
                return Encoding.Default;
            }
        }


        public override string Code
        {
            get { return "DBF3"; }
        }

        public override string Name
        {
            get { return "DBF 3 (dBASE III, Default)"; }
        }

        public override string Extension
        {
            get { return "dbf"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            // The encoding and file name are set in the initializer, before DataTable2DBF writes
            // any data.
            CDBFFile dbfFile = new CDBFFile() { Encoding = Encoding, FileName = fileName };
            CDBFFile.DataTable2DBF(dbfFile, dataTable, null, null);
            dbfFile.Close();
        }

        /// <summary>
        /// DBF output works only to a named file; the stream overload always throws
        /// NotSupportedException.
        /// </summary>
        public override void Export(DataTable dataTable, Stream stream)
        {
            throw new NotSupportedException();
        }
    }

    public class DataTableDBFLatin2Exporter : DataTableDBFExporter
    {
        public override Encoding Encoding
        {
            get
            {
                // Code page 852 is the DOS Central European (PC Latin 2) page named in Name.
                return Encoding.GetEncoding(852);
            }
        }


        public override string Code
        {
            get { return "DBF3_852"; }
        }

        public override string Name
        {
            get { return "DBF 3 (dBASE III, PC Latin 2)"; }
        }
    }
    public class DataTableDBFISOLatin2Exporter : DataTableDBFExporter
    {
        public override Encoding Encoding
        {
            get
            {
                // Code page 28592 is ISO-8859-2.
                return Encoding.GetEncoding(28592);
            }
        }


        public override string Code
        {
            get { return "DBF3_ISO_LATIN2"; }
        }

        public override string Name
        {
            get { return "DBF 3 (dBASE III, ISO Latin 2)"; }
        }
    }
    public class DataTableDBFWindows1250Exporter : DataTableDBFExporter
    {
        public override Encoding Encoding
        {
            get
            {
                // Code page 1250 is the Windows Central European page.
                return Encoding.GetEncoding(1250);
            }
        }


        public override string Code
        {
            get { return "DBF3_1250"; }
        }

        public override string Name
        {
            get { return "DBF 3 (dBASE III, Windows 1250)"; }
        }
    }
    public class DataTableDBFASCIINoCZExporter : DataTableDBFExporter
    {
        public override Encoding Encoding
        {
            get
            {
                return ASCIIEncodingNoCZ.ASCIINoCZ;
            }
        }


        public override string Code
        {
            get { return "DBF3_ASCII_NOCZ"; }
        }

        public override string Name
        {
            get { return "DBF 3 (dBASE III, ASCII)"; }
        }
    }
}
