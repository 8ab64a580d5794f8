using System;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Editace emise pachové veličiny ze zdroje: emitované množství (nemá další údaje, vše dělá
	/// formulář plynné emise). Emise se mění jen při OK.
	/// </summary>
	public class frmPollutionSourceComponentEffluvialEdit : frmPollutionSourceComponentGasEdit
	{
		/// <summary>
		/// Konstruktor pro editaci emise pachové veličiny.
		/// </summary>
		/// <param name="project">projekt</param>
		/// <param name="pollutionSourceWithComponent">editovaná emise (zdroj a veličina)</param>
		public frmPollutionSourceComponentEffluvialEdit(Project project, PollutionSourceWithComponentEffluvial pollutionSourceWithComponent)
			: base(project, pollutionSourceWithComponent)
		{
		}
	}
}
