// Stand-in for ComponentOne C1FlexGrid (not the vendor's product): rows, columns and their
// collections. Indexes count the fixed rows/columns too; row 0 of a grid with fixed rows is the
// header showing the column captions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Obsah jedné buňky.</summary>
    internal class Cell
    {
        public object Value;
        public Image Image;
        public CellStyle Style;
    }

    /// <summary>Společný základ řádku a sloupce.</summary>
    public abstract class RowCol
    {
        /// <summary>Pozice v mřížce, -1 po odstranění.</summary>
        public int Index { get; internal set; }
    }

    /// <summary>Řádek mřížky; buňky drží podle objektu sloupce, takže přežijí řazení i mazání.</summary>
    public class Row : RowCol
    {
        private readonly C1FlexGrid m_Grid;
        private readonly Dictionary<Column, Cell> m_Cells = new Dictionary<Column, Cell>();
        private CellStyle m_Style;

        internal Row(C1FlexGrid grid) { m_Grid = grid; }

        public object UserData { get; set; }

        /// <summary>Styl celého řádku (nepoužije se na pevné sloupce).</summary>
        public CellStyle Style
        {
            get { return m_Style; }
            set { m_Style = value; m_Grid.Invalidate(); }
        }

        public object this[int col]
        {
            get { return m_Grid[Index, col]; }
            set { m_Grid[Index, col] = value; }
        }

        public object this[string colName]
        {
            get { return m_Grid[Index, m_Grid.Cols[colName].Index]; }
            set { m_Grid[Index, m_Grid.Cols[colName].Index] = value; }
        }

        internal Cell GetCell(Column col, bool create)
        {
            Cell cell;
            if (!m_Cells.TryGetValue(col, out cell) && create)
            {
                cell = new Cell();
                m_Cells.Add(col, cell);
            }
            return cell;
        }
    }

    /// <summary>Sloupec mřížky.</summary>
    public class Column : RowCol
    {
        /// <summary>Šířka sloupce, jehož Width nebyla nastavena.</summary>
        internal const int DefaultWidth = 85;

        private readonly C1FlexGrid m_Grid;
        private string m_Caption = string.Empty;
        private IDictionary m_DataMap;
        private bool m_Visible = true;
        private int m_Width = -1;

        internal Column(C1FlexGrid grid) { m_Grid = grid; Name = string.Empty; AllowEditing = true; }

        public string Name { get; set; }
        public bool AllowEditing { get; set; }
        /// <summary>"A|B|C" = editor se seznamem, "..." = tlačítko vyvolávající CellButtonClick.</summary>
        public string ComboList { get; set; }
        /// <summary>Typ hodnot; zapisované hodnoty se na něj převádějí.</summary>
        public Type DataType { get; set; }
        /// <summary>Formát zobrazení (IFormattable.ToString).</summary>
        public string Format { get; set; }
        /// <summary>Hodnota buňky → obrázek zobrazený v buňce.</summary>
        public IDictionary ImageMap { get; set; }
        public object UserData { get; set; }

        /// <summary>Text v hlavičce (řádek 0, jsou-li pevné řádky).</summary>
        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value ?? string.Empty; m_Grid.Invalidate(); }
        }

        /// <summary>Klíč (hodnota buňky) → zobrazovaná hodnota; editor nabízí zobrazované hodnoty.</summary>
        public IDictionary DataMap
        {
            get { return m_DataMap; }
            set { m_DataMap = value; m_Grid.Invalidate(); }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; m_Grid.UpdateView(); }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; m_Grid.UpdateView(); }
        }

        /// <summary>Skutečná šířka na obrazovce (0 u skrytého sloupce).</summary>
        internal int WidthDisplay { get { return !m_Visible ? 0 : m_Width < 0 ? DefaultWidth : m_Width; } }
    }

    /// <summary>Řádky nebo sloupce mřížky: jejich počet a pevné (hlavičkové) položky.</summary>
    public abstract class RowColCollection<T> : IEnumerable where T : RowCol
    {
        protected readonly C1FlexGrid m_Grid;
        private readonly List<T> m_List = new List<T>();
        private int m_Fixed;

        internal RowColCollection(C1FlexGrid grid) { m_Grid = grid; }

        internal List<T> List { get { return m_List; } }

        /// <summary>Nová položka pro tuto mřížku.</summary>
        internal abstract T Create();

        /// <summary>Počet položek včetně pevných; přidává nové položky nebo ubírá od konce.</summary>
        public int Count
        {
            get { return m_List.Count; }
            set
            {
                while (m_List.Count < value)
                {
                    T item = Create();
                    item.Index = m_List.Count;
                    m_List.Add(item);
                }
                if (m_List.Count > value)
                {
                    for (int i = value; i < m_List.Count; i++) m_List[i].Index = -1;
                    m_List.RemoveRange(value, m_List.Count - value);
                }
                if (m_Fixed > value) m_Fixed = value;
                m_Grid.OnStructureChanged(m_Grid.Row);
            }
        }

        /// <summary>Počet pevných položek: řádků (hlaviček) nahoře, sloupců (záhlaví řádků) vlevo.</summary>
        public int Fixed
        {
            get { return m_Fixed; }
            set
            {
                if (m_List.Count < value) Count = value;
                m_Fixed = value;
                m_Grid.OnStructureChanged(m_Grid.Row);
            }
        }

        public T this[int index] { get { return m_List[index]; } }

        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>Řádky mřížky.</summary>
    public class RowCollection : RowColCollection<Row>
    {
        private int m_DefaultSize = 17;

        internal RowCollection(C1FlexGrid grid) : base(grid) { }

        internal override Row Create() { return new Row(m_Grid); }

        /// <summary>Výška řádku v pixelech.</summary>
        public int DefaultSize
        {
            get { return m_DefaultSize; }
            set { m_DefaultSize = value; m_Grid.UpdateView(); }
        }

        public void Remove(int index)
        {
            this[index].Index = -1;
            List.RemoveAt(index);
            Renumber(index);
            int row = m_Grid.Row;
            m_Grid.OnStructureChanged(row > index ? row - 1 : row);
        }

        public void Remove(Row row) { Remove(row.Index); }

        internal Row Insert(int index)
        {
            Row row = Create();
            List.Insert(index, row);
            Renumber(index);
            int cur = m_Grid.Row;
            m_Grid.OnStructureChanged(cur >= index ? cur + 1 : cur);
            return row;
        }

        internal void Renumber(int from)
        {
            for (int i = from; i < List.Count; i++) List[i].Index = i;
        }
    }

    /// <summary>Sloupce mřížky.</summary>
    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { }

        internal override Column Create() { return new Column(m_Grid); }

        /// <summary>Sloupec podle jména (Name).</summary>
        public Column this[string name]
        {
            get
            {
                foreach (Column col in List)
                    if (col.Name == name) return col;
                throw new ArgumentException("Sloupec '" + name + "' neexistuje.");
            }
        }

        /// <summary>Přidá sloupec na konec.</summary>
        public Column Add()
        {
            Count = Count + 1;
            return this[Count - 1];
        }
    }
}
