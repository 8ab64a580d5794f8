namespace GALMEZA.DBFSupport
{
    using System;
    using System.Text;

    /// <summary>
    /// Základ sloupce DBF souboru: jméno, typ a šířka pole v záznamu.
    /// </summary>
    public abstract class CDBFColumn
    {
        /// <summary>
        /// Maximální délka jména sloupce.
        /// </summary>
        private const int columnNameLengthMax = 10;

        private char m_AbbrevOfType;
        private string m_ColumnName;
        private int m_ColumnSize;

        /// <summary>
        /// Konstruktor sloupce. Jméno musí mít 1 až 10 znaků 'A'-'Z', '0'-'9' a '_' a začínat písmenem.
        /// </summary>
        /// <param name="type">Zkratka typu v DBF souboru (např. 'C').</param>
        /// <param name="typeName">Název typu (jen pro čtenáře volajícího kódu, neukládá se).</param>
        /// <param name="columnName">Jméno sloupce v DBF souboru.</param>
        /// <param name="size">Šířka pole v bajtech.</param>
        protected CDBFColumn(char type, string typeName, string columnName, int size)
        {
            if (columnName.Length < 1 || columnName.Length > columnNameLengthMax)
                throw new DBFInvalidColumnNameLengthException(columnName);
            if (columnName[0] < 'A' || columnName[0] > 'Z')
                throw new DBFInvalidColumnNameFirstCharException(columnName, columnName[0]);
            foreach (char c in columnName)
            {
                if (!(c >= 'A' && c <= 'Z') && !(c >= '0' && c <= '9') && c != '_')
                    throw new DBFInvalidColumnNameCharException(columnName, c);
            }
            m_AbbrevOfType = type;
            m_ColumnName = columnName;
            m_ColumnSize = size;
        }

        /// <summary>
        /// Jméno sloupce v DBF souboru.
        /// </summary>
        public string ColumnName
        {
            get { return m_ColumnName; }
        }

        /// <summary>
        /// Zkratka typu sloupce (např. 'C', 'D', 'N').
        /// </summary>
        public char AbbrevOfType
        {
            get { return m_AbbrevOfType; }
        }

        /// <summary>
        /// Šířka pole v bajtech.
        /// </summary>
        public int ColumnSize
        {
            get { return m_ColumnSize; }
        }

        /// <summary>
        /// Počet desetinných míst (jen u číselných sloupců, jinak 0).
        /// </summary>
        public virtual int DecimalSize
        {
            get { return 0; }
        }

        /// <summary>
        /// Převede hodnotu na bajty pole záznamu.
        /// </summary>
        /// <param name="dataValue">Hodnota sloupce.</param>
        /// <param name="encoding">Kódování textu.</param>
        /// <returns>Bajty pole.</returns>
        internal abstract byte[] GetValueParse(object dataValue, Encoding encoding);
    }
}
