using System;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Výpočet pro plošný zdroj NOx.
	/// </summary>
	public class CalculatorSquareNOx : CalculatorSquare
	{
		private EmissionComponentNOx m_ConcreteEmissionComponent;

		public CalculatorSquareNOx(PollutionSource pollutionSource, Project project, WindRose windRose, EmissionComponent emissionComponent) : base(pollutionSource, project, windRose, emissionComponent)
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

				// Same formula as the point source, but each sigma is widened by the initial
				// spread m_SigmaY0 / m_SigmaZ0, and there is no Vs term.
				double quotient = 1000000.0 * concreteComponent.Quantity / (2 * System.Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);
				// The NO2 share uses the same widened denominator as the total NOx.
				double quotientNO2 = 1000000.0 * concreteComponent.NO2Quantity / (2 * System.Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);
				// Lateral term with the widened sigma; it equals 1 on the axis (r_YL = 0).
				double eqPart1 = System.Math.Exp(-1 * (System.Math.Pow(r_YL, 2) / (2 * System.Math.Pow(r_SigmaY + m_SigmaY0, 2))));
				double eqPart2 = System.Math.Exp(-1 * (System.Math.Pow(r_ZI - r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));
				// Reflection weights (1 - Theta) and Theta always sum to 1 across eqPart3 and
				// eqPart4.
				double eqPart3 = (1 - r_Tdz.Theta) * System.Math.Exp(-1 * (System.Math.Pow(r_ZII + r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));
				double eqPart4 = r_Tdz.Theta * System.Math.Exp(-1 * (System.Math.Pow(r_ZIII - r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));

				//Jelikož je Ku parametr rychlosti chemické reakce látky, tak u NOx bude hodnota Ku otočena, než u Ox.
				double prirustek = quotient * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu()*(r_XL / r_Uh1)));
				double prirustekNO2 = quotientNO2 * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu()*(r_XL / r_Uh1)));

				// Converts the total NOx part only: 0.9 * (1 - exp(-Kp * r_XL / r_Uh1)). This must
				// come before the unscaled NO2 part is added.
				prirustek = prirustek * 0.9 * (1 - Math.Exp(-1 * m_StabilityClass.Kp * (r_XL / r_Uh1)));
				prirustek += prirustekNO2;
				// Added only after base.Calculate accepted the point; the method returns false
				// otherwise.
				referencePoint.Calculator.AddPrirustek(prirustek, m_PollutionSource);
				return true;
			}
			return false;
		}
	}
}
