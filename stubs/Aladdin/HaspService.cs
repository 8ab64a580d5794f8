// Stand-in for the Aladdin HASP4 API (not the vendor's product): it never finds a key.
namespace Aladdin.Hasp
{
    /// <summary>
    /// Services of HaspKey.Hasp; the _SCOPE forms are those of a network key.
    /// </summary>
    public enum HaspService
    {
        HASP_ID,
        HASP_READ,
        HASP_WRITE,
        HASP_HINFO,
        HASP_ID_SCOPE,
        HASP_READ_SCOPE,
        HASP_WRITE_SCOPE,
        HASP_HINFO_SCOPE,
        HASP_LOGIN_SCOPE,
        HASP_LOGOUT_SCOPE
    }
}
