/*
 * Tests that a computed simulation result, once reloaded from its own file, exports through every
 * exporter in the registered list, through its own Excel and DBF export methods, and that a DBF
 * field keeps a 64-bit integer. Outputs are checked by reading them back: DBF files through the
 * read-only DBF reader, and PDF files by inflating each page's content stream and collecting the
 * text it draws. Each test writes into a folder supplied by the shared test project helpers.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using GALMEZA.DBFSupport;
using GALMEZA.Exporting;
using GALMEZA.Symos97.Base;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// The strings that the pages draw, joined without the line breaks of wrapped cells; each page's
        /// content stream is zlib data (a 2-byte header, then deflate data).
        /// </summary>
        private static string PdfPageText(string file)
        {
            // Latin-1 maps every byte 0–255 to one char and back, so a substring of the decoded
            // file turns back into the exact compressed bytes.
            Encoding latin1 = Encoding.GetEncoding(28591);
            string pdf = latin1.GetString(File.ReadAllBytes(file));
            StringBuilder text = new StringBuilder();
            // Searching again from start + 1 moves past the current marker, so each stream in the
            // file is visited once.
            for (int start = pdf.IndexOf("\nstream\n"); start >= 0; start = pdf.IndexOf("\nstream\n", start + 1))
            {
                // The 2 header bytes are skipped because DeflateStream reads raw deflate data and
                // would reject the zlib header.
                int data = start + "\nstream\n".Length + 2;
                // The packed data ends at the first "\nendstream" after it.
                byte[] packed = latin1.GetBytes(pdf.Substring(data, pdf.IndexOf("\nendstream", data) - data));
                using (StreamReader reader = new StreamReader(new DeflateStream(new MemoryStream(packed), CompressionMode.Decompress), latin1))
                    foreach (Match shown in Regex.Matches(reader.ReadToEnd(), @"\((.*?)\) Tj"))
                        text.Append(shown.Groups[1].Value);
            }
            return text.ToString();
        }

        [Fact]
        public void ResultIsExportedToEveryListedFormat()
        {
            // The result is imported again from its file before the table is built, so the table
            // reflects what was saved.
            SimulationResult result = ComputedResult(out _, out string dir);
            result.Import(result.FileName);
            DataTable table = result.ResultColl.GetAsDataTable();
            List<DataTableExporter> exporters = DataTableExporterCollection.ExportMachineList;
            Assert.Contains(exporters, e => e is DataTableCSVExporter);

            // The index i selects the exporter by its position in ExportMachineList, and putting
            // it in the file name gives each format its own file.
            for (int i = 0; i < exporters.Count; i++)
            {
                string file = Path.Combine(dir, "export" + i + "." + exporters[i].Extension);
                DataTableExporterCollection.Export(table, file, i);
                Assert.True(new FileInfo(file).Length > 0, exporters[i].Code);
                // DBF output is opened with the exporter's own encoding and must keep the table's
                // row and column counts.
                if (exporters[i] is DataTableDBFExporter dbfExporter)
                {
                    CDBFFileRO dbf = new CDBFFileRO();
                    dbf.Open(file, dbfExporter.Encoding);
                    Assert.Equal(table.Rows.Count, dbf.RowCount);
                    Assert.Equal(table.Columns.Count, dbf.DataTable.Columns.Count);
                    dbf.Close();
                }
                if (exporters[i] is DataTablePDFPortraitExporter)
                {
                    string pages = PdfPageText(file);
                    // The page text must contain this column name and the first row's cm_max value
                    // in its default string form.
                    Assert.Contains("cm_1_1.7", pages);
                    Assert.Contains(string.Format("{0}", table.Rows[0]["cm_max"]), pages);
                }
            }
        }

        [Fact]
        public void ResultExportsItselfAsExcelAndDbf()
        {
            SimulationResult result = ComputedResult(out _, out string dir);
            result.Import(result.FileName);
            string xls = Path.Combine(dir, "vysledek.xls"), dbf = Path.Combine(dir, "vysledek.dbf");
            result.ExportExcell(xls, null, null, true);
            result.ExportDBF(dbf, null, null);
            Assert.True(new FileInfo(xls).Length > 0);
            CDBFFileRO reader = new CDBFFileRO();
            reader.Open(dbf);
            // The computed test result is expected to hold three rows.
            Assert.Equal(3, reader.RowCount);
            reader.Close();
        }

        /// <summary>
        /// An Int64 column is written as N(19,0); a value beyond the Int32 range is read back whole.
        /// </summary>
        [Fact]
        public void WideIntegerFieldIsReadBack()
        {
            // 5000000000 is larger than Int32.MaxValue (2147483647), so it would not fit a 32-bit
            // field.
            DataTable table = new DataTable();
            table.Columns.Add("pocet", typeof(long));
            table.Rows.Add(5000000000L);
            string file = Path.Combine(NewFolder(), "pocet.dbf");
            new DataTableDBFExporter().Export(table, file);
            CDBFFileRO reader = new CDBFFileRO();
            reader.Open(file);
            // The reader returns the number as a decimal at position 1 of the first row's array.
            Assert.Equal(5000000000m, reader.GetDataArray(0)[1]);
            reader.Close();
        }
    }
}
