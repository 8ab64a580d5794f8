namespace GALMEZA.Symos97.Base
{

	/// <summary>
	/// Hypsography type mode.
	/// </summary>
	public enum HypsographyTypeEnum
	{
		/// <summary>
		/// Normal hypsogtraphy. 
		/// </summary>
		Normal,
		/// <summary>
		/// Addtion hypsography.
		/// </summary>
		Addition
	
	}

}
