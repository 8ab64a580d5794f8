// Stand-in for the Aladdin HASP4 API (not the vendor's product): it never finds a key.
using System.Runtime.InteropServices;

namespace Aladdin.Hasp
{
    /// <summary>
    /// The HASP4 call. The results come back in the boxed parameters par1..par3 (par3 is the status),
    /// which the caller unboxes after the call; par4 is the data buffer.
    /// </summary>
    public static class HaspKey
    {
        /// <summary>
        /// Status: no key found.
        /// </summary>
        public const int HASP_HASPNOTFOUND = -3;

        /// <summary>
        /// Every service fails with HASP_HASPNOTFOUND in the status parameter; no other parameter
        /// and no buffer is changed.
        /// </summary>
        public static void Hasp(HaspService service, int seedCode, int progNum, int password1, int password2,
            object par1, object par2, object par3, object par4)
        {
            SetBoxedValue(par3, HASP_HASPNOTFOUND);
        }

        /// <summary>
        /// Writes into the caller's boxed Int32 itself, so the caller sees the value when it unboxes.
        /// </summary>
        private static void SetBoxedValue(object box, int value)
        {
            if (!(box is int))
                return;
            GCHandle handle = GCHandle.Alloc(box, GCHandleType.Pinned);
            try
            {
                Marshal.WriteInt32(handle.AddrOfPinnedObject(), value);
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
