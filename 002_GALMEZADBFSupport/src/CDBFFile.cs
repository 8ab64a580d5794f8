#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace GALMEZA.DBFSupport
{
    /// <summary>
    /// Zápis DBF souboru (dBASE III): hlavička, popisy polí, ukončovací bajt 0x0D, záznamy
    /// s příznakem smazání a na konci bajt 0x1A. DataTable2DBF zapíše hlavičku a záznamy,
    /// Close doplní počet záznamů do hlavičky a soubor uzavře.
    /// </summary>
    public class CDBFFile
    {
        #region Structures

        /// <summary>
        /// Hlavička DBF souboru (32 bajtů).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DBFHeader
        {
            public byte version;
            public byte updateYear;
            public byte updateMonth;
            public byte updateDay;
            public int numRecords;
            public ushort headerLen;
            public ushort recordLen;
            public short reserved1;
            public byte incompleteTrans;
            public byte encryptionFlag;
            public int reserved2;
            public long reserved3;
            public byte MDXflag;
            public byte languageDriver;
            public short reserved4;
        }

        /// <summary>
        /// Popis jednoho pole (32 bajtů); jméno je ukončeno nulou.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct FieldDescriptor
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string fieldName;
            public char fieldType;
            public int address;
            public byte fieldLen;
            public byte count;
            public short reserved1;
            public byte workArea;
            public short reserved2;
            public byte flag;
            public long reserved3;
        }

        #endregion

        #region Constants

        private const byte headerTerminator = 0x0D;
        private const byte endOfFile = 0x1A;
        /// <summary>
        /// Mezera: příznak platného (nesmazaného) záznamu i výplň pole.
        /// </summary>
        private const byte space = 0x20;
        private const int columnCountMax = 255;
        private const int columnNameLengthMax = 10;

        #endregion

        #region Fields

        private string m_FileName;
        private Encoding m_Encoding = Encoding.Default;
        private DBFFileStatus m_Status = DBFFileStatus.DBFFileInitialize;
        private List<CDBFColumn> m_ColumnColl = new List<CDBFColumn>();
        private FileStream m_Stream;
        private int m_RecordCount;

        #endregion

        #region Constructors

        public CDBFFile() { }

        #endregion

        #region Properties

        /// <summary>
        /// Jméno zapisovaného souboru.
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Kódování textů; musí být nastaveno před zápisem dat.
        /// </summary>
        public Encoding Encoding
        {
            get { return m_Encoding; }
            set { m_Encoding = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Dokončí soubor: zapíše bajt 0x1A, doplní počet záznamů do hlavičky a soubor zavře.
        /// </summary>
        public void Close()
        {
            if (m_Status == DBFFileStatus.DBFFileOpen)
            {
                m_Stream.WriteByte(endOfFile);
                m_Stream.Seek(0, SeekOrigin.Begin);
                WriteStructure(GetHeader());
                m_Stream.Close();
            }
            m_Status = DBFFileStatus.DBFFileClose;
        }

        /// <summary>
        /// Zapíše tabulku do DBF souboru. Typ sloupce určuje DataType: text → Character, DateTime → Date,
        /// číslo → Numeric. Jména sloupců se upraví pro DBF (velká písmena bez diakritiky, nejvýše 10 znaků).
        /// </summary>
        /// <param name="dbfFile">Nový (dosud nezapsaný) DBF soubor.</param>
        /// <param name="dataTable">Tabulka.</param>
        /// <param name="exportedColumnList">Exportované sloupce (podle jména); null = všechny.</param>
        /// <param name="sortedColumnList">Sloupce pro vzestupné řazení (podle jména); null = bez řazení.</param>
        public static void DataTable2DBF(CDBFFile dbfFile, DataTable dataTable, List<DataColumn> exportedColumnList, List<DataColumn> sortedColumnList)
        {
            if (dbfFile.m_Status != DBFFileStatus.DBFFileInitialize)
                throw new DBFFileOperationForbiddenException();

            // Columns are taken by name: the lists may come from another instance of the same table.
            List<DataColumn> columnList = new List<DataColumn>();
            foreach (DataColumn column in (exportedColumnList == null) ? (System.Collections.IEnumerable)dataTable.Columns : exportedColumnList)
                columnList.Add(dataTable.Columns[column.ColumnName]);
            if (columnList.Count > columnCountMax)
                throw new DBFColumnCountExceedException(columnList[columnCountMax].ColumnName);

            DataView dataView = new DataView(dataTable);
            if (sortedColumnList != null && sortedColumnList.Count > 0)
            {
                List<string> sortColl = new List<string>();
                foreach (DataColumn column in sortedColumnList)
                    sortColl.Add("[" + column.ColumnName.Replace("]", "\\]") + "]");
                dataView.Sort = string.Join(", ", sortColl.ToArray());
            }

            List<string> nameColl = new List<string>();
            foreach (DataColumn column in columnList)
            {
                string name = GetColumnName(column.ColumnName, nameColl);
                nameColl.Add(name);
                dbfFile.m_ColumnColl.Add(dbfFile.CreateColumn(column, name, dataView));
            }

            dbfFile.Open();
            foreach (DataRowView rowView in dataView)
            {
                object[] values = new object[columnList.Count];
                for (int i = 0; i < columnList.Count; i++)
                    values[i] = rowView.Row[columnList[i]];
                dbfFile.WriteRecord(values);
            }
        }

        /// <summary>
        /// Vytvoří sloupec DBF podle typu sloupce tabulky. Šířka textového sloupce je nejdelší hodnota
        /// v bajtech (1 až 254).
        /// </summary>
        private CDBFColumn CreateColumn(DataColumn column, string name, DataView dataView)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    int size = 1;
                    foreach (DataRowView rowView in dataView)
                        size = Math.Max(size, m_Encoding.GetByteCount(Convert.ToString(rowView.Row[column])));
                    return new DBFColumnCharacter(name, Math.Min(size, 254));
                case TypeCode.DateTime:
                    return new DBFColumnDate(name);
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                    return new DBFColumnNumeric(name, 11, 0);
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return new DBFColumnNumeric(name, 19, 0);
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return new DBFColumnNumeric(name, 19, 10);
                default:
                    throw new DBFFileNotSupportedDataTypeException(column.ColumnName, column.DataType.Name);
            }
        }

        /// <summary>
        /// Jméno sloupce pro DBF: velká písmena bez diakritiky, jiné znaky než 'A'-'Z', '0'-'9' jako '_',
        /// nejvýše 10 znaků, na začátku písmeno; opakované jméno dostane na konec pořadové číslo.
        /// </summary>
        private static string GetColumnName(string columnName, List<string> nameColl)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in ASCIIEncodingNoCZ.ASCIINoCZ.GetString(ASCIIEncodingNoCZ.ASCIINoCZ.GetBytes(columnName)).ToUpperInvariant())
                sb.Append(((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')) ? c : '_');
            if (sb.Length == 0 || sb[0] < 'A' || sb[0] > 'Z')
                sb.Insert(0, 'F');
            string baseName = (sb.Length > columnNameLengthMax) ? sb.ToString(0, columnNameLengthMax) : sb.ToString();
            string name = baseName;
            for (int i = 1; nameColl.Contains(name); i++)
            {
                string suffix = i.ToString();
                name = baseName.Substring(0, Math.Min(baseName.Length, columnNameLengthMax - suffix.Length)) + suffix;
            }
            return name;
        }

        /// <summary>
        /// Vytvoří soubor a zapíše hlavičku, popisy polí a ukončovací bajt.
        /// </summary>
        private void Open()
        {
            m_Stream = new FileStream(m_FileName, FileMode.Create, FileAccess.Write);
            m_Status = DBFFileStatus.DBFFileOpen;
            WriteStructure(GetHeader());
            foreach (CDBFColumn column in m_ColumnColl)
            {
                FieldDescriptor fd = new FieldDescriptor();
                fd.fieldName = column.ColumnName;
                fd.fieldType = column.AbbrevOfType;
                fd.fieldLen = (byte)column.ColumnSize;
                fd.count = (byte)column.DecimalSize;
                WriteStructure(fd);
            }
            m_Stream.WriteByte(headerTerminator);
        }

        /// <summary>
        /// Zapíše jeden platný záznam; každé pole má přesně šířku sloupce.
        /// </summary>
        private void WriteRecord(object[] values)
        {
            m_Stream.WriteByte(space);
            for (int i = 0; i < m_ColumnColl.Count; i++)
            {
                CDBFColumn column = m_ColumnColl[i];
                byte[] bytes;
                try
                {
                    bytes = column.GetValueParse(values[i], m_Encoding);
                }
                catch (Exception ex) when (!(ex is DBFInvalidColumnValueException))
                {
                    throw new DBFInvalidValueParsingException(column.ColumnName, values[i], ex);
                }
                m_Stream.Write(bytes, 0, Math.Min(bytes.Length, column.ColumnSize));
                for (int j = bytes.Length; j < column.ColumnSize; j++)
                    m_Stream.WriteByte(space);
            }
            m_RecordCount++;
        }

        /// <summary>
        /// Hlavička podle sloupců a dosud zapsaných záznamů.
        /// </summary>
        private DBFHeader GetHeader()
        {
            DBFHeader header = new DBFHeader();
            header.version = 0x03;
            header.updateYear = (byte)(DateTime.Today.Year - 1900);
            header.updateMonth = (byte)DateTime.Today.Month;
            header.updateDay = (byte)DateTime.Today.Day;
            header.numRecords = m_RecordCount;
            header.headerLen = (ushort)(Marshal.SizeOf(typeof(DBFHeader)) + m_ColumnColl.Count * Marshal.SizeOf(typeof(FieldDescriptor)) + 1);
            int recordLen = 1;
            foreach (CDBFColumn column in m_ColumnColl)
                recordLen += column.ColumnSize;
            header.recordLen = (ushort)recordLen;
            return header;
        }

        /// <summary>
        /// Zapíše strukturu bajt po bajtu tak, jak ji CDBFFileRO čte (Marshal.PtrToStructure).
        /// </summary>
        private void WriteStructure(object structure)
        {
            byte[] bytes = new byte[Marshal.SizeOf(structure)];
            GCHandle pinnedPacket = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(structure, pinnedPacket.AddrOfPinnedObject(), false);
            }
            finally
            {
                pinnedPacket.Free();
            }
            m_Stream.Write(bytes, 0, bytes.Length);
        }

        #endregion
    }
}
