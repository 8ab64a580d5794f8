namespace GALMEZA.DBFSupport
{
    using System.Text;

    /// <summary>
    /// Kódování ASCII, které česká písmena zapisuje bez diakritiky (č → c, Ř → R, ů → u).
    /// Ostatní znaky mimo ASCII se zapíší jako '?'.
    /// </summary>
    public class ASCIIEncodingNoCZ : Encoding
    {
        private static ASCIIEncodingNoCZ m_ASCIINoCZ = new ASCIIEncodingNoCZ();

        /// <summary>
        /// Konstruktor; kódová stránka je US-ASCII (20127).
        /// </summary>
        public ASCIIEncodingNoCZ()
            : base(20127)
        {
        }

        /// <summary>
        /// Sdílená instance kódování.
        /// </summary>
        public static Encoding ASCIINoCZ
        {
            get { return m_ASCIINoCZ; }
        }

        /// <summary>
        /// Znak bez diakritiky: rozklad Unicode (NFD) oddělí háček a čárku od písmene.
        /// </summary>
        private static byte GetByte(char c)
        {
            if (c < 128)
                return (byte)c;
            char baseChar = c.ToString().Normalize(NormalizationForm.FormD)[0];
            return (baseChar < 128) ? (byte)baseChar : (byte)'?';
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return count;
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            for (int i = 0; i < charCount; i++)
                bytes[byteIndex + i] = GetByte(chars[charIndex + i]);
            return charCount;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            for (int i = 0; i < byteCount; i++)
                chars[charIndex + i] = (bytes[byteIndex + i] < 128) ? (char)bytes[byteIndex + i] : '?';
            return byteCount;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount;
        }
    }
}
