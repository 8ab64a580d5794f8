using System;
using System.Globalization;
using GALMEZA.Library.MyRegistry;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Nastavení vzhledu okna mapy: průhlednost okna, když je aktivní a když není.
	/// Ukládá se pro uživatele pod názvem mapy (UserAppDataRegistry, klíče "název.vlastnost").
	/// </summary>
	public abstract class MapSettings
	{
		private const string keyActivateOpacity = "ActivateOpacity";
		private const string keyDeactivateOpacity = "DeactivateOpacity";

		private readonly string m_Name;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="name">Název mapy, pod kterým se nastavení ukládá</param>
		protected MapSettings(string name)
		{
			m_Name = name;
			ActivateOpacity = 1.0;
			DeactivateOpacity = 0.7;
		}

		/// <summary>
		/// Průhlednost (Form.Opacity, 0–1) aktivního okna mapy
		/// </summary>
		public double ActivateOpacity { get; set; }

		/// <summary>
		/// Průhlednost (Form.Opacity, 0–1) neaktivního okna mapy
		/// </summary>
		public double DeactivateOpacity { get; set; }

		/// <summary>
		/// Načte uložené nastavení; co uloženo není (nebo nejde přečíst), zůstane beze změny
		/// </summary>
		public void Load()
		{
			ActivateOpacity = GetValue(keyActivateOpacity, ActivateOpacity);
			DeactivateOpacity = GetValue(keyDeactivateOpacity, DeactivateOpacity);
		}

		/// <summary>
		/// Uloží nastavení
		/// </summary>
		public void Save()
		{
			SetValue(keyActivateOpacity, ActivateOpacity);
			SetValue(keyDeactivateOpacity, DeactivateOpacity);
		}

		/// <summary>
		/// Číslo uložené pod klíčem "název.key" (invariantní kultura), jinak dflt
		/// </summary>
		private double GetValue(string key, double dflt)
		{
			double value;
			string text = UserAppDataRegistry.GetValue(m_Name + "." + key, null) as string;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : dflt;
		}

		/// <summary>
		/// Uloží číslo pod klíčem "název.key" (invariantní kultura)
		/// </summary>
		private void SetValue(string key, double value)
		{
			UserAppDataRegistry.SetValue(m_Name + "." + key, value.ToString("R", CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Nastavení okna mapy se zdroji znečištění a referenčními body (mapa referenčních bodů, izolinie)
	/// </summary>
	public class PollutionSourceMapSettings : MapSettings
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="name">Název mapy, pod kterým se nastavení ukládá</param>
		public PollutionSourceMapSettings(string name)
			: base(name)
		{
		}
	}
}
