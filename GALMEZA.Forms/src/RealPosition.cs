using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GALMEZA.Library;

namespace GALMEZA.Forms
{
	/// <summary>
	/// Komponenta, ktera si pamatuje polohu, velikost a stav formulare a pri jeho dalsim otevreni je obnovi.
	/// Hodnoty se ukladaji pri zavreni formulare do souboru RealPosition.xml v adresari
	/// ApplicationData\GALMEZA\&lt;aplikace&gt; uzivatele, klicem je typ formulare.
	/// </summary>
	public class RealPosition : Component
	{
		/// <summary>
		/// Vytvori komponentu a prida ji do kontejneru formulare.
		/// </summary>
		public RealPosition(IContainer container)
		{
			container.Add(this);
		}

		#region Poloha formulare

		/// <summary>
		/// Zapne (restoreLocation = true) nebo vypne pamatovani polohy formulare. Poloha se obnovi pri Load
		/// (velikost jen u formulare s menitelnou velikosti), ulozi se pri FormClosed.
		/// </summary>
		public void SetRestoreLocation(Form form, bool restoreLocation)
		{
			form.Load -= Form_Load;
			form.FormClosed -= Form_FormClosed;
			if (restoreLocation)
			{
				form.Load += Form_Load;
				form.FormClosed += Form_FormClosed;
			}
		}

		#endregion

		#region Event Handler

		/// <summary>
		/// Obnovi ulozenou polohu, pokud jeji horni okraj lezi na nekterem z displeju.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			Form form = (Form)sender;
			XmlElement el = FindElement(LoadDocument(), form, false);
			if (el == null)
				return;
			Rectangle bounds = new Rectangle(XmlConvert.ToInt32(el.GetAttribute("X")), XmlConvert.ToInt32(el.GetAttribute("Y")),
				XmlConvert.ToInt32(el.GetAttribute("Width")), XmlConvert.ToInt32(el.GetAttribute("Height")));
			Rectangle caption = new Rectangle(bounds.X, bounds.Y, bounds.Width, SystemInformation.CaptionHeight);
			if (!Array.Exists(Screen.AllScreens, s => s.WorkingArea.IntersectsWith(caption)))
				return;
			if (form.FormBorderStyle != FormBorderStyle.Sizable && form.FormBorderStyle != FormBorderStyle.SizableToolWindow)
				bounds.Size = form.Size;
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = bounds;
			if (el.GetAttribute("WindowState") == FormWindowState.Maximized.ToString())
				form.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Ulozi polohu a velikost formulare (u maximalizovaneho ci minimalizovaneho tu puvodni) a jeho stav.
		/// </summary>
		private void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			Form form = (Form)sender;
			Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			XmlDocument doc = LoadDocument();
			XmlElement el = FindElement(doc, form, true);
			el.SetAttribute("X", XmlConvert.ToString(bounds.X));
			el.SetAttribute("Y", XmlConvert.ToString(bounds.Y));
			el.SetAttribute("Width", XmlConvert.ToString(bounds.Width));
			el.SetAttribute("Height", XmlConvert.ToString(bounds.Height));
			el.SetAttribute("WindowState", form.WindowState == FormWindowState.Maximized
				? FormWindowState.Maximized.ToString() : FormWindowState.Normal.ToString());
			try
			{
				doc.Save(FileName);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				// poloha se proste neulozi
			}
		}

		#endregion

		#region Soubor s polohami

		/// <summary>
		/// Cesta k souboru s polohami formularu aktualni aplikace.
		/// </summary>
		private static string FileName
		{
			get { return Path.Combine(MyAssembly.GetUserAppDataPath(), "RealPosition.xml"); }
		}

		/// <summary>
		/// Nacte soubor s polohami; chybi-li nebo je poskozeny, vrati prazdny dokument.
		/// </summary>
		private static XmlDocument LoadDocument()
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				if (File.Exists(FileName))
					doc.Load(FileName);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException)
			{
				doc = new XmlDocument();
			}
			if (doc.DocumentElement == null)
				doc.AppendChild(doc.CreateElement("RealPosition"));
			return doc;
		}

		/// <summary>
		/// Najde (pripadne vytvori) element s polohou formulare.
		/// </summary>
		private static XmlElement FindElement(XmlDocument doc, Form form, bool create)
		{
			string key = form.GetType().FullName;
			foreach (XmlElement el in doc.DocumentElement.GetElementsByTagName("Form"))
				if (el.GetAttribute("Name") == key)
					return el;
			if (!create)
				return null;
			XmlElement nel = doc.CreateElement("Form");
			nel.SetAttribute("Name", key);
			doc.DocumentElement.AppendChild(nel);
			return nel;
		}

		#endregion
	}
}
