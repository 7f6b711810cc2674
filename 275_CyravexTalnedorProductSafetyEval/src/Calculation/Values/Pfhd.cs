/*
 * Wraps a double as an immutable value with arithmetic, comparison and formatting, using NaN as
 * the None marker for a missing value. The constructor rejects infinity, so any operator whose
 * result overflows throws, while NaN inputs yield None. Equality counts two NaNs as equal, which
 * the formatting methods rely on to detect None.
 */
using System;
using System.Globalization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values
{
    public struct Pfhd
    {
        public static readonly Pfhd None = new(double.NaN);

        public Pfhd(double value)
        {
            // NaN passes but infinity throws, so an overflow such as double.MaxValue * 2 fails
            // here instead of producing a value.
            if (double.IsInfinity(value))
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
            Value = value;
        }

        public double Value { get; }

        public bool Equals(Pfhd other)
        {
            // Plain double equality is false for NaN, so this check makes None equal to None.
            if (double.IsNaN(Value) && double.IsNaN(other.Value))
            {
                return true;
            }

            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) => obj is Pfhd value && Equals(value);

        public override int GetHashCode() => Value.GetHashCode();

        #region equal comparisons

        public static Pfhd operator +(Pfhd x, Pfhd y) => new(x.Value + y.Value);

        /// <summary>
        /// A zero divisor yields None instead of throwing or giving infinity.
        /// </summary>
        public static Pfhd operator /(Pfhd x, double y) => (y == 0 ? None : new Pfhd(x.Value / y));

        public static bool operator ==(Pfhd left, Pfhd right) => left.Equals(right);

        public static bool operator >(Pfhd x, Pfhd y) => x.Value > y.Value;

        /// <summary>
        /// Because this goes through ==, None &gt;= None is true, while None &gt; None is false
        /// since NaN comparisons are false.
        /// </summary>
        public static bool operator >=(Pfhd x, Pfhd y) => x > y || x == y;

        public static bool operator !=(Pfhd left, Pfhd right) => !left.Equals(right);

        public static bool operator <(Pfhd x, Pfhd y) => x.Value < y.Value;

        public static bool operator <=(Pfhd x, Pfhd y) => x < y || x == y;

        public static Pfhd operator *(double x, Pfhd y) => new(x * y.Value);

        public static Pfhd operator *(Pfhd x, double y) => new(x.Value * y);

        public static Pfhd operator -(Pfhd x, Pfhd y) => new(x.Value - y.Value);

        public static Pfhd operator -(Pfhd x) => new(-x.Value);

        public static Pfhd operator +(Pfhd x) => x;

        #endregion

        public string ToExponentialString(CultureInfo culture)
        {
            if (this == None)
            {
                return "";
            }

            return ResultFormatter.FormatResult(Value, culture);
        }

        public override string ToString()
        {
            if (this == None)
            {
                return "None";
            }

            // The invariant culture keeps output independent of the current culture, so 0.5 always
            // prints as 0.5.
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
