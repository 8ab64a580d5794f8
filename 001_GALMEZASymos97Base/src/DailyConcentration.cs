using System.Data;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Výsledky denních koncentrací: základ pro výpočet průměrných roční koncentrací (OX) a nebo lze určit počty překročení limitu 24 MPC (NOx).
	/// </summary>
	public class DailyConcentration : ResultWithCM
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public DailyConcentration(ReferencePoint referencePoint, PollutionSourceGroupColl pollutionSourceGroupColl, bool isComputeQuotientOfPollutionSourceGroup, ConcentrationColl concentrationColl, bool isComputeExceedingTime) : base(referencePoint, pollutionSourceGroupColl, isComputeQuotientOfPollutionSourceGroup, concentrationColl, isComputeExceedingTime)
		{
		}

		internal DailyConcentration()
		{
			
		}

		/// <summary>
		/// Jméno.
		/// </summary>
		public override string Name
		{
			get
			{
				return "Výsledky denních koncentrací";
			}
		}

		/// <summary>
		/// Return string.
		/// </summary>
		public override string ToString()
		{
			// GetMaximumConcentration returns null on an empty collection, so this needs at least
			// one stored value.
			return string.Format("Max: {0:0.#####0}", this.ConcentrationWithCMColl.GetMaximumConcentration().Concentration);
		}

		/// <summary>
		/// Vytvoř datovou tabulku s konstantami pro tento objekt.
		/// </summary>
		public override DataTable GetEmptyResultDataTable()
		{
			DataTable dt = base.GetEmptyResultDataTable();
			
			// averageConcentration is removed here, so GetResultDataArray must drop the matching
			// value.
			dt.Columns.Remove("averageConcentration");
			return dt;
		}
		
		/// <summary>
		/// Vytvoř pole dat parametrů (kostanty a další vstupní informace) pro datové tabulky.
		/// </summary>
		public override object[] GetResultDataArray()
		{
			object[] objFull = base.GetResultDataArray();
			// The row is one shorter because the element at index 5 is dropped. Elements 0..4 are
			// copied, then 6..end; e.g. length 10 gives 9.
			object[]  referencePointDataRow = new object[(objFull.Length-1)];
			
			System.Array.Copy(objFull, 0, referencePointDataRow, 0, 5);

			System.Array.Copy(objFull, 6, referencePointDataRow, 5, (objFull.Length - 5 - 1));
			
			return referencePointDataRow;
		}
	}
}
