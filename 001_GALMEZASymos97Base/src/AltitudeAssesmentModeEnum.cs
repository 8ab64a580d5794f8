namespace GALMEZA.Symos97.Base
{
	/// <summary>
	/// Character of altitude assesment mode.
	/// </summary>
	public enum AltitudeAssesmentModeEnum
	{
		/// <summary>
		/// Altitude assesment mode by interpolation.
		/// </summary>
		ByInterpolation,
		/// <summary>
		/// Altitude assesment mode simplified by square.
		/// </summary>
		BySquare
	}
}
