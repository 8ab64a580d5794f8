/*
 * Names three sort directions for pollution sources.
 */
namespace GALMEZA.Symos97.Base
{
    public enum PollutionSourceSortOrderEnum
    {
        /// <summary>
        /// Zero, so an unassigned value of this enum means Ascending.
        /// </summary>
        Ascending,
        Descending,
        None
    }
}
