using System;

using Library = GALMEZA.Library;
using Common = GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Výpočet pro lineární zdroj NOx.
	/// </summary>
	public class CalculatorLineNOx : CalculatorLine
	{
		private EmissionComponentNOx m_ConcreteEmissionComponent;

		public CalculatorLineNOx(PollutionSource pollutionSource, Project project, WindRose windRose, EmissionComponent emissionComponent) : base(pollutionSource, project, windRose, emissionComponent)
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
				
				// Line source: the quantity is multiplied by m_Y0el, and the sigmas are widened by
				// m_SigmaY0 / m_SigmaZ0.
				double quotient = 1000000.0 * concreteComponent.Quantity * m_Y0el / (2 * System.Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);
				// The NO2 share gets the same m_Y0el factor and denominator.
				double quotientNO2 = 1000000.0 * concreteComponent.NO2Quantity * m_Y0el / (2 * System.Math.PI * (r_SigmaY + m_SigmaY0) * (r_SigmaZ + m_SigmaZ0) * r_Uh1);
				// Lateral Gaussian on the widened sigma; it equals 1 when r_YL = 0.
				double eqPart1 = System.Math.Exp(-1 * (System.Math.Pow(r_YL, 2) / (2 * System.Math.Pow(r_SigmaY + m_SigmaY0, 2))));
				double eqPart2 = System.Math.Exp(-1 * (System.Math.Pow(r_ZI - r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));
				// The (1 - Theta) and Theta weights split the reflected contribution between
				// eqPart3 and eqPart4.
				double eqPart3 = (1 - r_Tdz.Theta) * System.Math.Exp(-1 * (System.Math.Pow(r_ZII + r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));
				double eqPart4 = r_Tdz.Theta * System.Math.Exp(-1 * (System.Math.Pow(r_ZIII - r_h1, 2) / (2 * System.Math.Pow(r_SigmaZ + m_SigmaZ0, 2))));

				//Jelikož je Ku parametr rychlosti chemické reakce látky, tak u NOx bude hodnota Ku otočena, než u Ox.
				double prirustek = quotient * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu() * (r_XL / r_Uh1)));
				double prirustekNO2 = quotientNO2 * eqPart1 * (eqPart2 + eqPart3 + eqPart4) * r_kH * System.Math.Pow(System.Math.E, ((-1) * m_ConcreteEmissionComponent.GetKu() * (r_XL / r_Uh1)));

				// Conversion factor 0.9 * (1 - exp(-Kp*t)) with t = r_XL / r_Uh1. It is applied to
				// total NOx only, before the NO2 part is added.
				prirustek = prirustek * 0.9 * (1 - Math.Exp(-1 * m_StabilityClass.Kp * (r_XL / r_Uh1)));
				prirustek += prirustekNO2;
				// The contribution is credited to m_PollutionSource only when base.Calculate
				// returned true.
				referencePoint.Calculator.AddPrirustek(prirustek, m_PollutionSource);
				return true;
			}
			return false;
		}
	}
}
