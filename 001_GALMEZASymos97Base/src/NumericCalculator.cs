/*
 * Applies an optional linear transform, Constant + Coefficient·value, and then clamps the result
 * to the range from MinValue to MaxValue. The float and int overloads route through the double
 * version.
 */
using System;
using GALMEZA.Library;

namespace GALMEZA.Symos97.Base
{
    public class NumericCalculator
    {
        private bool _Enabled;
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        private double _Constant = 0;
        public double Constant
        {
            get { return _Constant; }
            set { _Constant = value; }
        }

        private double _Coefficient = 1;
        public double Coefficient
        {
            get { return _Coefficient; }
            set { _Coefficient = value; }
        }

        private double _MinValue = double.MinValue;
        public double MinValue
        {
            get { return _MinValue; }
            set { _MinValue = value; }
        }

        private double _MaxValue = double.MaxValue;
        public double MaxValue
        {
            get { return _MaxValue; }
            set { _MaxValue = value; }
        }

        /// <summary>
        /// Clamping applies even when the transform is disabled. With Constant 2, Coefficient 3 and
        /// value 4 the result is 14, or 10 if MaxValue is 10. A NaN passes both comparisons and is
        /// returned unchanged.
        /// </summary>
        public double Calculate(double value)
        {
            double result = (_Enabled)? _Constant + _Coefficient * value : value;

            if (result < _MinValue) { return _MinValue; };
            if (result > _MaxValue) { return _MaxValue; };

            return result;
        }

        public float Calculate(float value)
        {
            return Convert.ToSingle(Calculate(Convert.ToDouble(value)));
        }

        /// <summary>
        /// Convert.ToInt32 rounds half to even, and it throws OverflowException for a result
        /// outside the int range, which the default limits allow.
        /// </summary>
        public int Calculate(int value)
        {
            return Convert.ToInt32(Calculate(Convert.ToDouble(value)));
        }
    }
}
