// Stand-in for the Aladdin HASP (Sentinel HASP SRM) API (not the vendor's product): it never finds a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// The memory of a key. With no key there is nothing to read or write: both report KeyNotFound
    /// and leave the buffer untouched.
    /// </summary>
    public class HaspFile
    {
        public HaspStatus Read(byte[] buffer, int offset, int length)
        {
            return HaspStatus.KeyNotFound;
        }

        public HaspStatus Write(byte[] buffer, int offset, int length)
        {
            return HaspStatus.KeyNotFound;
        }
    }
}
