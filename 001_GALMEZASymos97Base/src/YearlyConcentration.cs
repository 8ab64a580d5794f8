using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Annual arithmetic means of ground level concentrations
	/// </summary>
	public class YearlyConcentration : ResultWithCM
	{
		/// <summary>
		/// Create new YearlyConcentration.
		/// </summary>
		/// <param name="referencePoint">way to calculate</param>
		/// <param name="pollutionSourceGroupColl">computed pollution source groups</param>
		/// <param name="isComputeQuotientOfPollutionSourceGroup">true = compute also quotient of pollution soureces groups</param>
		/// <param name="concentrationColl">computed concentrations in reference point</param>
		/// <param name="isComputeExceedingTime">true = compute also exceeding time</param>
		public YearlyConcentration(  ReferencePoint referencePoint,
			PollutionSourceGroupColl pollutionSourceGroupColl, 
			bool isComputeQuotientOfPollutionSourceGroup,
			ConcentrationColl concentrationColl, 
			bool isComputeExceedingTime): 
			base(referencePoint, pollutionSourceGroupColl, isComputeQuotientOfPollutionSourceGroup, concentrationColl, isComputeExceedingTime) 
		{}

		/// <summary>
		/// Creates an empty result that has no reference point or source groups set.
		/// </summary>
		internal YearlyConcentration(){}

		/// <summary>
		/// Overriding;
		/// </summary>
		public override string Name
		{
			// The fixed display title of this result type.
			get{ return "Výsledky ročních koncentrací";}
		}


	}
}
