namespace GALMEZA.DBFSupport
{
    using System;

    /// <summary>
    /// Operation forbidden. This is thrown when writting new data into existing file.
    /// </summary>
    public class DBFFileOperationForbiddenException : Exception
    {

        /// <summary>
        /// Constructor of class DBFFileOperationForbidden.
        /// </summary>
        public DBFFileOperationForbiddenException()
            : base("Operation forbidden.")
        {

        }
    }
}
