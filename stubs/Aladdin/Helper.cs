// Stand-in for the Aladdin HASP4 API (not the vendor's product): it never finds a key.
namespace Aladdin.Hasp
{
    /// <summary>
    /// Texts of the HaspKey.Hasp status codes.
    /// </summary>
    public static class Helper
    {
        public static string Item(int status)
        {
            switch (status)
            {
                case 0:
                    return "Operation successful";
                case HaspKey.HASP_HASPNOTFOUND:
                    return "HASP key not found";
                default:
                    return "HASP error " + status.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
