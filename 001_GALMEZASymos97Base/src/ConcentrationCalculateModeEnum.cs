namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Character of Short-term concentration calculate mode.
	/// </summary>
	public enum ConcentrationCalculateModeEnum
	{
		/// <summary>
		/// One hour concentration calculate mode.
		/// </summary>
		OneHour,
		/// <summary>
		/// Eight hours concentration calculate mode.
		/// </summary>
		EightHours
	}
}
