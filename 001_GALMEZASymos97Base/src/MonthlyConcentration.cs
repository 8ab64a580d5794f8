/*
 * Result type for monthly concentration calculations. It passes every constructor argument
 * unchanged to ResultWithCM, adds a yearly average held as a plain value, and reports a fixed
 * display name.
 */
using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class MonthlyConcentration : ResultWithCM
    {
        /// <summary>
        /// Only stored here; no code in this class computes it.
        /// </summary>
        private double m_YearAverageConcentration;
        public double YearAverageConcentration
        {
            get { return m_YearAverageConcentration; }
            set { m_YearAverageConcentration = value; }
        }

        public MonthlyConcentration(
                ReferencePoint referencePoint
            , PollutionSourceGroupColl pollutionSourceGroupColl
            , bool isComputeQuotientOfPollutionSourceGroup
            , ConcentrationColl concentrationColl
            , bool isComputeExceedingTime
        )
            : base(
                referencePoint
                , pollutionSourceGroupColl
                , isComputeQuotientOfPollutionSourceGroup
                , concentrationColl
                , isComputeExceedingTime)
        {
        }

        public override string Name
        {
            get { return "Výsledky měsíčních koncentrací"; }
        }
    }
}
