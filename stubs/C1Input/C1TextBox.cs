// Stand-in for ComponentOne C1Input (not the vendor's product): a TextBox with a Value, which is
// null for empty text when EmptyAsNull is set; a null value shows NullText while not edited.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>
    /// Textové pole s hodnotou. Value sleduje psaný text (bez NullText); přiřazení Value text
    /// naformátuje. Po opuštění pole (Validated) se text znovu naformátuje z hodnoty.
    /// </summary>
    public class C1TextBox : TextBox, ISupportInitialize
    {
        private object m_Value;
        private string m_NullText = "";
        private bool m_Updating;
        private bool m_TextValid = true;
        private bool m_Initializing;

        /// <summary>Změna hodnoty (psaním i přiřazením); během BeginInit–EndInit se nevyvolá.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Prázdný text znamená hodnotu null.</summary>
        public bool EmptyAsNull { get; set; }

        /// <summary>Text zobrazený místo hodnoty null, není-li pole právě editováno.</summary>
        public string NullText
        {
            get { return m_NullText; }
            set { m_NullText = value ?? ""; ShowValue(Focused); }
        }

        /// <summary>Hodnota pole (null = nezadáno).</summary>
        public virtual object Value
        {
            get { return m_Value; }
            set { SetValue(ConvertValue(value)); ShowValue(Focused); }
        }

        /// <summary>Zda se psaný text podařilo převést na hodnotu.</summary>
        protected bool TextValid
        {
            get { return m_TextValid; }
        }

        public void BeginInit()
        {
            m_Initializing = true;
        }

        public void EndInit()
        {
            m_Initializing = false;
        }

        /// <summary>Převede přiřazovanou hodnotu na typ pole.</summary>
        protected virtual object ConvertValue(object value)
        {
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Převede psaný text na hodnotu; false, nelze-li.</summary>
        protected virtual bool TryParse(string text, out object value)
        {
            value = text.Length == 0 && EmptyAsNull ? null : text;
            return true;
        }

        /// <summary>Text zobrazující hodnotu (různou od null).</summary>
        protected virtual string FormatValue(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Zobrazí hodnotu; při editaci se místo NullText zobrazí prázdný text.</summary>
        protected void ShowValue(bool editing)
        {
            string text = m_Value == null ? (editing ? "" : m_NullText) : FormatValue(m_Value);
            m_TextValid = true;
            if (Text == text)
                return;
            m_Updating = true;
            try
            {
                Text = text;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void SetValue(object value)
        {
            if (Equals(m_Value, value))
                return;
            m_Value = value;
            if (!m_Initializing)
                ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_Updating)
            {
                object value;
                m_TextValid = TryParse(Text, out value);
                if (m_TextValid)
                    SetValue(value);
            }
            base.OnTextChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            if (m_Value == null)
                ShowValue(true);
            base.OnEnter(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            ShowValue(false);
            base.OnValidated(e);
        }
    }
}
