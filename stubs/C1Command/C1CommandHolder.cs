// Stand-in for ComponentOne C1Command (not the vendor's product): the holder of a form's commands;
// it runs their keyboard shortcuts and attaches context menus to controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Držitel příkazů. Dokud je fokus uvnitř vlastníka (Owner), provádí stisk klávesové zkratky
    /// povoleného příkazu z Commands (klávesa se pak dál nepředává).
    /// </summary>
    public class C1CommandHolder : Component, ISupportInitialize, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private Control m_Owner;

        /// <summary>Příkazy formuláře (i C1CommandMenu a C1ContextMenu).</summary>
        public List<C1Command> Commands { get; } = new List<C1Command>();

        /// <summary>Formulář nebo prvek, v němž platí klávesové zkratky příkazů.</summary>
        public Control Owner
        {
            get { return m_Owner; }
            set
            {
                if (m_Owner == null && value != null)
                    Application.AddMessageFilter(this);
                else if (m_Owner != null && value == null)
                    Application.RemoveMessageFilter(this);
                if (m_Owner != null)
                    m_Owner.Disposed -= Owner_Disposed;
                m_Owner = value;
                if (m_Owner != null)
                    m_Owner.Disposed += Owner_Disposed;
            }
        }

        /// <summary>Přiřadí prvku místní nabídku (null ji odebere).</summary>
        public void SetC1ContextMenu(Control control, C1ContextMenu contextMenu)
        {
            control.ContextMenuStrip = contextMenu == null ? null : contextMenu.Strip;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Provede příkaz, jehož zkratka byla stisknuta ve vlastníkovi.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || m_Owner == null || !m_Owner.ContainsFocus)
                return false;
            Keys keys = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            foreach (C1Command command in Commands)
            {
                if (command.Shortcut != Shortcut.None && (Keys)command.Shortcut == keys && command.Enabled)
                {
                    command.PerformClick();
                    return true;
                }
            }
            return false;
        }

        private void Owner_Disposed(object sender, EventArgs e)
        {
            Owner = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Owner = null;
            base.Dispose(disposing);
        }
    }
}
