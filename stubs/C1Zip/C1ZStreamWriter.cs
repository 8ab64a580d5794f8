// Stand-in for ComponentOne C1Zip (not the vendor's product): a Stream that writes the data
// compressed in the zlib format (RFC 1950: 2-byte header, deflate data, Adler-32).
using System;
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
    /// <summary>
    /// Komprimující stream; konec komprimovaných dat se zapíše při zavření (Close).
    /// </summary>
    public class C1ZStreamWriter : Stream
    {
        private readonly Stream m_BaseStream;
        private readonly DeflateStream m_Deflate;
        private uint m_AdlerA = 1, m_AdlerB;
        private bool m_Closed;

        public C1ZStreamWriter(Stream baseStream)
        {
            m_BaseStream = baseStream;
            m_BaseStream.WriteByte(0x78);
            m_BaseStream.WriteByte(0x9C);
            m_Deflate = new DeflateStream(baseStream, CompressionMode.Compress, true);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return !m_Closed; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                m_AdlerA = (m_AdlerA + buffer[i]) % 65521;
                m_AdlerB = (m_AdlerB + m_AdlerA) % 65521;
            }
            m_Deflate.Write(buffer, offset, count);
        }

        public override void Flush()
        {
        }

        /// <summary>
        /// Dopíše konec komprimovaných dat a kontrolní součet a zavře základní stream.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_Closed)
            {
                m_Closed = true;
                m_Deflate.Close();
                uint adler = (m_AdlerB << 16) | m_AdlerA;
                m_BaseStream.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                m_BaseStream.Close();
            }
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
