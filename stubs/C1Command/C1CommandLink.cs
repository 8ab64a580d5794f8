// Stand-in for ComponentOne C1Command (not the vendor's product): a link places a command into a
// menu, context menu or toolbar; C1CommandLinks is the ordered list of links of one of them.
using System;
using System.Collections.ObjectModel;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Odkaz na příkaz v menu nebo na nástrojové liště. Příkazem může být i C1CommandMenu
    /// (podnabídka).
    /// </summary>
    public class C1CommandLink
    {
        private C1Command m_Command;
        private bool m_Delimiter;
        private string m_Text = "";
        private string m_ToolTipText = "";

        /// <summary>Změna vzhledu položky (text odkazu nebo vlastnosti příkazu).</summary>
        internal event EventHandler Changed;
        /// <summary>Změna, po které se položky musí sestavit znovu (příkaz, oddělovač, podnabídka).</summary>
        internal event EventHandler StructureChanged;

        public C1CommandLink()
        {
        }

        public C1CommandLink(C1Command command)
        {
            Command = command;
        }

        /// <summary>Zobrazovaný příkaz.</summary>
        public C1Command Command
        {
            get { return m_Command; }
            set
            {
                if (m_Command != null)
                {
                    m_Command.Changed -= Command_Changed;
                    if (m_Command is C1CommandMenu oldMenu)
                        oldMenu.CommandLinks.Changed -= SubMenu_Changed;
                }
                m_Command = value;
                if (m_Command != null)
                {
                    m_Command.Changed += Command_Changed;
                    if (m_Command is C1CommandMenu newMenu)
                        newMenu.CommandLinks.Changed += SubMenu_Changed;
                }
                StructureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Před položkou je oddělovač.</summary>
        public bool Delimiter
        {
            get { return m_Delimiter; }
            set { m_Delimiter = value; StructureChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>Pořadové číslo z návrháře; položky jdou v pořadí kolekce.</summary>
        public int SortOrder { get; set; }

        /// <summary>Text položky; prázdný znamená text příkazu.</summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>Bublinová nápověda; prázdná znamená nápovědu příkazu.</summary>
        public string ToolTipText
        {
            get { return m_ToolTipText; }
            set { m_ToolTipText = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
        }

        private void Command_Changed(object sender, EventArgs e)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void SubMenu_Changed(object sender, EventArgs e)
        {
            StructureChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Seznam odkazů menu nebo lišty. Vložení odkazu i změna příkazu či oddělovače odkazu (také
    /// v podnabídkách) ohlásí Changed, na což vlastník znovu sestaví své položky.
    /// </summary>
    public class C1CommandLinks : Collection<C1CommandLink>
    {
        internal event EventHandler Changed;

        /// <summary>Přidá odkazy na konec.</summary>
        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink link in links)
                Add(link);
        }

        protected override void InsertItem(int index, C1CommandLink item)
        {
            base.InsertItem(index, item);
            item.StructureChanged += Item_StructureChanged;
            OnChanged();
        }

        private void Item_StructureChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
