/*
 * Writes the table through MyDataTable.SaveAsCSV with only the table and file name, leaving every
 * other option to that method. Unlike DataTableCSVExporter it offers no settings, and its stream
 * overload always throws NotSupportedException.
 */
using System;
using System.Data;
using System.IO;
using GALMEZA.Exporting;
using GALMEZA.Library;

namespace GALMEZA.Exporting
{
    public class DataTableTXTExporter : DataTableExporter
    {
        public override String Code
        {
            get { return "TXT"; }
        }

        public override String Name
        {
            get { return "Text v kódu Unicode"; }
        }

        public override String Extension
        {
            get { return "txt"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            MyDataTable.SaveAsCSV(dataTable, fileName);
        }

        public override void Export(DataTable dataTable, Stream stream)
        {
            throw new NotSupportedException();
        }
    }
}
