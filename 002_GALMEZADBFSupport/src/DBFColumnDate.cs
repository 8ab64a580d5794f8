namespace GALMEZA.DBFSupport
{
    using System;
    using System.Text;

    /// <summary>
    /// Column type of Date.
	/// This type can store date.
    /// Format is 'YYYYMMDD'.
    /// Size is fixed 8 byte.
    /// </summary>
    public sealed class DBFColumnDate : CDBFColumn
    {

        /// <summary>
        /// Constructor of column.
        /// </summary>
        /// <param name="columnName">Name of column in DBF file.</param>
        public DBFColumnDate(string columnName)
            : base('D', "Date", columnName, 8)
        {
        }

        /// <summary>
        /// Writes the information in a Date column for debugging.
        /// </summary>
        /// <returns>String representation of Date column.</returns>
        public override string ToString()
        {
            return string.Format("{0} {1}", ColumnName, AbbrevOfType);
        }

        /// <summary>
        /// Format value for internal use.
        /// </summary>
        /// <param name="dataValue">Input value of column.</param>
        /// <param name="encoding">Character encoding to be used to encode string parameters.</param>
        /// <returns>Output format value.</returns>
		internal override byte[] GetValueParse(object dataValue, Encoding encoding)
        {
            // if column value is null, store empty value in dbf.
            if (dataValue == DBNull.Value)
            {
                // A null date is stored as eight spaces, matching the fixed 8-byte width of this
                // column.
                return new byte[8] { 32, 32, 32, 32, 32, 32, 32, 32 }; // default date value '        '
            }

            // Strings and other convertible values are parsed here, and a value that cannot be
            // converted throws.
            DateTime columnValue = Convert.ToDateTime(dataValue);

            // Encoding.Default is used here rather than the encoding parameter. The digits are
            // ASCII, so 5 March 2021 gives the 8 bytes "20210305" in single-byte and UTF-8
            // encodings.
            return Encoding.Default.GetBytes(columnValue.ToString("yyyyMMdd"));
        }
    }
}
