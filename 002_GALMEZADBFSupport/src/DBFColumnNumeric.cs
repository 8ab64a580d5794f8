namespace GALMEZA.DBFSupport
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Column type of Numeric.
    /// This type stores a number as text aligned to the right, e.g. "   12.50".
    /// </summary>
    public sealed class DBFColumnNumeric : CDBFColumn
    {
        /// <summary>
        /// Minimal size of column.
        /// </summary>
        private const int columnSizeMin = 1;

        /// <summary>
        /// Maximal size of column.
        /// </summary>
        private const int columnSizeMax = 19;

        private int m_DecimalSize;

        /// <summary>
        /// Constructor of column.
        /// </summary>
        /// <param name="columnName">Name of column in DBF file.</param>
        /// <param name="columnSize">Size of column from interval &lt;1; 19&gt;.</param>
        /// <param name="decimalSize">Count of decimal places, 0 or at most columnSize - 2.</param>
        public DBFColumnNumeric(string columnName, int columnSize, int decimalSize)
            : base('N', "Numeric", columnName, columnSize)
        {
            if (columnSize < columnSizeMin || columnSize > columnSizeMax)
                throw new DBFInvalidColumnSizeException(columnName, columnSize, columnSizeMin, columnSizeMax);
            if (decimalSize < 0 || (decimalSize > 0 && decimalSize > columnSize - 2))
                throw new DBFInvalidColumnDecimalSizeException(columnName, decimalSize);
            m_DecimalSize = decimalSize;
        }

        /// <summary>
        /// Count of decimal places.
        /// </summary>
        public override int DecimalSize
        {
            get { return m_DecimalSize; }
        }

        /// <summary>
        /// Writes the information in a Numeric column for debugging.
        /// </summary>
        /// <returns>String representation of Numeric column.</returns>
        public override string ToString()
        {
            return string.Format("{0} {1}({2},{3})", ColumnName, AbbrevOfType, ColumnSize, DecimalSize);
        }

        /// <summary>
        /// Format value for internal use. A null value and a value that is not a finite number
        /// (NaN, infinity) are stored as spaces, which a reader takes as an empty value.
        /// </summary>
        /// <param name="dataValue">Input value of column.</param>
        /// <param name="encoding">Character encoding (the digits are ASCII in every encoding used).</param>
        /// <returns>Output format value.</returns>
        internal override byte[] GetValueParse(object dataValue, Encoding encoding)
        {
            string value = string.Empty;
            if (dataValue != DBNull.Value)
            {
                double number = Convert.ToDouble(dataValue, CultureInfo.InvariantCulture);
                if (!double.IsNaN(number) && !double.IsInfinity(number))
                {
                    // A float goes through its shortest round-trip text, so 0.1f is written as 0.1
                    // and -1100000.5f keeps all its digits.
                    if (dataValue is float)
                        dataValue = decimal.Parse(((float)dataValue).ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
                    value = ((IFormattable)dataValue).ToString("F" + m_DecimalSize.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
            }
            if (value.Length > ColumnSize)
                throw new DBFInvalidColumnValueException(ColumnName);
            return Encoding.ASCII.GetBytes(value.PadLeft(ColumnSize, ' '));
        }
    }
}
