namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Ovladaci prvek, ktery edituje cast projektu
	/// </summary>
	public interface IProjectEdit
	{
		/// <summary>
		/// Editovany projekt
		/// </summary>
		GALMEZA.Symos97.Base.Project Project { get; set; }
	}
}
