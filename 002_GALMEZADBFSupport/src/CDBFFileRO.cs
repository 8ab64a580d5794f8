/*
 * Reads a DBF file's header and field descriptors into CDBFFile structs by marshaling raw bytes,
 * then builds an empty DataTable whose columns follow the field types. After that, GetDataArray
 * seeks to one record by index and decodes its fields into an object array. Open and GetDataArray
 * share the stream, reader, header and descriptor list, so Open must run before any GetDataArray
 * call. Close releases the stream.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using System.Globalization;

#endregion

namespace GALMEZA.DBFSupport
{
    /// <summary>
    /// Holds one opened file: Open fills the header and descriptor list that GetDataArray later
    /// uses to find and decode records.
    /// </summary>
    public class CDBFFileRO
    {
        #region Constants

        /// <summary>
        /// Keys under which Open stores each column's field length and decimal count in
        /// DataColumn.ExtendedProperties.
        /// </summary>
        public const String FIELD_LENGHT = "FIELD_LENGHT";
        public const String FIELD_PRECISION = "FIELD_PRECISION";

        #endregion

        #region Properties

        /// <summary>
        /// When true, GetDataArray trims 'C' field values; it is false until set.
        /// </summary>
        public bool IsStringTrim { get { return _IsStringTrim; } set { _IsStringTrim = value; } }
        public Encoding Encoding { get { return _Encoding; } }

        public DataTable DataTable { get { return _DataTable; } }
        /// <summary>
        /// Record count copied from the header's numRecords in Open; zero before Open runs.
        /// </summary>
        public Int32 RowCount { get { return _RowCount; } }

        #endregion

        #region Field

        private bool _IsStringTrim;
        private Encoding _Encoding;

        private Int32 _RowCount;

        FileStream _Stream;
        BinaryReader _BinaryReader;
        CDBFFile.DBFHeader _Header;

        DataTable _DataTable = new DataTable();
        List<CDBFFile.FieldDescriptor> _FieldList = new List<CDBFFile.FieldDescriptor>();

        #endregion

        #region Constructors

        public CDBFFileRO() { }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the stream passed to or opened by Open, and does nothing if Open was never
        /// called.
        /// </summary>
        public void Close()
        {
            if (_Stream != null)
            {
                _Stream.Close();
                _Stream.Dispose();
            }
        }

        public void Open(String fileName)
        {
            Open(fileName, Encoding.Default); 
        }

        public void Open(FileStream stream)
        {
            Open(stream, Encoding.Default);
        }

        public void Open(String fileName, Encoding encoding)
        {
            // Checked first so that a missing path gives a FileNotFoundException that carries the
            // file name.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("File not found.", fileName);
            }
            // The stream opened here stays in _Stream and is released only by Close.
            Open(File.OpenRead(fileName), encoding);
        }

        public void Open(FileStream stream, Encoding encoding)
        {
            // Stored before parsing, so Close can still release the stream if parsing below
            // throws.
            _Stream = stream;
            _Encoding = encoding;

            try
            {
                _BinaryReader = new BinaryReader(stream);

                // The header struct's marshaled size sets how many bytes are read, and a short
                // read throws before PtrToStructure could read past the buffer.
                Int32 headerSize = Marshal.SizeOf(typeof(CDBFFile.DBFHeader));
                Byte[] headerBytes = _BinaryReader.ReadBytes(headerSize);
                if (headerBytes.Length < headerSize)
                {
                    throw new EndOfStreamException("Unexpected end of file while reading the header.");
                }

                // Pinning keeps the byte array from moving while PtrToStructure copies it into a
                // DBFHeader.
                GCHandle pinnedPacket = GCHandle.Alloc(headerBytes,
                    GCHandleType.Pinned);

                _Header = (CDBFFile.DBFHeader)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(),
                                        typeof(CDBFFile.DBFHeader));

                _RowCount = _Header.numRecords;

                pinnedPacket.Free();

                // Descriptors follow the header back to back until a 0x0D byte. PeekChar looks
                // without consuming, so each pass reads one whole descriptor, and reaching the end
                // of the stream before the terminator throws.
                Int32 descriptorSize = Marshal.SizeOf(typeof(CDBFFile.FieldDescriptor));
                Int32 nextChar;
                while ((nextChar = _BinaryReader.PeekChar()) != 0x0D)
                {
                    if (nextChar == -1)
                    {
                        throw new EndOfStreamException("Unexpected end of file while reading field descriptors.");
                    }

                    Byte[] descriptorBytes = _BinaryReader.ReadBytes(descriptorSize);
                    if (descriptorBytes.Length < descriptorSize)
                    {
                        throw new EndOfStreamException("Unexpected end of file while reading field descriptors.");
                    }

                    pinnedPacket = GCHandle.Alloc(descriptorBytes,
                                                    GCHandleType.Pinned);

                    _FieldList.Add((CDBFFile.FieldDescriptor)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(),
                                            typeof(CDBFFile.FieldDescriptor)));

                    pinnedPacket.Free();
                }

                // Skips to headerLen + 1 and reads one record's length of bytes.
                _BinaryReader.BaseStream.Seek(_Header.headerLen + 1, SeekOrigin.Begin);

                BinaryReader recordReader = new BinaryReader(new MemoryStream(_BinaryReader.ReadBytes((int)(_Header.recordLen))));

                DataColumn column = null;
                // Each descriptor becomes one column in file order, so column k lines up with slot
                // k + 1 of GetDataArray's result.
                foreach (CDBFFile.FieldDescriptor fd in _FieldList)
                {
                    String fieldValue = encoding.GetString(recordReader.ReadBytes(fd.fieldLen));

                    switch (fd.fieldType)
                    {
                        case 'C': // Character
                            column = new DataColumn(fd.fieldName, typeof(String));
                            column.MaxLength = fd.fieldLen;
                            break;
                        case 'D': // Date
                            column = new DataColumn(fd.fieldName, typeof(DateTime));
                            break;
                        // Logical fields become Boolean columns, and GetDataArray maps their
                        // single byte to true or false.
                        case 'L':
                            column = new DataColumn(fd.fieldName, typeof(Boolean));
                            break;
                        case 'F':
                            column = new DataColumn(fd.fieldName, typeof(Double));
                            break;
                        // Type 'E' and any type not listed here get a String column.
                        case 'E':
                        default:
                            column = new DataColumn(fd.fieldName, typeof(String));
                            break;
                        case 'N':
                            // Zero decimals and at most 9 digits map to Int32, and anything else
                            // maps to Decimal, so every value the field can hold fits its column.
                            if (fd.count == 0 && fd.fieldLen < 10)
                            {
                                column = new DataColumn(fd.fieldName, typeof(Int32));
                            }
                            else
                            {
                                column = new DataColumn(fd.fieldName, typeof(Decimal));
                            }
                            break;
                    }

                    // Add throws on a duplicate key, and every field gets its own new column, so
                    // each key is added once per column.
                    column.ExtendedProperties.Add(FIELD_LENGHT, (Int32)fd.fieldLen);
                    column.ExtendedProperties.Add(FIELD_PRECISION, (Int32)fd.count);

                    // Columns.Add throws if two descriptors share a name.
                    _DataTable.Columns.Add(column);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the record at a zero-based index as an array one longer than the field list.
        /// Slot 0 holds DataRowState.Deleted when the record starts with '*' and stays null
        /// otherwise. Slots 1 to n hold the field values.
        /// </summary>
        public Object[] GetDataArray(Int32 index)
        {
            Object[] dataArray = new Object[_FieldList.Count + 1];
            Int32 i = 0;

            // Example: with headerLen 97 and recordLen 51, index 2 seeks to 97 + 102 = 199.
            _BinaryReader.BaseStream.Seek(_Header.headerLen + (index * _Header.recordLen), SeekOrigin.Begin);
            // The whole record is copied into a memory stream so that fields are read in sequence
            // without moving the file stream.
            BinaryReader recordReader = new BinaryReader(new MemoryStream(_BinaryReader.ReadBytes((Int32)(_Header.recordLen))));

            // The first byte is the deletion flag, and reading it here means the field reads below
            // start at the first field.
            if (recordReader.ReadChar() == '*')
            {
                dataArray[0] = DataRowState.Deleted;
            }

            foreach (CDBFFile.FieldDescriptor fd in _FieldList)
            {
                // i is advanced before use, which leaves slot 0 for the deletion flag.
                i++;

                switch (fd.fieldType)
                {
                    case 'C': // Character
                        if (IsStringTrim)
	                    {
                            dataArray[i] = this._Encoding.GetString(recordReader.ReadBytes(fd.fieldLen)).Trim();
	                    }
                        else
                        {
                            dataArray[i] = this._Encoding.GetString(recordReader.ReadBytes(fd.fieldLen));
                        }
                        break;
                    case 'D': // Date
                        DateTime dateTimeValue;

                        // Always reads a fixed 8 characters in yyyyMMdd form, whatever fieldLen
                        // says.
                        String dateValue = this._Encoding.GetString(recordReader.ReadBytes(8));
                        dateTimeValue = new DateTime(1900, 1, 1);
                        DateTime.TryParseExact(dateValue, "yyyyMMdd", 
                            NumberFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTimeValue);
                        dataArray[i] = dateTimeValue;
                        break;
                    case 'L':
                        // 'Y', 'y', 'T' and 't' count as true, and anything else such as '?' gives false.
                        Byte logicalValue = recordReader.ReadByte();
                        dataArray[i] = logicalValue == 'Y' || logicalValue == 'y' || logicalValue == 'T' || logicalValue == 't';
                        break;
                    case 'F':
                        // Commas become dots so that "12,5" parses under the invariant culture as
                        // 12.5, and text that does not parse leaves 0.
                        String value2 = this._Encoding.GetString(recordReader.ReadBytes(fd.fieldLen)).Trim().Replace(",", ".");
                        Double dblValue = 0;
                        Double.TryParse(value2, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out dblValue);

                        dataArray[i] = dblValue;
                        break;
                    case 'E':
                    default:
                        // Read as text, like the String column that Open makes for them, so the
                        // later fields keep their offsets.
                        dataArray[i] = this._Encoding.GetString(recordReader.ReadBytes(fd.fieldLen));
                        break;
                    case 'N':
                        String value = this._Encoding.GetString(recordReader.ReadBytes(fd.fieldLen)).Trim().Replace(",", ".");
                        // A blank numeric field becomes DBNull rather than 0.
                        if (String.IsNullOrEmpty(value))
                        {
                            dataArray[i] = DBNull.Value;
                            break;
                        }

                        // Same rule as Open, so the value's type matches its column. For example,
                        // fieldLen 5 with count 0 gives Int32, while fieldLen 10 or any decimals
                        // gives Decimal.
                        if (fd.count == 0 && fd.fieldLen < 10)
                        {
                            Int32 int32Value = 0;
                            // TryParse leaves 0 when the text does not parse as an integer.
                            Int32.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out int32Value); 

                            dataArray[i] = int32Value;
                        }
                        else
                        {
                            Decimal decValue = 0;
                            Decimal.TryParse(value, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out decValue); 
                            
                            dataArray[i] = decValue;
                        }
                         break;
                }
            }

            // Only the per-record reader is closed, and the file stream stays open for later
            // calls.
            recordReader.Close();

            return dataArray;
        }

        #endregion
    }
}
