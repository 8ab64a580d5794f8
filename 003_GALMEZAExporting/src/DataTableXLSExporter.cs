/*
 * Two Excel exporters that both build a workbook with C1ExcelExtender.DataTable2ExcelBook and
 * differ only in the save format: Biff8 for .xls and OpenXml for .xlsx. Both write to a file or a
 * stream and build a new workbook on each call.
 */
using System.Data;
using System.IO;
using C2Extenders;

namespace GALMEZA.Exporting
{
    public class DataTableXLSExporter : DataTableExporter
    {
        public override string Code
        {
            get { return "XLS97"; }
        }

        public override string Name
        {
            get { return "Sešit aplikace Excel 97-2003"; }
        }

        public override string Extension
        {
            get { return "xls"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            C1ExcelExtender.DataTable2ExcelBook(dataTable).Save(fileName, C1.C1Excel.FileFormat.Biff8);
        }

        public override void Export(DataTable dataTable, Stream stream)
        {
            C1ExcelExtender.DataTable2ExcelBook(dataTable).Save(stream, C1.C1Excel.FileFormat.Biff8);
        }
    }

    public class DataTableXLS07Exporter : DataTableExporter
    {
        public override string Code
        {
            get { return "XLS07"; }
        }

        public override string Name
        {
            get { return "Sešit aplikace Excel 2007/2013"; }
        }

        public override string Extension
        {
            // "xlsx" and "xls" each appear once in the default list, so
            // GetDataTableExporterByExtOrDefault always resolves them to these two exporters.
            get { return "xlsx"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            C1ExcelExtender.DataTable2ExcelBook(dataTable).Save(fileName, C1.C1Excel.FileFormat.OpenXml);
        }

        public override void Export(DataTable dataTable, Stream stream)
        {
            C1ExcelExtender.DataTable2ExcelBook(dataTable).Save(stream, C1.C1Excel.FileFormat.OpenXml);
        }
    }
}
