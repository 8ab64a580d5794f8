// Stand-in for the Aladdin HASP (Sentinel HASP SRM) API (not the vendor's product): it never finds a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// The feature (licence) a login asks for, with its options.
    /// </summary>
    public class HaspFeature
    {
        private FeatureOptions m_Options = FeatureOptions.None;

        /// <summary>
        /// The default feature of a program number (a new instance each time, as it is changed by SetOptions).
        /// </summary>
        public static HaspFeature ProgNumDefault
        {
            get { return new HaspFeature(); }
        }

        /// <summary>
        /// Adds the first options and removes the second ones.
        /// </summary>
        public void SetOptions(FeatureOptions add, FeatureOptions remove)
        {
            m_Options = (m_Options | add) & ~remove;
        }
    }
}
