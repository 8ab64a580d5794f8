namespace GALMEZA.DBFSupport
{
    using System;

    /// <summary>
    /// Invalid column name length. This is thrown when column name have invalid length.
    /// </summary>
    public class DBFInvalidColumnNameLengthException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnNameLength.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        public DBFInvalidColumnNameLengthException(string columnName)
            : base(string.Format("Invalid column name length (Name: '{0}', Length: {1}, Valid length: <1;10> ). ",
                columnName, columnName.Length))
        {

        }
    }

    /// <summary>
    /// Invalid column name character. This is thrown when column name have invalid character.
    /// </summary>
    public class DBFInvalidColumnNameCharException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnNameCharacter.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="invalidChar">Invalid character.</param>
        public DBFInvalidColumnNameCharException(string columnName, char invalidChar)
            : base(string.Format("Invalid column name character (Name: '{0}', Invalid char: {1}, Valid: 'A'-'Z', '0'-'9' and '_' ). ",
                columnName, invalidChar))
        {

        }
    }

    /// <summary>
    /// Invalid column name first character. This is thrown when column name have invalid first character.
    /// </summary>
    public class DBFInvalidColumnNameFirstCharException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnNameFirstChar.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="invalidChar">Invalid character.</param>
        public DBFInvalidColumnNameFirstCharException(string columnName, char invalidChar)
            : base(string.Format("Invalid column name first character (Name: '{0}', Invalid char: {1}, Valid: 'A'-'Z' ). ",
                columnName, invalidChar))
        {

        }
    }

    /// <summary>
    /// Invalid column decimal size. This is thrown when column decimal size is invalid.
	/// Decimal size must be at least 2 less than the field width and least or equal than 0.
    /// </summary>
    public class DBFInvalidColumnDecimalSizeException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnDecimalSize.
        /// </summary>
		/// <param name="columnName">Column name.</param>
		/// <param name="decimalSize">Decimal size.</param>
        public DBFInvalidColumnDecimalSizeException(string columnName, int decimalSize)
            : base(string.Format("Invalid column decimal size (Name: '{0}', Decimal size: {1}, Valid size: must be at least 2 less than the field width and least or equal than 0).",
                columnName, decimalSize))
        {

        }
    }

    /// <summary>
    /// Invalid column value. This is thrown when column value is invalid.
    /// </summary>
    public class DBFInvalidColumnValueException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnValue.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        public DBFInvalidColumnValueException(string columnName)
            : base(string.Format("Invalid column value (Name: '{0}').",
                columnName))
        {

        }
    }

    /// <summary>
    /// Duplicate column name. This is thrown when already added column with same name in file.
    /// </summary>
    public class DBFColumnDuplicateNameException : Exception
    {

        /// <summary>
        /// Constructor of class DBFColumnDuplicateName.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        public DBFColumnDuplicateNameException(string columnName)
            : base(string.Format("Duplicate column name (Name: '{0}').",
                columnName))
        {

        }
    }

    /// <summary>
    /// Column count exceed. This is thrown when count of column count exceed 255 column.
    /// </summary>
    public class DBFColumnCountExceedException : Exception
    {

        /// <summary>
        /// Constructor of class DBFColumnCountExceed.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        public DBFColumnCountExceedException(string columnName)
            : base(string.Format("Column count exceed (Name: {0}, Max. count: 255).",
                columnName))
        {

        }
    }

    /// <summary>
    /// Invalid value parsing. This is thrown when column input value is invalid.
    /// </summary>
    public class DBFInvalidValueParsingException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidValueParsing.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="columnValue">Column value.</param>
        /// <param name="ex">Exception.</param>
        public DBFInvalidValueParsingException(string columnName, object columnValue, Exception ex)
            : base(string.Format("Invalid value parsing (Name: {0}, Value: '{1}').\r\n\r\n{2}",
                columnName, columnValue, ex.Message))
        {

        }
    }
}
