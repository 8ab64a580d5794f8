/*
 * Writes the table as XML with DataTable.WriteXml, to a file or a stream, after giving an unnamed
 * table a name.
 */
using System.Data;
using System.IO;

namespace GALMEZA.Exporting
{
    /// <summary>
    /// Exportuje do XML tabulky
    /// </summary>
    public class DataTableXMLExporter : DataTableExporter
    {
        public override string Code
        {
            get { return "XML"; }
        }

        public override string Name
        {
            get { return "Tabulka XML"; }
        }

        public override string Extension
        {
            get { return "xml"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            // WriteXml cannot serialize a table with no name, so a blank or whitespace-only
            // TableName is replaced on the caller's DataTable itself, and the new name remains
            // after the export.
            if (string.IsNullOrEmpty(dataTable.TableName.Trim()))
                dataTable.TableName = "TableName";
            dataTable.WriteXml(fileName);
        }

        public override void Export(DataTable dataTable, Stream stream)
        {
            if (string.IsNullOrEmpty(dataTable.TableName.Trim()))
                dataTable.TableName = "TableName";
            dataTable.WriteXml(stream);
        }
    }
}
