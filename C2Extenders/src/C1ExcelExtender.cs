using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace C2Extenders
{
    /// <summary>
    /// Převod tabulky DataTable do sešitu aplikace Excel (.xls nebo .xlsx). Čísla se zapisují
    /// jako čísla, data jako datum, ostatní jako text; první řádek může nést titulky sloupců.
    /// </summary>
    public class C1ExcelExtender
    {
        private readonly DataView m_View;
        private readonly List<DataColumn> m_ColumnList;
        private readonly bool m_IncludeColumnHeader;

        private C1ExcelExtender(DataView view, List<DataColumn> columnList, bool includeColumnHeader)
        {
            m_View = view;
            m_ColumnList = columnList;
            m_IncludeColumnHeader = includeColumnHeader;
        }

        /// <summary>
        /// Celá tabulka se všemi sloupci, v pořadí řádků tabulky, s hlavičkou
        /// </summary>
        public static C1ExcelExtender DataTable2ExcelBook(DataTable dataTable)
        {
            return DataTable2ExcelBook(dataTable, null, null, true);
        }

        /// <summary>
        /// Sloupce se hledají podle jména, takže seznamy mohou pocházet z jiné instance tabulky
        /// se stejnými sloupci.
        /// </summary>
        /// <param name="dataTable">Tabulka k exportu</param>
        /// <param name="exportedColumnList">Exportované sloupce v tomto pořadí (null = všechny)</param>
        /// <param name="sortedColumnList">Sloupce, podle kterých se řádky vzestupně seřadí (null = bez řazení)</param>
        /// <param name="includeColumnHeader">Zda první řádek obsahuje titulky sloupců</param>
        public static C1ExcelExtender DataTable2ExcelBook(DataTable dataTable, List<DataColumn> exportedColumnList,
                                                          List<DataColumn> sortedColumnList, bool includeColumnHeader)
        {
            List<DataColumn> columnList = new List<DataColumn>();
            if (exportedColumnList == null)
                foreach (DataColumn column in dataTable.Columns)
                    columnList.Add(column);
            else
                foreach (DataColumn column in exportedColumnList)
                    columnList.Add(dataTable.Columns[column.ColumnName]);

            DataView view = new DataView(dataTable);
            if (sortedColumnList != null && sortedColumnList.Count > 0)
                view.Sort = string.Join(", ", sortedColumnList.ConvertAll(it => "[" + it.ColumnName + "]").ToArray());
            return new C1ExcelExtender(view, columnList, includeColumnHeader);
        }

        /// <summary>
        /// Uloží sešit; přípona .xlsx volí formát OpenXml, jinak Excel 97-2003
        /// </summary>
        public void Save(string fileName)
        {
            bool isXlsx = string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase);
            Save(fileName, isXlsx ? C1.C1Excel.FileFormat.OpenXml : C1.C1Excel.FileFormat.Biff8);
        }

        public void Save(string fileName, C1.C1Excel.FileFormat format)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Save(stream, format);
        }

        /// <summary>
        /// Zapíše sešit do streamu; stream zůstane otevřený
        /// </summary>
        public void Save(Stream stream, C1.C1Excel.FileFormat format)
        {
            IWorkbook book = format == C1.C1Excel.FileFormat.OpenXml ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            string sheetName = string.IsNullOrEmpty(m_View.Table.TableName) ? "List1" : m_View.Table.TableName;
            ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(sheetName));
            ICellStyle dateStyle = book.CreateCellStyle();
            dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");

            int rowIndex = 0;
            if (m_IncludeColumnHeader)
            {
                IRow header = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < m_ColumnList.Count; i++)
                {
                    DataColumn column = m_ColumnList[i];
                    header.CreateCell(i).SetCellValue(string.IsNullOrEmpty(column.Caption) ? column.ColumnName : column.Caption);
                }
            }
            foreach (DataRowView rowView in m_View)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < m_ColumnList.Count; i++)
                    SetCellValue(row.CreateCell(i), rowView.Row[m_ColumnList[i]], dateStyle);
            }
            book.Write(stream, true);
        }

        /// <summary>
        /// Číselné typy jako číslo (float přes svůj nejkratší zápis, aby 0.1f nebylo 0.100000001),
        /// DateTime jako datum, bool jako logická hodnota, DBNull jako prázdná buňka, jinak text.
        /// </summary>
        private static void SetCellValue(ICell cell, object value, ICellStyle dateStyle)
        {
            if (value == null || value is DBNull)
                return;
            if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
                cell.CellStyle = dateStyle;
            }
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is float)
                cell.SetCellValue(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            else if (value is double || value is decimal || value is int || value is long || value is short || value is byte
                     || value is sbyte || value is uint || value is ulong || value is ushort)
                cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            else
                cell.SetCellValue(value.ToString());
        }
    }
}
