using System;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Výpočet pro bodový zdroj NOx.
	/// </summary>
	public class CalculatorPointNOx : CalculatorPoint
	{
		private EmissionComponentNOx m_ConcreteEmissionComponent;

		public CalculatorPointNOx(PollutionSource pollutionSource, Project project, WindRose windRose, EmissionComponent emissionComponent) : base(pollutionSource, project, windRose, emissionComponent)
		{
			m_ConcreteEmissionComponent = emissionComponent as EmissionComponentNOx;
		}
		
		/// <summary>
		/// Proveď výpočet pro jeden referenční bod.
		/// Jestliže nový výpočet neomezuje znečištění referenčního bodu, ořezávací bod nenastavuji. (Když se změní
		/// starý horší výpočet za nový lepší, je třeba provést opět výpočty od počátku.)
		/// </summary>
		public override bool Calculate(ReferencePoint referencePoint)
		{
			if (base.Calculate(referencePoint))
			{
				PollutionSourceWithComponentNOx concreteComponent = m_PollutionSourceWithComponent as PollutionSourceWithComponentNOx;

				// Factor for total NOx. 1000000.0 scales Quantity into the concentration unit. Vs
				// is added to the whole denominator product, not multiplied into it.
				double quotient = 1000000.0 * concreteComponent.Quantity / (2 * System.Math.PI * r_SigmaY * r_SigmaZ * r_Uh1 + m_ConcretePollutionSource.Vs);
				// The same factor for the directly emitted NO2 share, from NO2Quantity. The
				// geometry terms below are shared with the total NOx part.
				double quotientNO2 = 1000000.0 * concreteComponent.NO2Quantity / (2 * System.Math.PI * r_SigmaY * r_SigmaZ * r_Uh1 + m_ConcretePollutionSource.Vs);
				// Lateral Gaussian term. It equals 1 on the plume axis (r_YL = 0) and falls toward
				// 0 away from it.
				double eqPart1 = System.Math.Exp(-1 * (System.Math.Pow(r_YL, 2) / (2 * System.Math.Pow(r_SigmaY, 2))));
				double eqPart2 = System.Math.Exp(-1 * (System.Math.Pow(r_ZI - r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ, 2))));
				// Reflected term weighted by (1 - Theta). With Theta 0 it has full weight; with
				// Theta 1 it vanishes and eqPart4 takes full weight.
				double eqPart3 = (1 - r_Tdz.Theta) * System.Math.Exp(-1 * (System.Math.Pow((r_ZII + r_h1), 2) / (2 * System.Math.Pow(r_SigmaZ, 2))));
				double eqPart4 = r_Tdz.Theta * System.Math.Exp(-1 * (System.Math.Pow((r_ZIII - r_h1), 2) / (2 * System.Math.Pow(r_SigmaZ, 2))));

				//Jelikož je Ku parametr rychlosti chemické reakce látky, tak u NOx bude hodnota Ku otočena, než u Ox.
				double prirustek = quotient * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu()*(r_XL / r_Uh1)));
				// The NO2 part uses the same decay and geometry as the total NOx part; only the
				// emitted quantity differs.
				double prirustekNO2 = quotientNO2 * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu()*(r_XL / r_Uh1)));

				// Only the total NOx part is converted: 0.9 * (1 - exp(-Kp*t)), where t = r_XL /
				// r_Uh1 is travel time. For Kp*t = 1 the factor is 0.9 * 0.632 ≈ 0.569. At r_XL =
				// 0 the factor is 0.
				prirustek = prirustek * 0.9 * (1 - Math.Exp(-1*m_StabilityClass.Kp * (r_XL / r_Uh1)));

				// The order matters. The conversion factor must be applied before the direct NO2
				// part is added, because that part is never scaled.
				prirustek += prirustekNO2;

				// The contribution is credited to m_PollutionSource. It is added only when
				// base.Calculate accepted the point.
				referencePoint.Calculator.AddPrirustek(prirustek, m_PollutionSource);
				return true;
			}
			// base.Calculate rejected the point, so nothing is added.
			return false;
		}
	}
}
