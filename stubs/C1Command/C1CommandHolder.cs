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

        /// <summary>
        /// Formulář nebo prvek, v němž platí klávesové zkratky příkazů (po dobu, kdy má okno).
        /// </summary>
        public Control Owner
        {
            get { return m_Owner; }
            set
            {
                if (m_Owner != null)
                {
                    m_Owner.HandleCreated -= Owner_HandleCreated;
                    m_Owner.HandleDestroyed -= Owner_HandleDestroyed;
                    Application.RemoveMessageFilter(this);
                }
                m_Owner = value;
                if (m_Owner != null)
                {
                    m_Owner.HandleCreated += Owner_HandleCreated;
                    m_Owner.HandleDestroyed += Owner_HandleDestroyed;
                    if (m_Owner.IsHandleCreated)
                        Application.AddMessageFilter(this);
                }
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

        /// <summary>
        /// Provede příkaz, jehož zkratka byla stisknuta ve vlastníkovi. Příkaz se spustí až z fronty
        /// zpráv, aby mohl otevírat a zavírat okna (a tím měnit seznam filtrů zpráv).
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || m_Owner == null || !m_Owner.ContainsFocus)
                return false;
            Keys keys = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            foreach (C1Command command in Commands)
            {
                if (command.Shortcut != Shortcut.None && (Keys)command.Shortcut == keys && command.Enabled)
                {
                    m_Owner.BeginInvoke(new MethodInvoker(command.PerformClick));
                    return true;
                }
            }
            return false;
        }

        private void Owner_HandleCreated(object sender, EventArgs e)
        {
            Application.AddMessageFilter(this);
        }

        private void Owner_HandleDestroyed(object sender, EventArgs e)
        {
            Application.RemoveMessageFilter(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Owner = null;
            base.Dispose(disposing);
        }
    }
}
