/*
 * Reads altitudes from a binary raster file. A header gives a type switch, the column and row
 * counts, the lower-left corner, the cell size and a no-data value whose width follows the switch,
 * and the cells follow as a row-major grid. GetAltitude turns a map point into a cell offset,
 * seeks to it and reads one value. When IsInit is false, each call loads the whole file into
 * memory, reads the header and closes the stream again. When IsInit is true, the caller must
 * already have set HypsographyFileStream and HypsographyReader and called
 * SetParametersByFileHeader. Load and Save keep the file name and the missing altitude in an XML
 * element.
 */
using System;
using System.Xml;

namespace GALMEZA.Symos97.Base
{
    public class HypsographyFile:HypsographyBase
    {
        /// <summary>
        /// Hides the base constant, so Load and Save use this element name for the file-specific
        /// settings.
        /// </summary>
        internal new const string nodeKeyGeneral = "HypsographyFile";

        private System.IO.MemoryStream m_hypsographyFileStream;
        public System.IO.MemoryStream HypsographyFileStream
        {
            get { return m_hypsographyFileStream; }
            set { m_hypsographyFileStream = value; }
        }

        private System.IO.BinaryReader m_hypsographyReader;
        public System.IO.BinaryReader HypsographyReader
        {
            get { return m_hypsographyReader; }
            set { m_hypsographyReader = value; }
        }

        private bool m_isInit;
        public bool IsInit
        {
            get { return m_isInit; }
            set { m_isInit = value; }
        }

        /// <summary>
        /// Guards the shared stream position, so a seek followed by a read cannot interleave with
        /// another thread's seek on the same stream.
        /// </summary>
        private object Locker = new object();
        
        public HypsographyFile()
        {
        }

        private string m_FileName;
        public string FileName
        {
            get { return m_FileName; }
            set { SetValue(ref m_FileName, value); }
        }

        private float m_MissingAltitude;

        public float MissingAltitude
        {
            get { return m_MissingAltitude; }
            set { SetValue(ref m_MissingAltitude, value); }
        }

        public override string TypeAsString
        {
            get
            {
                return "V souboru";
            }
        }

        #region load & save members
        private const string attrKeyFileName = "filename";
        private const string attrKeyMissingAltitude = "missingaltitude";

        /// <summary>
        /// Reads the header from position 0 into the fields below; the stream and reader must be
        /// set first. headerSize becomes 2+4+4+8+8+8 bytes plus the no-data width: 36 bytes for
        /// switch 0, 38 for switch 1 and 42 for any other value.
        /// </summary>
        public void SetParametersByFileHeader()
        {
            lock (Locker)
            {
                HypsographyFileStream.Seek(0, System.IO.SeekOrigin.Begin);
                SwitchParam = HypsographyReader.ReadInt16();
                NCols = HypsographyReader.ReadInt32();
                NRows = HypsographyReader.ReadInt32();
                XllCorner = HypsographyReader.ReadDouble();
                YllCorner = HypsographyReader.ReadDouble();
                _CellSize = HypsographyReader.ReadDouble();
                switch (SwitchParam)
                {
                    case 0:
                        NoDatValInt = HypsographyReader.ReadInt16();
                        headerSize = SizeInt16 + 2 * SizeInt32 + 3 * SizeDouble + SizeInt16;
                        break;
                    case 1:
                        NoDatValLong = HypsographyReader.ReadInt32();
                        headerSize = SizeInt16 + 2 * SizeInt32 + 3 * SizeDouble + SizeInt32;
                        break;
                    default:
                        NoDatValDouble = HypsographyReader.ReadDouble();
                        headerSize = SizeInt16 + 2 * SizeInt32 + 3 * SizeDouble + SizeDouble;
                        break;
                }
            }
        }

        /// <summary>
        /// Byte widths from Marshal.SizeOf: 2 for Int16, 4 for Int32 and 8 for Double.
        /// </summary>
        int SizeInt16 = System.Runtime.InteropServices.Marshal.SizeOf(System.Type.GetType("System.Int16"));
        int SizeInt32 = System.Runtime.InteropServices.Marshal.SizeOf(System.Type.GetType("System.Int32"));
        int SizeDouble = System.Runtime.InteropServices.Marshal.SizeOf(System.Type.GetType("System.Double"));

        /// <summary>
        /// 0 means Int16 cells, 1 means Int32 cells and 2 means double cells; for any other value
        /// GetAltitude reads no cell and returns float.MinValue.
        /// </summary>
        short SwitchParam;
        int NCols;
        int NRows;
        double XllCorner;
        double YllCorner;
        double _CellSize;

        /// <summary>
        /// The header fills only the field that matches SwitchParam.
        /// </summary>
        short NoDatValInt;
        int NoDatValLong;
        double NoDatValDouble;

        int headerSize;

        /// <summary>
        /// Returns float.MinValue for a point outside the grid, a no-data cell, a value equal to
        /// MissingAltitude, or a file this call cannot load.
        /// </summary>
        public override float GetAltitude(System.Drawing.PointF point)
        {
            float altitude = float.MinValue;
            // When the reader is not kept open between calls, this call owns the stream from
            // loading to closing, so the monitor is held for the whole call; the nested lock
            // statements re-enter the same monitor.
            bool ownsReader = !IsInit;
            if (ownsReader) System.Threading.Monitor.Enter(Locker);
            try
            {
            if (ownsReader) 
            {
                lock (Locker)
                {
                    try
                    {
                        // Any failure to read the file or its header returns float.MinValue; the
                        // finally block still releases the monitor.
                        HypsographyFileStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(this.FileName));
                        HypsographyReader = new System.IO.BinaryReader(HypsographyFileStream);

                        SetParametersByFileHeader();
                    }
                    catch { return altitude; }
                }
            }

            // The grid spans NCols·cellsize by NRows·cellsize from the lower-left corner, and
            // points lying exactly on the far edges count as inside.
            if (!(point.X < XllCorner | point.Y < YllCorner | point.X > XllCorner + NCols * _CellSize | point.Y > YllCorner + NRows * _CellSize))
            {
                int indexX = (int)((point.X - XllCorner) / _CellSize);
                int indexY = (int)((point.Y - YllCorner) / _CellSize);

                // Rows are stored from the top, so the row counted upward from the corner is
                // flipped: with NRows 10, cell size 10 and corner Y 0, a Y of 5 gives row 0, which
                // is stored as row 9.
                indexY = NRows - indexY - 1;

                // A point exactly on the right or top edge would index one past the grid (column
                // NCols, or row -1 after the flip), so it is clamped to the last column or to the
                // first stored row.
                if(point.X == XllCorner + NCols * _CellSize)indexX = NCols -1;
                if (point.Y == YllCorner + NRows * _CellSize) indexY = 0;
                
                Int16 tmpInt16 = 0;
                Int32 tmpInt32 = 0;
                double tmpDouble = 0;
                int startIndex;


                switch (SwitchParam)
                {
                    case 0:
                        lock (Locker)
                        {
                            // Byte offset of the cell: with Int16 cells, NCols 100, row 2 and
                            // column 5 it is 36 + (2·100+5)·2 = 446.
                            startIndex = headerSize + (indexY * NCols + indexX) * SizeInt16;
                            HypsographyFileStream.Seek(startIndex, System.IO.SeekOrigin.Begin);
                            tmpInt16 = HypsographyReader.ReadInt16();
                        }
                        // A cell holding the file's own no-data value leaves altitude at
                        // float.MinValue.
                        if (tmpInt16 != NoDatValInt) 
                        {
                            altitude = Convert.ToSingle(tmpInt16);
                        }
                        break;

                    case 1:
                        lock (Locker)
                        {
                            startIndex = headerSize + (indexY * NCols + indexX) * SizeInt32;
                            HypsographyFileStream.Seek(startIndex, System.IO.SeekOrigin.Begin);
                            tmpInt32 = HypsographyReader.ReadInt32();
                        }
                        if (tmpInt32 != NoDatValLong) 
                        {
                            altitude = Convert.ToSingle(tmpInt32);
                        }
                        break;

                    case 2:
                        lock (Locker)
                        {
                            startIndex = headerSize + (indexY * NCols + indexX) * SizeDouble;
                            HypsographyFileStream.Seek(startIndex, System.IO.SeekOrigin.Begin);
                            tmpDouble = HypsographyReader.ReadDouble();
                        }
                        if (tmpDouble != NoDatValDouble)
                        {
                            altitude = Convert.ToSingle(tmpDouble);
                        }
                        break;
                }
            }

            // Only a stream opened by this call is closed; a stream the caller set up stays open.
            if (ownsReader) 
            {
                HypsographyReader.Close();
                HypsographyFileStream.Close();
            }

            // A value equal to the configured MissingAltitude is reported the same way as no data.
            return (altitude == MissingAltitude)?float.MinValue:altitude;
            }
            finally
            {
                if (ownsReader) System.Threading.Monitor.Exit(Locker);
            }
        }

        /// <summary>
        /// Reads the settings from the HypsographyFile child, and missing attributes keep their
        /// current values. If the child is missing, nothing changes except that the change flag is
        /// cleared.
        /// </summary>
        public override void Load(XmlNode node)
        {
            XmlNode nodeGeneral = node.SelectSingleNode(nodeKeyGeneral);
            if (nodeGeneral != null)
            {
                m_FileName = GALMEZA.Library.MyXml.GetAttribute(nodeGeneral, attrKeyFileName, m_FileName);
                m_MissingAltitude = GALMEZA.Library.MyXml.GetAttribute(nodeGeneral, attrKeyMissingAltitude, m_MissingAltitude);

                base.Load(nodeGeneral);
            }

            base.SetChange(false);
        }

        public override void Save(XmlNode node)
        {
            // Writes the settings into a new HypsographyFile child, lets the base class add its
            // own data to that child, appends the child and clears the change flag.
            XmlNode NodeGeneral = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);

            GALMEZA.Library.MyXml.SetAttribute(NodeGeneral, attrKeyFileName, m_FileName);
            GALMEZA.Library.MyXml.SetAttribute(NodeGeneral, attrKeyMissingAltitude, m_MissingAltitude);

            base.Save(NodeGeneral);

            node.AppendChild(NodeGeneral);

            base.SetChange(false);
        }
        #endregion

        private void item_OnObjectChanged(object sender)
        {
            SetChange();
        }

    }
}
