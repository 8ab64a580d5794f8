using System.Text;
using C1.Win.C1FlexGrid;

namespace C2Extenders
{
    /// <summary>
    /// Rozšiřující metody pro C1FlexGrid: kopírování zobrazených dat jako text (sloupce oddělené
    /// tabulátorem, řádky CR LF), výběr všech řádků a bezpečná práce s aktuálním řádkem.
    /// </summary>
    public static class C1FlxGridExtender
    {
        /// <summary>
        /// Vybrané řádky jako text, jak je mřížka zobrazuje (jen viditelné sloupce). V režimu výběru
        /// CellRange jen vybrané sloupce. Bez výběru vrací prázdný řetězec.
        /// </summary>
        public static string CopyDataDisplay(this C1FlexGrid grid)
        {
            CellRange selection = grid.Selection;
            if (!selection.IsValid)
            {
                return string.Empty;
            }
            bool cellRange = grid.SelectionMode == SelectionModeEnum.CellRange;
            return GetDisplayText(grid, selection.TopRow, selection.BottomRow,
                cellRange ? selection.LeftCol : 0, cellRange ? selection.RightCol : grid.Cols.Count - 1);
        }

        /// <summary>
        /// Všechny datové řádky jako text, jak je mřížka zobrazuje (jen viditelné sloupce);
        /// s withHeader i pevné řádky (hlavička).
        /// </summary>
        public static string CopyAllDataDisplay(this C1FlexGrid grid, bool withHeader)
        {
            return GetDisplayText(grid, withHeader ? 0 : grid.Rows.Fixed, grid.Rows.Count - 1, 0, grid.Cols.Count - 1);
        }

        /// <summary>
        /// Vybere všechny datové řádky (kurzor zůstane na prvním).
        /// </summary>
        public static void SelectAllRows(this C1FlexGrid grid)
        {
            if (grid.Rows.Count > grid.Rows.Fixed && grid.Cols.Count > grid.Cols.Fixed)
            {
                grid.Select(grid.Rows.Fixed, grid.Cols.Fixed, grid.Rows.Count - 1, grid.Cols.Count - 1);
            }
        }

        /// <summary>
        /// Nastaví aktuální řádek jen tehdy, je-li to existující datový řádek.
        /// </summary>
        public static void SetRowSafe(this C1FlexGrid grid, int row)
        {
            if (row >= grid.Rows.Fixed && row < grid.Rows.Count)
            {
                grid.Row = row;
            }
        }

        /// <summary>
        /// UserData aktuálního řádku, nebo null, není-li aktuální řádek.
        /// </summary>
        public static object GetCurrentUserDataSafe(this C1FlexGrid grid)
        {
            int row = grid.Row;
            return (row >= 0 && row < grid.Rows.Count) ? grid.Rows[row].UserData : null;
        }

        /// <summary>
        /// Zobrazené texty buněk oblasti; skryté sloupce se vynechají.
        /// </summary>
        private static string GetDisplayText(C1FlexGrid grid, int topRow, int bottomRow, int leftCol, int rightCol)
        {
            StringBuilder sb = new StringBuilder();
            for (int row = topRow; row <= bottomRow; row++)
            {
                if (row > topRow)
                {
                    sb.Append("\r\n");
                }
                bool first = true;
                for (int col = leftCol; col <= rightCol; col++)
                {
                    if (!grid.Cols[col].Visible)
                    {
                        continue;
                    }
                    if (!first)
                    {
                        sb.Append('\t');
                    }
                    first = false;
                    sb.Append(grid.GetDataDisplay(row, col));
                }
            }
            return sb.ToString();
        }
    }
}
