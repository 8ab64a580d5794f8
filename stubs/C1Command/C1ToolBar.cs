// Stand-in for ComponentOne C1Command (not the vendor's product): a toolbar, a ToolStrip whose
// buttons are built from command links.
using System;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Nástrojová lišta. Tlačítka se sestavují z CommandLinks: ikona příkazu (bez ikony text),
    /// bublinová nápověda z odkazu, příkazu nebo textu.
    /// </summary>
    public class C1ToolBar : ToolStrip
    {
        private VisualStyle m_VisualStyle;
        private VisualStyle m_VisualStyleBase;

        public C1ToolBar()
        {
            CommandLinks.Changed += CommandLinks_Changed;
            ApplyVisualStyle();
        }

        /// <summary>Odkazy tlačítek.</summary>
        public C1CommandLinks CommandLinks { get; } = new C1CommandLinks();

        /// <summary>Držitel příkazů (jen uložen; zkratky zpracovává držitel sám).</summary>
        public C1CommandHolder CommandHolder { get; set; }

        /// <summary>Lišta má úchyt.</summary>
        public bool Movable
        {
            get { return GripStyle == ToolStripGripStyle.Visible; }
            set { GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; }
        }

        /// <summary>Vzhled; Custom znamená vzhled podle VisualStyleBase.</summary>
        public VisualStyle VisualStyle
        {
            get { return m_VisualStyle; }
            set { m_VisualStyle = value; ApplyVisualStyle(); }
        }

        /// <summary>Vzhled, z něhož vychází VisualStyle Custom.</summary>
        public VisualStyle VisualStyleBase
        {
            get { return m_VisualStyleBase; }
            set { m_VisualStyleBase = value; ApplyVisualStyle(); }
        }

        private void ApplyVisualStyle()
        {
            RenderMode = LinkItem.RenderModeOf(m_VisualStyle == VisualStyle.Custom ? m_VisualStyleBase : m_VisualStyle);
        }

        private void CommandLinks_Changed(object sender, EventArgs e)
        {
            LinkItem.Fill(Items, CommandLinks, true);
        }
    }
}
