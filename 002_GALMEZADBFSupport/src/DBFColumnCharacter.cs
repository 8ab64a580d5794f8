namespace GALMEZA.DBFSupport
{
    using System;
    using System.Text;

    /// <summary>
    /// Column type of Character.
	/// This type can store letters or any other character.
    /// </summary>
    public sealed class DBFColumnCharacter : CDBFColumn
    {

        /// <summary>
        /// Minimal size of column.
        /// </summary>
        private const int columnSizeMin = 1;

        /// <summary>
        /// Maximal size of column.
        /// </summary>
        private const int columnSizeMax = 254;

        /// <summary>
        /// Constructor of column.
        /// </summary>
        /// <param name="columnName">Name of column in DBF file.</param>
        /// <param name="columnSize">Size of column from interval &lt;1; 254&gt;.</param>
        public DBFColumnCharacter(string columnName, int columnSize) 
			: base('C', "Character", columnName, columnSize)
        {
			// Checked after the base constructor has already run, so an out-of-range size such as
			// 0 or 255 throws without a column ever being returned to the caller.
			if (columnSize < columnSizeMin || columnSize > columnSizeMax)
				throw new DBFInvalidColumnSizeException(columnName, columnSize, columnSizeMin, columnSizeMax);
        }

        /// <summary>
        /// Writes the information in a Character column for debugging.
        /// </summary>
        /// <returns>String representation of Character column.</returns>
        public override string ToString()
        {
            return string.Format("{0} {1}({2})", ColumnName, AbbrevOfType, ColumnSize);
        }

        /// <summary>
        /// Format value for internal use.
        /// </summary>
        /// <param name="dataValue">Input value of column.</param>
        /// <param name="encoding">Character encoding to be used to encode string parameters.</param>
        /// <returns>Output format value.</returns>
		internal override byte[] GetValueParse(object dataValue, Encoding encoding)
        {
            // A database null becomes an empty string, which the padding below turns into a column
            // of spaces.
            if (dataValue == DBNull.Value)
                dataValue = "";

            // Pads or truncates to exactly ColumnSize bytes, so with size 5 "AB" becomes "AB
            // " and "ABCDEFG" becomes "ABCDE". Characters are dropped from the end until the
            // encoded value fits, and the rest of the column is filled with spaces.
            string value = Convert.ToString(dataValue).PadRight(ColumnSize, ' ').Substring(0, ColumnSize);
            while (value.Length > 0 && encoding.GetByteCount(value) > ColumnSize)
                value = value.Substring(0, value.Length - 1);
            byte[] encoded = encoding.GetBytes(value);
            byte[] result = new byte[ColumnSize];
            for (int i = 0; i < result.Length; i++)
                result[i] = 0x20;
            Array.Copy(encoded, result, encoded.Length);
            return result;
        }
    }
}
