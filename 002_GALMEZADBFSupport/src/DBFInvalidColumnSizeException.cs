namespace GALMEZA.DBFSupport
{
    using System;

    /// <summary>
    /// Invalid column size. This is thrown when column size is out of the valid interval.
    /// </summary>
    public class DBFInvalidColumnSizeException : Exception
    {

        /// <summary>
        /// Constructor of class DBFInvalidColumnSizeException.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="columnSize">Column size.</param>
        /// <param name="columnSizeMin">Minimal size of column.</param>
        /// <param name="columnSizeMax">Maximal size of column.</param>
        public DBFInvalidColumnSizeException(string columnName, int columnSize, int columnSizeMin, int columnSizeMax)
            : base(string.Format("Invalid column size (Name: '{0}', Size: {1}, Valid size: <{2};{3}> ). ",
                columnName, columnSize, columnSizeMin, columnSizeMax))
        {

        }
    }
}
