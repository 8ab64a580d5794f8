// Stand-in for ComponentOne C1FlexGrid (not the vendor's product): the enumerations the grid's
// callers set.
namespace C1.Win.C1FlexGrid
{
    /// <summary>Přetahování řádků a sloupců myší (stand-in je nepodporuje).</summary>
    public enum AllowDraggingEnum { None }

    /// <summary>Slučování buněk se stejným obsahem (stand-in je nepodporuje).</summary>
    public enum AllowMergingEnum { None }

    /// <summary>Řazení kliknutím na hlavičku sloupce.</summary>
    public enum AllowSortingEnum { None, SingleColumn }

    /// <summary>Vyhledávání psaním do needitovatelné buňky; None je výchozí stav.</summary>
    public enum AutoSearchEnum { None, FromTop }

    /// <summary>Které čáry okraje buňky se kreslí.</summary>
    public enum BorderDirEnum { Horizontal, Vertical }

    /// <summary>Kdy se zvýrazňuje výběr.</summary>
    public enum HighLightEnum { WithFocus, Always }

    /// <summary>Pohyb kurzoru po klávese Enter.</summary>
    public enum KeyActionEnum { None, MoveAcross, MoveDown }

    /// <summary>Způsob výběru buněk.</summary>
    public enum SelectionModeEnum { Row, CellRange, RowRange }

    /// <summary>Kdy se v editovatelné buňce se seznamem zobrazuje tlačítko.</summary>
    public enum ShowButtonsEnum { Always, WhenFocused, WithFocus }

    /// <summary>Směr řazení.</summary>
    public enum SortFlags { Ascending = 1, Descending = 2 }

    /// <summary>Zarovnání textu v buňce; GeneralCenter (výchozí) dává čísla vpravo, ostatní vlevo.</summary>
    public enum TextAlignEnum { GeneralCenter, CenterCenter }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>Okraj mřížky.</summary>
    public enum BorderStyleEnum { None = 0, FixedSingle = 1, Light3D = 3 }
}
