// Stand-in for the Aladdin HASP (Sentinel HASP SRM) API (not the vendor's product): it never finds a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// A session with a key. No key is ever found: Login reports KeyNotFound and the session
    /// never becomes logged in.
    /// </summary>
    public class Hasp
    {
        /// <summary>
        /// Format of GetSessionInfo that asks for the key information.
        /// </summary>
        public static readonly string KeyInfo = "keyinfo";

        private HaspFeature m_Feature;
        private bool m_IsLoggedIn = false;

        public Hasp(HaspFeature feature)
        {
            m_Feature = feature;
        }

        /// <summary>
        /// Looks for a key with the feature; there is none.
        /// </summary>
        public HaspStatus Login(string vendorCode)
        {
            m_IsLoggedIn = false;
            return HaspStatus.KeyNotFound;
        }

        public HaspStatus Logout()
        {
            m_IsLoggedIn = false;
            return HaspStatus.StatusOk;
        }

        public bool IsLoggedIn()
        {
            return m_IsLoggedIn;
        }

        public HaspFile GetFile()
        {
            return new HaspFile();
        }

        /// <summary>
        /// Without a session there is no information; info stays as it was.
        /// </summary>
        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.KeyNotFound;
        }
    }
}
