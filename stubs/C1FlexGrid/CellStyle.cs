// Stand-in for ComponentOne C1FlexGrid (not the vendor's product): cell styles (colours, font,
// alignment, border) and the grid's named style collection.
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Okraj buňky; kreslí se jen u stylu Focus, má-li nenulovou šířku.</summary>
    public class CellBorder
    {
        public int Width { get; set; }
        public Color Color { get; set; }
        public BorderDirEnum Direction { get; set; }
    }

    /// <summary>Vzhled buňky. Styl vytvořený z jiného stylu převezme jeho hodnoty.</summary>
    public class CellStyle
    {
        internal CellStyle(string name, CellStyle basedOn)
        {
            Name = name;
            Border = new CellBorder();
            if (basedOn != null)
            {
                BackColor = basedOn.BackColor;
                ForeColor = basedOn.ForeColor;
                Font = basedOn.Font;
                TextAlign = basedOn.TextAlign;
                Border.Width = basedOn.Border.Width;
                Border.Color = basedOn.Border.Color;
                Border.Direction = basedOn.Border.Direction;
            }
        }

        public string Name { get; private set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public TextAlignEnum TextAlign { get; set; }
        public CellBorder Border { get; private set; }
    }

    /// <summary>Styly mřížky: vestavěné (Normal, Fixed, Focus, Search, EmptyArea) a pojmenované.</summary>
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> m_Styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection(Font font)
        {
            Normal = Create("Normal", SystemColors.Window, SystemColors.WindowText, font);
            Fixed = Create("Fixed", SystemColors.Control, SystemColors.ControlText, font);
            Focus = Create("Focus", SystemColors.Highlight, SystemColors.HighlightText, font);
            Search = Create("Search", SystemColors.Highlight, SystemColors.HighlightText, font);
            EmptyArea = Create("EmptyArea", SystemColors.AppWorkspace, SystemColors.WindowText, font);
        }

        public CellStyle Normal { get; private set; }
        public CellStyle Fixed { get; private set; }
        public CellStyle Focus { get; private set; }
        public CellStyle Search { get; private set; }
        public CellStyle EmptyArea { get; private set; }

        /// <summary>Styl podle jména; neexistující jméno vyhodí KeyNotFoundException.</summary>
        public CellStyle this[string name] { get { return m_Styles[name]; } }

        /// <summary>Přidá (nebo nahradí) pojmenovaný styl s hodnotami převzatými z basedOn.</summary>
        public CellStyle Add(string name, CellStyle basedOn)
        {
            CellStyle style = new CellStyle(name, basedOn);
            m_Styles[name] = style;
            return style;
        }

        private CellStyle Create(string name, Color back, Color fore, Font font)
        {
            CellStyle style = Add(name, null);
            style.BackColor = back;
            style.ForeColor = fore;
            style.Font = font;
            return style;
        }
    }
}
