// Stand-in for ComponentOne C1Command (not the vendor's product): builds the ToolStrip items that
// show command links and keeps them in step with their commands.
using System;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// Položka menu nebo tlačítko jednoho odkazu (s oddělovačem před sebou, má-li odkaz Delimiter).
    /// Sleduje změny odkazu a příkazu a klepnutí předává příkazu.
    /// </summary>
    internal sealed class LinkItem
    {
        private readonly C1CommandLink m_Link;
        private readonly ToolStripItem m_Item;
        private readonly ToolStripSeparator m_Separator;

        private LinkItem(C1CommandLink link, ToolStripSeparator separator, bool button)
        {
            m_Link = link;
            m_Separator = separator;
            if (button)
            {
                m_Item = new ToolStripButton();
            }
            else
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                if (link.Command is C1CommandMenu subMenu)
                {
                    menuItem.DropDown.ShowItemToolTips = true;
                    Fill(menuItem.DropDownItems, subMenu.CommandLinks, false);
                }
                m_Item = menuItem;
            }
            m_Item.Click += Item_Click;
            m_Link.Changed += Link_Changed;
            m_Item.Disposed += Item_Disposed;
            Link_Changed(null, EventArgs.Empty);
        }

        /// <summary>Nahradí položky kolekce položkami odkazů (tlačítky, nebo položkami menu).</summary>
        internal static void Fill(ToolStripItemCollection items, C1CommandLinks links, bool buttons)
        {
            Clear(items);
            foreach (C1CommandLink link in links)
            {
                if (link.Command == null)
                    continue;
                ToolStripSeparator separator = null;
                if (link.Delimiter && items.Count > 0)
                {
                    separator = new ToolStripSeparator();
                    items.Add(separator);
                }
                items.Add(new LinkItem(link, separator, buttons).m_Item);
            }
        }

        /// <summary>Způsob kreslení pro vzhled.</summary>
        internal static ToolStripRenderMode RenderModeOf(VisualStyle style)
        {
            return style == VisualStyle.Custom ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
        }

        private static void Clear(ToolStripItemCollection items)
        {
            while (items.Count > 0)
            {
                ToolStripItem item = items[items.Count - 1];
                if (item is ToolStripMenuItem menuItem && menuItem.HasDropDownItems)
                    Clear(menuItem.DropDownItems);
                items.RemoveAt(items.Count - 1);
                item.Dispose();
            }
        }

        private void Link_Changed(object sender, EventArgs e)
        {
            C1Command command = m_Link.Command;
            string text = m_Link.Text.Length > 0 ? m_Link.Text : command.Text;
            string toolTip = m_Link.ToolTipText.Length > 0 ? m_Link.ToolTipText : command.ToolTipText;
            m_Item.Text = text;
            m_Item.Image = command.Image;
            m_Item.Enabled = command.Enabled;
            m_Item.Available = command.Visible;
            if (m_Separator != null)
                m_Separator.Available = command.Visible;
            if (m_Item is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = command.Checked;
                menuItem.ShortcutKeyDisplayString = command.ShortcutDisplayText;
                menuItem.ToolTipText = toolTip;
            }
            else
            {
                ToolStripButton button = (ToolStripButton)m_Item;
                button.Checked = command.Checked;
                button.DisplayStyle = command.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
                button.ToolTipText = toolTip.Length > 0 ? toolTip : text.Replace("&", "");
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            m_Link.Command.Invoke(m_Link);
        }

        private void Item_Disposed(object sender, EventArgs e)
        {
            m_Link.Changed -= Link_Changed;
        }
    }
}
