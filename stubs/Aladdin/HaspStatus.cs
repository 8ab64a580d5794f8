// Stand-in for the Aladdin HASP (Sentinel HASP SRM) API (not the vendor's product): it never finds a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// Result of a call. Only StatusOk means success; the stand-in always reports KeyNotFound.
    /// </summary>
    public enum HaspStatus
    {
        StatusOk,
        KeyNotFound
    }
}
