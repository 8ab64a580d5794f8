// Stand-in for the Aladdin HASP (Sentinel HASP SRM) API (not the vendor's product): it never finds a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// Options of a feature login.
    /// </summary>
    [System.Flags]
    public enum FeatureOptions
    {
        None = 0,
        Classic = 1
    }
}
