// Stand-in for ComponentOne C1Zip (not the vendor's product): a Stream that writes the data
// compressed in the zlib format (RFC 1950: 2-byte header, deflate data, Adler-32).
using System;
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
    /// <summary>
    /// Komprimující stream. Data se drží nekomprimovaná v paměti a každý Flush zapíše celý
    /// komprimovaný obraz od počáteční pozice základního streamu, takže soubor je úplný i tehdy,
    /// když volající (XmlDocument.Save) jen zavolá Flush a pak zavře základní FileStream.
    /// </summary>
    public class C1ZStreamWriter : Stream
    {
        private readonly Stream m_BaseStream;
        private readonly long m_StartPosition;
        private readonly MemoryStream m_Data = new MemoryStream();
        private bool m_Dirty = true;
        private bool m_Closed;

        public C1ZStreamWriter(Stream baseStream)
        {
            m_BaseStream = baseStream;
            m_StartPosition = baseStream.CanSeek ? baseStream.Position : 0;
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return !m_Closed; } }
        public override long Length { get { return m_Data.Length; } }
        public override long Position
        {
            get { return m_Data.Length; }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_Data.Write(buffer, offset, count);
            m_Dirty = true;
        }

        /// <summary>
        /// Zapíše komprimovaná data (hlavička, deflate, Adler-32) do základního streamu.
        /// </summary>
        public override void Flush()
        {
            if (!m_Dirty || m_Closed)
                return;
            if (m_BaseStream.CanSeek)
            {
                m_BaseStream.Position = m_StartPosition;
                m_BaseStream.SetLength(m_StartPosition);
            }
            m_BaseStream.WriteByte(0x78);
            m_BaseStream.WriteByte(0x9C);
            using (DeflateStream deflate = new DeflateStream(m_BaseStream, CompressionMode.Compress, true))
                m_Data.WriteTo(deflate);
            uint a = 1, b = 0;
            byte[] data = m_Data.GetBuffer();
            for (int i = 0; i < m_Data.Length; i++)
            {
                a = (a + data[i]) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            m_BaseStream.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            m_BaseStream.Flush();
            m_Dirty = false;
        }

        /// <summary>
        /// Dopíše komprimovaná data a zavře základní stream.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_Closed)
            {
                Flush();
                m_Closed = true;
                m_BaseStream.Close();
            }
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
