// Stand-in for ComponentOne C1Command (not the vendor's product): a command shown by menu items
// and toolbar buttons (see C1CommandLink), raising Click and CheckedChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Příkaz. Jeho vzhled (text, ikona, povolení, viditelnost, zaškrtnutí, klávesová zkratka)
    /// přebírají všechny položky menu a tlačítka, které jej zobrazují; změna vlastnosti se v nich
    /// projeví ihned.
    /// </summary>
    public class C1Command : Component
    {
        private string m_Text = "";
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private bool m_Checked;
        private Shortcut m_Shortcut = Shortcut.None;
        private string m_ShortcutText = "";
        private string m_ToolTipText = "";
        private Icon m_Icon;
        private Image m_Image;

        /// <summary>Vyvolá se při provedení příkazu (klepnutím na položku, zkratkou, PerformClick).</summary>
        public event ClickEventHandler Click;
        /// <summary>Vyvolá se při změně zaškrtnutí.</summary>
        public event CheckedChangedEventHandler CheckedChanged;
        /// <summary>Změna vlastnosti, kterou zobrazují položky menu a tlačítka.</summary>
        internal event EventHandler Changed;

        /// <summary>Jméno příkazu.</summary>
        public string Name { get; set; }

        /// <summary>Libovolná data uživatele.</summary>
        public object UserData { get; set; }

        /// <summary>Při provedení příkazu se přepne zaškrtnutí.</summary>
        public bool CheckAutoToggle { get; set; }

        /// <summary>Text položky (znak &amp; označuje horkou klávesu).</summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; OnChanged(); }
        }

        /// <summary>Zda lze příkaz provést.</summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; OnChanged(); }
        }

        /// <summary>Zda jsou položky příkazu zobrazeny.</summary>
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; OnChanged(); }
        }

        /// <summary>Zaškrtnutí; změna vyvolá CheckedChanged.</summary>
        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                m_Checked = value;
                CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(value));
                OnChanged();
            }
        }

        /// <summary>Klávesová zkratka; zpracovává ji C1CommandHolder, v jehož Commands příkaz je.</summary>
        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; OnChanged(); }
        }

        /// <summary>Text zkratky zobrazený v menu; prázdný znamená text odvozený ze Shortcut.</summary>
        public string ShortcutText
        {
            get { return m_ShortcutText; }
            set { m_ShortcutText = value ?? ""; OnChanged(); }
        }

        /// <summary>Bublinová nápověda.</summary>
        public string ToolTipText
        {
            get { return m_ToolTipText; }
            set { m_ToolTipText = value ?? ""; OnChanged(); }
        }

        /// <summary>Ikona zobrazená v položkách jako obrázek 16×16.</summary>
        public Icon Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; m_Image = null; OnChanged(); }
        }

        /// <summary>Obrázek z ikony (vytvořený jednou pro všechny položky).</summary>
        internal Image Image
        {
            get
            {
                if (m_Image == null && m_Icon != null)
                    m_Image = new Icon(m_Icon, 16, 16).ToBitmap();
                return m_Image;
            }
        }

        /// <summary>Text zkratky pro menu.</summary>
        internal string ShortcutDisplayText
        {
            get
            {
                if (m_ShortcutText.Length > 0 || m_Shortcut == Shortcut.None)
                    return m_ShortcutText;
                return new KeysConverter().ConvertToString((Keys)m_Shortcut);
            }
        }

        /// <summary>Provede příkaz, je-li povolen; CallerLink v argumentech je null.</summary>
        public void PerformClick()
        {
            Invoke(null);
        }

        /// <summary>Provede příkaz vyvolaný z daného odkazu (null = mimo menu).</summary>
        internal void Invoke(C1CommandLink callerLink)
        {
            if (!m_Enabled)
                return;
            if (CheckAutoToggle)
                Checked = !m_Checked;
            Click?.Invoke(this, new ClickEventArgs(callerLink));
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Obsluha události Click příkazu.</summary>
    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    /// <summary>Argumenty Click: odkaz (položka menu, tlačítko), kterým byl příkaz vyvolán.</summary>
    public class ClickEventArgs : EventArgs
    {
        public ClickEventArgs(C1CommandLink callerLink)
        {
            CallerLink = callerLink;
        }

        /// <summary>Odkaz, na který uživatel klepl; null při zkratce nebo PerformClick.</summary>
        public C1CommandLink CallerLink { get; }
    }

    /// <summary>Obsluha události CheckedChanged příkazu.</summary>
    public delegate void CheckedChangedEventHandler(object sender, CheckedChangedEventArgs e);

    /// <summary>Argumenty CheckedChanged: nové zaškrtnutí.</summary>
    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        /// <summary>Nová hodnota Checked.</summary>
        public bool NewValue { get; }
    }
}
