// Stand-in for ComponentOne C1Input (not the vendor's product): a numeric TextBox whose Value has
// the type DataType; typed keys are filtered, and the value is checked when the field is left.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>
    /// Číselné pole. Text se čte podle jazyka (a vždy s desetinnou tečkou) a převádí na DataType.
    /// Při opuštění pole se nepřevoditelný text, nepovolené null nebo hodnota mimo
    /// PostValidation.Intervals odmítne podle ErrorInfo.
    /// </summary>
    public class C1NumericEdit : C1TextBox
    {
        private Type m_DataType = typeof(decimal);
        private FormatTypeEnum m_FormatType = FormatTypeEnum.DefaultFormat;
        private string m_CustomFormat = "";
        private object m_ValidValue;

        /// <summary>Povolené znaky vedle číslic.</summary>
        public NumericInputKeyFlags NumericInputKeys { get; set; } = NumericInputKeyFlags.Minus | NumericInputKeyFlags.Plus
            | NumericInputKeyFlags.Numeric | NumericInputKeyFlags.X | NumericInputKeyFlags.IntegerSeparator;

        /// <summary>Tlačítka pole (UpDown: krokování šipkami o Increment).</summary>
        public DropDownControlButtonFlags VisibleButtons { get; set; }

        /// <summary>Krok hodnoty při krokování.</summary>
        public object Increment { get; set; } = 1;

        /// <summary>Nastavení kalkulačky.</summary>
        public CalculatorInfo Calculator { get; } = new CalculatorInfo();

        /// <summary>Reakce na nepřípustnou hodnotu.</summary>
        public ErrorInfo ErrorInfo { get; } = new ErrorInfo();

        /// <summary>Podmínky kladené na hodnotu při opuštění pole.</summary>
        public PostValidation PostValidation { get; } = new PostValidation();

        /// <summary>Typ hodnoty (decimal, double, float, int…).</summary>
        public Type DataType
        {
            get { return m_DataType; }
            set
            {
                m_DataType = value;
                m_ValidValue = ConvertValue(m_ValidValue);
                base.Value = base.Value;
            }
        }

        /// <summary>Formát zobrazení.</summary>
        public FormatTypeEnum FormatType
        {
            get { return m_FormatType; }
            set { m_FormatType = value; ShowValue(Focused); }
        }

        /// <summary>Formátovací řetězec .NET pro FormatType CustomFormat (např. "0.00").</summary>
        public string CustomFormat
        {
            get { return m_CustomFormat; }
            set { m_CustomFormat = value ?? ""; ShowValue(Focused); }
        }

        /// <summary>Hodnota typu DataType, nebo null.</summary>
        public override object Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                m_ValidValue = base.Value;
            }
        }

        protected override object ConvertValue(object value)
        {
            return value == null || value is DBNull ? null : Convert.ChangeType(value, m_DataType, CultureInfo.CurrentCulture);
        }

        protected override bool TryParse(string text, out object value)
        {
            const NumberStyles styles = NumberStyles.Float | NumberStyles.AllowThousands;
            value = null;
            string number = text.Replace(" ", "").Replace("\u00A0", "");
            if (number.Length == 0)
                return EmptyAsNull;
            decimal decimalNumber;
            double doubleNumber;
            object parsed;
            if (decimal.TryParse(number, styles, CultureInfo.CurrentCulture, out decimalNumber)
                || decimal.TryParse(number, styles, CultureInfo.InvariantCulture, out decimalNumber))
                parsed = decimalNumber;
            else if (double.TryParse(number, styles, CultureInfo.CurrentCulture, out doubleNumber)
                || double.TryParse(number, styles, CultureInfo.InvariantCulture, out doubleNumber))
                parsed = doubleNumber;
            else
                return false;
            try
            {
                value = ConvertValue(parsed);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        protected override string FormatValue(object value)
        {
            string format = null;
            if (m_FormatType == FormatTypeEnum.FloatFixed)
                format = "F";
            else if (m_FormatType == FormatTypeEnum.RegularInteger)
                format = "0";
            else if (m_FormatType == FormatTypeEnum.CustomFormat)
                format = m_CustomFormat;
            return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>Propustí jen číslice, řídicí znaky a znaky povolené NumericInputKeys.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            bool allowed = char.IsControl(c) || (c >= '0' && c <= '9')
                || (c == '-' && Allows(NumericInputKeyFlags.Minus))
                || (c == '+' && Allows(NumericInputKeyFlags.Plus))
                || ((c == '.' || format.NumberDecimalSeparator.IndexOf(c) >= 0) && Allows(NumericInputKeyFlags.Numeric))
                || ((c == ' ' || format.NumberGroupSeparator.IndexOf(c) >= 0) && Allows(NumericInputKeyFlags.IntegerSeparator))
                || ((c == 'e' || c == 'E') && Allows(NumericInputKeyFlags.X));
            if (!allowed)
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return IsStepKey(keyData) || base.IsInputKey(keyData);
        }

        /// <summary>Šipka nahoru/dolů přičte/odečte Increment (při VisibleButtons UpDown).</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsStepKey(e.KeyData) && !ReadOnly)
            {
                decimal step = Convert.ToDecimal(Increment);
                base.Value = Convert.ToDecimal(base.Value ?? 0m) + (e.KeyCode == Keys.Up ? step : -step);
                SelectionStart = Text.Length;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>Ověří hodnotu; nepřípustnou nahradí podle ErrorInfo a ohlásí ErrorMessage.</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            object value = base.Value;
            if (TextValid && (value == null ? PostValidation.AllowDbNull : PostValidation.Contains(value)))
            {
                m_ValidValue = value;
                return;
            }
            // ErrorActionEnum.ResetValue
            base.Value = m_ValidValue ?? ConvertValue(ErrorInfo.ValueOnError);
            m_ValidValue = base.Value;
            if (ErrorInfo.ErrorMessage.Length > 0)
                MessageBox.Show(this, ErrorInfo.ErrorMessage, ErrorInfo.ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private bool Allows(NumericInputKeyFlags flag)
        {
            return (NumericInputKeys & flag) != 0;
        }

        private bool IsStepKey(Keys keyData)
        {
            return (VisibleButtons & DropDownControlButtonFlags.UpDown) != 0 && (keyData == Keys.Up || keyData == Keys.Down);
        }
    }

    /// <summary>Nastavení rozbalovací kalkulačky (jen uchováno).</summary>
    public class CalculatorInfo
    {
        /// <summary>Styl tlačítek kalkulačky.</summary>
        public FlatStyle ButtonFlatStyle { get; set; }
    }

    /// <summary>Reakce číselného pole na nepřípustnou hodnotu.</summary>
    public class ErrorInfo
    {
        /// <summary>Co se s nepřípustnou hodnotou stane.</summary>
        public ErrorActionEnum ErrorAction { get; set; } = ErrorActionEnum.ResetValue;

        /// <summary>Hlášení uživateli (prázdné = bez hlášení).</summary>
        public string ErrorMessage { get; set; } = "";

        /// <summary>Titulek hlášení.</summary>
        public string ErrorMessageCaption { get; set; } = "";

        /// <summary>Hodnota, není-li platná hodnota, ke které se lze vrátit.</summary>
        public object ValueOnError { get; set; }
    }

    /// <summary>Podmínky kladené na hodnotu při opuštění pole.</summary>
    public class PostValidation
    {
        /// <summary>Zda je přípustná hodnota null.</summary>
        public bool AllowDbNull { get; set; } = true;

        /// <summary>Přípustné intervaly; prázdný seznam = bez omezení.</summary>
        public System.Collections.Generic.List<ValueInterval> Intervals { get; } = new System.Collections.Generic.List<ValueInterval>();

        /// <summary>Zda hodnota leží v některém intervalu.</summary>
        internal bool Contains(object value)
        {
            if (Intervals.Count == 0)
                return true;
            foreach (ValueInterval interval in Intervals)
            {
                if (interval.Contains(value))
                    return true;
            }
            return false;
        }
    }

    /// <summary>Interval přípustných hodnot.</summary>
    public class ValueInterval
    {
        private readonly double m_Min;
        private readonly double m_Max;
        private readonly bool m_IncludeMin;
        private readonly bool m_IncludeMax;

        public ValueInterval(object minValue, object maxValue, bool includeMin, bool includeMax)
        {
            m_Min = Convert.ToDouble(minValue);
            m_Max = Convert.ToDouble(maxValue);
            m_IncludeMin = includeMin;
            m_IncludeMax = includeMax;
        }

        /// <summary>Zda hodnota leží v intervalu.</summary>
        internal bool Contains(object value)
        {
            double number = Convert.ToDouble(value);
            return (m_IncludeMin ? number >= m_Min : number > m_Min) && (m_IncludeMax ? number <= m_Max : number < m_Max);
        }
    }
}
