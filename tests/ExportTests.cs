using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GALMEZA.DBFSupport;
using GALMEZA.Exporting;
using GALMEZA.Symos97.Base;
using Xunit;

namespace SYMOS97.Tests
{
    public class ExportTests
    {
        private static SimulationResult ComputedResult(out string dir)
        {
            Project project = TestProject.Create();
            dir = TestProject.NewFolder();
            project.SaveAs(Path.Combine(dir, "projekt.s97"), true);
            SimulationTests.Run((SimulationEngine_Base)SimulationEngineColl.EngineColl[0], project, out _);
            SimulationResult result = SimulationResultColl.Load(dir).Cast<SimulationResult>().Single();
            result.Import(result.FileName);
            return result;
        }

        [Fact]
        public void ResultIsExportedToEveryListedFormat()
        {
            SimulationResult result = ComputedResult(out string dir);
            DataTable table = result.ResultColl.GetAsDataTable();
            List<DataTableExporter> exporters = DataTableExporterCollection.ExportMachineList;
            Assert.Contains(exporters, e => e is DataTableCSVExporter);

            for (int i = 0; i < exporters.Count; i++)
            {
                string file = Path.Combine(dir, "export" + i + "." + exporters[i].Extension);
                DataTableExporterCollection.Export(table, file, i);
                Assert.True(new FileInfo(file).Length > 0, exporters[i].Code);
                if (exporters[i] is DataTableDBFExporter dbfExporter)
                {
                    CDBFFileRO dbf = new CDBFFileRO();
                    dbf.Open(file, dbfExporter.Encoding);
                    Assert.Equal(table.Rows.Count, dbf.RowCount);
                    Assert.Equal(table.Columns.Count, dbf.DataTable.Columns.Count);
                    dbf.Close();
                }
            }
        }

        [Fact]
        public void ResultExportsItselfAsExcelAndDbf()
        {
            SimulationResult result = ComputedResult(out string dir);
            string xls = Path.Combine(dir, "vysledek.xls"), dbf = Path.Combine(dir, "vysledek.dbf");
            result.ExportExcell(xls, null, null, true);
            result.ExportDBF(dbf, null, null);
            Assert.True(new FileInfo(xls).Length > 0);
            CDBFFileRO reader = new CDBFFileRO();
            reader.Open(dbf);
            Assert.Equal(3, reader.RowCount);
            reader.Close();
        }
    }
}
