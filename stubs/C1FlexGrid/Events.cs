// Stand-in for ComponentOne C1FlexGrid (not the vendor's product): event arguments and delegates of
// the grid.
using System;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Událost týkající se jedné buňky.</summary>
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        /// <summary>Index řádku (včetně pevných řádků).</summary>
        public int Row { get; private set; }
        /// <summary>Index sloupce (včetně pevných sloupců).</summary>
        public int Col { get; private set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>Změna oblasti (kurzoru nebo výběru).</summary>
    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange) { OldRange = oldRange; NewRange = newRange; }
        public CellRange OldRange { get; private set; }
        public CellRange NewRange { get; private set; }
    }

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    /// <summary>Stisk klávesy v editoru buňky.</summary>
    public class KeyEditEventArgs : KeyEventArgs
    {
        public KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);

    /// <summary>Obdélníková oblast buněk; (r1, c1) je kurzor, (r2, c2) druhý roh výběru.</summary>
    public struct CellRange
    {
        private readonly int m_R1, m_C1, m_R2, m_C2;

        public CellRange(int r1, int c1, int r2, int c2) { m_R1 = r1; m_C1 = c1; m_R2 = r2; m_C2 = c2; }

        public int TopRow { get { return Math.Min(m_R1, m_R2); } }
        public int BottomRow { get { return Math.Max(m_R1, m_R2); } }
        public int LeftCol { get { return Math.Min(m_C1, m_C2); } }
        public int RightCol { get { return Math.Max(m_C1, m_C2); } }
        /// <summary>Oblast obsahuje existující buňky (mřížka má kurzor).</summary>
        public bool IsValid { get { return TopRow >= 0 && LeftCol >= 0; } }
        public bool IsSingleCell { get { return m_R1 == m_R2 && m_C1 == m_C2; } }
    }
}
