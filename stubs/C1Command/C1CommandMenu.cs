// Stand-in for ComponentOne C1Command (not the vendor's product): a submenu command and a context
// menu, both lists of command links; the context menu is shown by a ContextMenuStrip.
using System;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Příkaz s podnabídkou. Odkaz na něj v menu zobrazí položku s rozbalovací nabídkou z CommandLinks.
    /// </summary>
    public class C1CommandMenu : C1Command
    {
        /// <summary>Odkazy podnabídky v pořadí zobrazení.</summary>
        public C1CommandLinks CommandLinks { get; } = new C1CommandLinks();
    }

    /// <summary>
    /// Místní nabídka. C1CommandHolder.SetC1ContextMenu ji přiřadí ovládacímu prvku jako
    /// ContextMenuStrip, jehož položky se sestavují z CommandLinks.
    /// </summary>
    public class C1ContextMenu : C1CommandMenu
    {
        private readonly ContextMenuStrip m_Strip = new ContextMenuStrip();

        public C1ContextMenu()
        {
            m_Strip.ShowItemToolTips = true;
            CommandLinks.Changed += CommandLinks_Changed;
        }

        /// <summary>Zobrazující ContextMenuStrip.</summary>
        internal ContextMenuStrip Strip
        {
            get { return m_Strip; }
        }

        private void CommandLinks_Changed(object sender, EventArgs e)
        {
            LinkItem.Fill(m_Strip.Items, CommandLinks, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Strip.Dispose();
            base.Dispose(disposing);
        }
    }
}
