// Stand-in for ComponentOne C1Input (not the vendor's product): the option enums of C1NumericEdit.
using System;

namespace C1.Win.C1Input
{
    /// <summary>Tlačítka pole; UpDown povolí krokování hodnoty klávesami šipka nahoru/dolů.</summary>
    [Flags]
    public enum DropDownControlButtonFlags
    {
        None = 0,
        UpDown = 1,
        DropDown = 2,
        Down = 4
    }

    /// <summary>Znaky, které lze do číselného pole psát vedle číslic.</summary>
    [Flags]
    public enum NumericInputKeyFlags
    {
        /// <summary>Znaménko minus.</summary>
        Minus = 1,
        /// <summary>Znaménko plus.</summary>
        Plus = 2,
        /// <summary>Desetinný oddělovač (podle jazyka a vždy tečka).</summary>
        Numeric = 4,
        /// <summary>Exponent (E) vědeckého zápisu.</summary>
        X = 8,
        /// <summary>Oddělovač tisíců (podle jazyka a mezera).</summary>
        IntegerSeparator = 16
    }

    /// <summary>Formát zobrazení hodnoty.</summary>
    public enum FormatTypeEnum
    {
        /// <summary>Obecný tvar čísla.</summary>
        DefaultFormat,
        /// <summary>Pevný počet desetinných míst podle jazyka.</summary>
        FloatFixed,
        /// <summary>Podle CustomFormat.</summary>
        CustomFormat,
        /// <summary>Celé číslo bez oddělovačů.</summary>
        RegularInteger
    }

    /// <summary>Reakce na nepřípustnou hodnotu při opuštění pole.</summary>
    public enum ErrorActionEnum
    {
        /// <summary>Vrátí poslední platnou hodnotu (není-li, ErrorInfo.ValueOnError).</summary>
        ResetValue
    }
}
