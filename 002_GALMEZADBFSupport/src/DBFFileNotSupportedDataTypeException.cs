namespace GALMEZA.DBFSupport
{
	using System;

	/// <summary>
	/// DBFFile not supported this datatype.
	/// </summary>
	public class DBFFileNotSupportedDataTypeException : Exception
	{
		/// <summary>
		/// Constructor of class DBFFileNotSupportedDataTypeException.
		/// </summary>
		/// <param name="columnName">Column name.</param>
		/// <param name="dataTypeName">DataType name.</param>
		public DBFFileNotSupportedDataTypeException(string columnName, string dataTypeName)
			: base(string.Format("DBFFile not supported this datatype (Name: '{0}', Type: {1}).",
				columnName, dataTypeName))
		{
		}
	}
}
