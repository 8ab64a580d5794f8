using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;


namespace GALMEZA.Symos97.Common
{
    public abstract class MutableObjects
    {
        public event ObjectChangedCallBack OnObjectChanged;
        public delegate void ObjectChangedCallBack(object sender);

        protected bool m_IsChanged = false;
        public virtual bool IsChanged
        {
            get
            {
                if (m_IsChanged == true)
                {
                    return true;
                }
                else
                {
                    IEnumerable enCol = this as System.Collections.IEnumerable;
                    if (enCol != null)
                    {
                        foreach (MutableObjects c in enCol)
                        {
                            if (c.IsChanged == true)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Funkce pro nastaveni indikace zmeny parametru.
        /// </summary>
        public void SetChange()
        {
            SetChange(true);
        }

        /// <summary>
        /// Funkce pro nastaveni indikace zmeny parametru.
        /// </summary>
        public void SetChange(bool value)
        {
            if (m_IsChanged != value)
            {
                this.m_IsChanged = value;

                if (this.OnObjectChanged != null && value == true)
                {
                    this.OnObjectChanged(this);
                }
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu String.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref string variable, string value)
        {
            string value2 = value.Trim();
            if (variable != value2)
            {
                variable = value2;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu String.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref string variable, string value, int maxLength)
        {
            string value2 = value.Trim();
            if (value2.Length > maxLength)
            {
                value2 = value2.Substring(0, maxLength);
            }

            if (variable != value2)
            {
                variable = value2;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Integer.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref int variable, int value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Bool.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref bool variable, bool value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Single.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref Single variable, Single value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Single.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref Single variable, Single value, string parameterName, Single minValue, Single maxValue)
        {
            if ((value < minValue) || (value > maxValue))
            {
                throw new ArgumentOutOfRangeException(parameterName, value,
                    string.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    "Hodnota je mimo povolený rozsah <{0:0.######}; {1:0.######}>",
                    minValue,
                    maxValue));
            }

            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Double.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref Double variable, Double value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro nastaveni hodnoty parametru typu Double.
        /// </summary>
        /// <param name="variable">Parametr, do ktereho se vklada hodnota.</param>
        /// <param name="value">Hodnota parametru.</param>
        protected void SetValue(ref Double variable, Double value, string parameterName, Double minValue, Double maxValue)
        {
            if ((value < minValue) || (value > maxValue))
            {
                throw new ArgumentOutOfRangeException(parameterName, value,
                    string.Format(
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    "Hodnota je mimo povolený rozsah <{0:0.######}; {1:0.######}>",
                    minValue,
                    maxValue));
            }

            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }

        /// <summary>
        /// Funkce pro zaznamenání změny hodnoty parametru.
        /// </summary>
        /// <param name="variable">Původní hodnota parametru.</param>
        /// <param name="value">Nová hodnota parametru.</param>
        protected void SetValue(ref DateTime variable, DateTime value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange(true);
            }
        }
        
        /// <summary>
        /// Funkce pro zaznamenání změny hodnoty parametru.
        /// </summary>
        /// <param name="variable">Původní hodnota parametru.</param>
        /// <param name="value">Nová hodnota parametru.</param>
        protected void SetValue(ref PointF variable, PointF value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange();
            }
        }

        /// <summary>
        /// Funkce pro zaznamenání změny hodnoty parametru.
        /// </summary>
        /// <param name="variable">Původní hodnota parametru.</param>
        /// <param name="value">Nová hodnota parametru.</param>
        protected void SetValue(ref RectangleF variable, RectangleF value)
        {
            if (variable != value)
            {
                variable = value;
                SetChange();
            }
        }
    }
}
