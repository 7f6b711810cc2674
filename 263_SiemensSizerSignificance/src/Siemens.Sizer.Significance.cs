using System;
using Siemens.Sizer.Significance.Compare;
using static System.Math;

namespace Siemens.Sizer.Significance
{
    /// <summary>
    /// Static helpers that count significant digits in numeric text and round doubles to a given
    /// number of significant digits.
    /// </summary>
    public static class Significance
    {
        /// <summary>Max length is <see cref="MAX_SIGNIFICANT_DIGITS"/>.</summary>
        public const byte MAX_SIGNIFICANT_DIGITS = 7;

        /// <summary>Determines the number of significant digits by the given string value.</summary>
        /// <param name="value">The string value to retrieve the significant digits from.</param>
        /// <returns>Amount of significant characters from 1 to <see cref="MAX_SIGNIFICANT_DIGITS"/>.</returns>
        public static byte GetSigDigits(this string value)
        {
            // Null or empty text counts as one significant digit, the same minimum the method
            // returns when no nonzero digit is found.
            if (string.IsNullOrEmpty(value))
            {
                return 1;
            }

            // A byte is enough because counting stops at MAX_SIGNIFICANT_DIGITS.
            byte significantDigits = 0;
            bool firstDigitIsFound = false;

            // Loop to count the significat digits. Note that the first 0 values and + . , - symbols are insignificant.
            foreach (char currentCharacter in value)
            {
                // Signs and separators are skipped wherever they appear, so "-0.0250" yields 3 (2,
                // 5 and the trailing 0). Any other non-digit character, such as 'e', is ignored.
                switch (currentCharacter)
                {
                    case '+':
                    case '-':
                    case '.':
                    case ',':
                        continue;
                    // Leading zeros only place the decimal point and are not counted. A zero after
                    // the first nonzero digit counts.
                    case '0':
                        if (firstDigitIsFound)
                        {
                            significantDigits++;
                        }
                        break;
                    default:
                        if (Char.IsDigit(currentCharacter))
                        {
                            firstDigitIsFound = true;
                            significantDigits++;
                        }
                        break;
                }

                // Check for max significance value and break the loop if necessary.
                if (MAX_SIGNIFICANT_DIGITS == significantDigits)
                {
                    // Capping here means "123456789" yields 7, not 9.
                    break;
                }
            }

            // Text with no nonzero digit, such as "0.000", still reports one significant digit.
            return Max(significantDigits, (byte)1);
        }

        /// <summary>Round to exactly 'n' significant digits.</summary>
        /// <param name="value">The value to round.</param>
        /// <param name="significantDigits">Number of wanted significant digits. sigDigits must be greater or equal to one.</param>
        /// <returns>Rounded value and value for max. exp which is greater or equal to zero.</returns>
        public static (double rounded, long maxExpGreaterZero) RoundToSigDigits(this double value, byte significantDigits)
        {
            return RoundToSigDigitsInternal(value, significantDigits);
        }

        public static (double rounded, long maxExpGreaterZero) RoundToSigDigits(this SZDouble value)
        {
            return RoundToSigDigits(value.Value, value.SigDigits);
        }

        /// <summary>Round to exactly 'n' significant digits.</summary>
        /// <param name="value">The value to round.</param>
        /// <param name="significantDigits">Number of wanted significant digits.</param>
        /// <returns>Rounded value and value for max. exp which is greater or equal to zero.</returns>
        public static (double rounded, long maxExpGreaterZero) RoundToSigDigitsFloor(double value, byte significantDigits)
        {
            return RoundToSigDigitsInternal(value, significantDigits, true);
        }

        /// <summary>
        /// Scales the value so that the wanted digits sit left of the decimal point, rounds or
        /// truncates, then scales back. Example: 1234.5 with 3 digits gives maxPow 3 and pow -1, so
        /// 123.45 rounds to 123 and scales back to 1230.
        /// </summary>
        private static (double rounded, long maxExpGreaterZero) RoundToSigDigitsInternal(double value, byte significantDigits, bool useFloorRounding = false)
        {
            // The second result is the count of decimal places the rounded value needs, never
            // negative. For 0.012345 with 3 digits it is 4, since the result is 0.0123.
            double rounded;
            long maxExpGreaterZero = 0;

            // Values this large are returned unrounded. Scaling them by a power of ten would gain
            // nothing and could overflow.
            if (Abs(value) > 1e+50)
            {
                return (value, maxExpGreaterZero);
            }

            // Zero has no leading digit to scale by. Tolerant equality also treats values within
            // ValueDelta of zero as zero. Decimal places are reported as significantDigits - 1, so
            // 0 with 3 digits reads as 0.00.
            if (Compare.Double.IsEqual(0, value))
            {
                rounded = 0;
                maxExpGreaterZero = significantDigits - 1;
            }
            else
            {
                int maxPow = DetermineMaxExp(value);
                // Example: 0.012345 with 3 digits gives maxPow -2 and pow 3 - (-1) = 4, so the
                // scaled value is 123.45.
                int pow = significantDigits - (maxPow + 1);
                double multipliedValue = value * Pow(10.0, pow);
                double halfRounding = GetHelperValue4Rounding(useFloorRounding);
                // Negative values use Ceiling with a subtracted half, so rounding is symmetric
                // about zero and "floor" mode truncates toward zero rather than toward minus
                // infinity.
                rounded = Compare.Double.IsGreater(multipliedValue, 0) ? Floor(multipliedValue + halfRounding) : Ceiling(multipliedValue - halfRounding);
                rounded *= Pow(10.0, -pow);

                if (Long.IsGreater(pow, 0))
                {
                    maxExpGreaterZero = pow;
                }

                // Rounding can carry into a new leading digit, as 9.996 at 3 digits becomes 10.0.
                // One decimal place fewer is then needed. Infinity is skipped because its exponent
                // cannot be determined.
                if (!double.IsInfinity(rounded) && Long.IsGreater(DetermineMaxExp(rounded), maxPow))
                {
                    maxExpGreaterZero--;
                }
            }

            // Values of 10 or more with few digits give a negative pow, and a carry can push the
            // count below zero. Both are clamped to zero decimal places.
            if (maxExpGreaterZero < 0)
            {
                maxExpGreaterZero = 0;
            }

            return (rounded, maxExpGreaterZero);
        }

        /// <summary>
        /// 0.5 gives round-half-away-from-zero, 0.0 gives truncation.
        /// </summary>
        private static double GetHelperValue4Rounding(bool useFloorStrategy)
        {
            if (!useFloorStrategy)
            {
                return 0.5;
            }

            return 0.0;
        }

        /// <summary>
        /// Returns the decimal exponent of the leading digit: 0 for [1, 10), 2 for 345, and -3 for
        /// 0.00123. The result uses repeated multiplication by 0.1 or 10, so exact powers of ten
        /// may land one off due to floating-point error.
        /// </summary>
        private static int DetermineMaxExp(double value)
        {
            int maxExp = 0;

            double placeHolder = Abs(value);

            switch (placeHolder)
            {
                //value >= 10.
                case double v when v >= 10.0:
                    maxExp = 1;
                    while ((placeHolder *= 0.1) >= 10.0)
                    {
                        maxExp++;
                    }
                    break;
                //1. <= value <10.
                case double v when v >= 1.0:
                    break;
                default:
                    // Zero would loop forever when multiplied by 10, so it keeps exponent 0.
                    if (0 != placeHolder)
                    {
                        maxExp = -1; // ..., -1, -2, -3, ...
                        while ((placeHolder *= 10.0) < 1.0)
                        {
                            maxExp--;
                        }
                    }
                    break;
            }

            return maxExp;
        }
    }
}
