// Stand-in for ComponentOne C1Command (not the vendor's product): the main menu bar, a MenuStrip
// whose items are built from command links.
using System;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>Vzhled menu a lišt.</summary>
    public enum VisualStyle
    {
        /// <summary>Systémový vzhled (u lišty podle VisualStyleBase).</summary>
        Custom,
        Office2003Blue,
        Office12Mixed
    }

    /// <summary>
    /// Hlavní menu formuláře. Položky nejvyšší úrovně i podnabídky se sestavují z CommandLinks
    /// (odkazy na C1CommandMenu jsou rozbalovací nabídky).
    /// </summary>
    public class C1MainMenu : MenuStrip
    {
        private VisualStyle m_VisualStyle;

        public C1MainMenu()
        {
            CommandLinks.Changed += CommandLinks_Changed;
            VisualStyle = VisualStyle.Custom;
        }

        /// <summary>Odkazy položek nejvyšší úrovně.</summary>
        public C1CommandLinks CommandLinks { get; } = new C1CommandLinks();

        /// <summary>Držitel příkazů (jen uložen; zkratky zpracovává držitel sám).</summary>
        public C1CommandHolder CommandHolder { get; set; }

        /// <summary>Vzhled: Custom kreslí systémově, ostatní styly jako Office.</summary>
        public VisualStyle VisualStyle
        {
            get { return m_VisualStyle; }
            set { m_VisualStyle = value; RenderMode = LinkItem.RenderModeOf(value); }
        }

        private void CommandLinks_Changed(object sender, EventArgs e)
        {
            LinkItem.Fill(Items, CommandLinks, false);
        }
    }
}
