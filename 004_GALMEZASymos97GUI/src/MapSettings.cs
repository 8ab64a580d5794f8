using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	public class MapSettings
	{
		public double ActivateOpacity { get; set; } = 1.0;
		public double DeactivateOpacity { get; set; } = 1.0;
		public virtual void Load() { }
		public virtual void Save() { }
	}

	public class PollutionSourceMapSettings : MapSettings
	{
		public PollutionSourceMapSettings(string name) { }
	}
}
