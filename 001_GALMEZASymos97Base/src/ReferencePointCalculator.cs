/*
 * Sums the concentration increments from each pollution source for one reference point under one
 * combination of stability class, wind speed and wind direction, then folds that sum into the
 * point's result. The expected call order is Clear, then AddPrirustek once per source, then
 * StoreResultsYearly or StoreResultsMax. Those two methods read the sums kept in the private
 * fields, and the result must be of the type each one casts to. Day mode weights each increment by
 * the source's Pd/24 and later converts the sum by a linear or logarithmic formula. The other mode
 * weights by the source's Alfa. Source-group shares are gathered in a private copy of the result's
 * quotient.
 */
using System;


namespace GALMEZA.Symos97.Base
{
    /// <summary>
    /// Calculates concentration for given reference point.
    /// </summary>
    public class ReferencePointCalculator
    {
        /// <summary>
        /// Reference point for which the concentration is calculated.
        /// </summary>
        protected readonly ReferencePoint m_ReferencePoint;
        /// <summary>
        /// The Store methods add into this object rather than replace its values, so its averages
        /// and exceeding times build up across calls.
        /// </summary>
        private readonly Result m_Result;
        private readonly bool m_IsGas;
        private readonly bool m_IsDay;
        private readonly bool m_IsSO2asPM10;
        /// <summary>
        /// Day-mode sums converted per source by the two formulas in AddPrirustek;
        /// ExceedingTimeColl.Compare receives both.
        /// </summary>
        private double m_CBA_Den1;
        private double m_CBA_Den2;
        private double m_CBA;
        private double m_C_Hour;
        /// <summary>
        /// Blank copy of the result's quotient, filled for the current combination only, so it can
        /// be weighted by wind frequency before it is added to the result.
        /// </summary>
        private QuotientOfSourceGroup m_QuotientOfSourceGroup;

        public ReferencePointCalculator(ReferencePoint referencePoint, Result result, bool isGas, bool isDay, bool IsSO2asPM10)
        {
            m_ReferencePoint = referencePoint;
            m_Result = result;
            m_IsGas = isGas;
            m_IsDay = isDay;
            m_IsSO2asPM10 = IsSO2asPM10;
            // When the result does not compute source-group shares, this stays null and every
            // share step is skipped.
            if (m_Result.QuotientOfSourceGroup != null)
            {
                m_QuotientOfSourceGroup 
                    = m_Result.QuotientOfSourceGroup.GetClearClone();
            }
        }
        
        /// <summary>
        /// Clear field that store simulation results.
        /// Use it before new time step start.
        /// </summary>
        public virtual void Clear()
        {
            // Every sum below is built with +=, so skipping Clear would carry the previous
            // combination's totals into the next one.
            m_CBA_Den1 = 0.0;
            m_CBA_Den2 = 0.0;
            m_CBA = 0.0;
            m_C_Hour = 0;
            if (m_QuotientOfSourceGroup != null)
            {
                m_QuotientOfSourceGroup.ClearValues();
            }
        }

        public void AddPrirustek(double prirustek, PollutionSource pollutionSource)
        {
            // Example for gas with Pd = 12 and prirustek = 100: Den1 grows by 0.5 * 0.7439 * 100 =
            // 37.195, and Den2 by 0.5 * (3.42 + 275.5) = 139.46.
            if (m_IsGas && !m_IsSO2asPM10)
            {
                m_CBA_Den1 +=  pollutionSource.Pd / 24 * 0.7439 * prirustek;
                m_CBA_Den2 +=  pollutionSource.Pd / 24 * (0.0342D * prirustek + 275.5D);
            }
            else
            {
                m_CBA_Den1 += pollutionSource.Pd / 24 * (0.8364 * prirustek);
                m_CBA_Den2 += pollutionSource.Pd / 24 * (0.03482 * Math.Pow(Math.Log(prirustek), 5.1144));
            }

            // In day mode m_CBA and m_C_Hour receive the same Pd/24-weighted amount, so they stay
            // equal; StoreResultsYearly relies on this when it tests m_C_Hour but converts m_CBA.
            if (m_IsDay)
            {
                m_CBA += prirustek * (pollutionSource.Pd / 24);
                m_C_Hour += prirustek * (pollutionSource.Pd / 24);
            }
            else
            {
                m_CBA += prirustek;
                m_C_Hour += prirustek * pollutionSource.Alfa;
            }
            if (m_QuotientOfSourceGroup != null)
            {
                // Group shares are weighted by Alfa in both modes.
                m_QuotientOfSourceGroup.AddPrirustek(pollutionSource.PollutionSourceGroup, prirustek * pollutionSource.Alfa);
            }
            // Compare runs after every source, so it sees the running totals, not only the final
            // sum.
            if (m_Result.ExceedingTimeColl != null)
            {
                if (m_IsDay)
                {
                    m_Result.ExceedingTimeColl.Compare(m_CBA_Den1, m_CBA_Den2, pollutionSource.Alfa);
                }
                else
                {
                    m_Result.ExceedingTimeColl.Compare(m_CBA, pollutionSource.Alfa);
                }
            }
        }

        public void StoreResultsYearly(RecalculateWindRose recalculateWindRose, 
            StabilityClass stabilityClass, WindSpeed windSpeed, double angle)
        {
            // The result must be a ResultWithCM; for any other type the cast gives null and the
            // method cannot store anything.
            ResultWithCM resultWithCM
                = m_Result as ResultWithCM;

            double windFequency 
                = recalculateWindRose[stabilityClass, windSpeed, angle];

            if (m_IsDay)
            {
                if (m_IsGas && !m_IsSO2asPM10)
                {
                    // The two formulas nearly meet at this threshold: 0.7439 * 388 ≈ 288.6 and
                    // 0.0342 * 388 + 275.5 ≈ 288.8.
                    if (m_C_Hour <= 388)
                    {
                        if (windFequency != 0)
                        { 
                            // Example: m_C_Hour = 200 and frequency 5 add 200 * 0.7439 / 100 * 5 =
                            // 7.439 to the average.
                            resultWithCM.AverageConcentration
                                += m_C_Hour * 0.7439 / 100.0 * windFequency; 
                        }
                        m_CBA *= 0.7439; 
                    }
                    else
                    {
                        if (windFequency != 0)
                        {
                            resultWithCM.AverageConcentration 
                                += ((0.0342 * m_C_Hour + 275.5) / 100.0) 
                                * windFequency;
                        }
                        m_CBA = (0.0342 * m_CBA + 275.5);
                    }
                }
                else
                {
                    // Here too both branches give about 301 at the threshold.
                    if (m_C_Hour <= 360)
                    {
                        if (windFequency != 0)
                        { 
                            resultWithCM.AverageConcentration 
                                += m_C_Hour * 0.8364 / 100.0 * windFequency; 
                        }
                        m_CBA *= 0.8364;
                    }
                    else
                    {
                        if (windFequency != 0)
                        {
                            resultWithCM.AverageConcentration
                                += (0.03482 * Math.Pow(Math.Log(m_C_Hour), 5.1144) / 100.0) * windFequency; 
                        }
                        m_CBA = 0.03482 * Math.Pow(Math.Log(m_CBA), 5.1144);
                    }
                }
            }
            else
            {
                // Outside day mode, the Alfa-weighted sum is added without conversion.
                if (windFequency != 0) { resultWithCM.AverageConcentration += m_C_Hour / 100.0 * windFequency; }
            }
            // Stores m_CBA after any day-mode conversion above.
            resultWithCM.ConcentrationWithCMColl.Store(stabilityClass, windSpeed, m_CBA);
            
            if (m_QuotientOfSourceGroup != null)
            {
                resultWithCM.QuotientOfSourceGroup.Add(m_QuotientOfSourceGroup, windFequency);
            }
            if (resultWithCM.ExceedingTimeColl != null)
            {
                // This is called even when the frequency is zero.
                resultWithCM.ExceedingTimeColl.AddToExceedingTime(windFequency);
            }
        }

        public void StoreResultsMax(RecalculateWindRose recalculateWindRose, 
            StabilityClass stabilityClass, WindSpeed windSpeed, double angle)
        {
            // The result must be a ResultWithMaxConcentration.
            ResultWithMaxConcentration resultWithMaxConcentration
                = m_Result as ResultWithMaxConcentration;

            // Only standard stability-class and wind-speed combinations add to the average and the
            // exceeding time; the maximum below considers every combination.
            if (WindRose.IsStandardCombination(stabilityClass.StabilityClassIndex, windSpeed.Speed))
            {
                double windFequency
                    = recalculateWindRose[stabilityClass, windSpeed, angle];
                if (windFequency != 0)
                {
                    resultWithMaxConcentration.AverageConcentration
                        += m_C_Hour / 100.0 * windFequency;
                }
                if (resultWithMaxConcentration.ExceedingTimeColl != null)
                {
                    resultWithMaxConcentration.ExceedingTimeColl
                        .AddToExceedingTime(windFequency);
                }
            }

            // A strict comparison keeps the first combination that reached a tied maximum.
            // MaxConcentration starts at zero, so a non-positive m_CBA is never recorded and
            // StabilityClass then stays null.
            if (m_CBA > resultWithMaxConcentration.MaxConcentration)
            {
                resultWithMaxConcentration.MaxConcentration = m_CBA;
                resultWithMaxConcentration.WindVelocity = windSpeed.Speed;
                resultWithMaxConcentration.WindDirect = angle;
                resultWithMaxConcentration.StabilityClass = stabilityClass;
            }
        }
    } 
}
