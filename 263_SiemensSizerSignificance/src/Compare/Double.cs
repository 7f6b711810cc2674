using System;

namespace Siemens.Sizer.Significance.Compare
{
    /// <summary>
    /// Static class containing helper methods for comparing double values while taking significant digits into account.
    /// </summary>
    public static class Double
    {
        /// <summary>
        /// Rel. delta to compare double values. https://stackoverflow.com/a/3874462.
        /// </summary>
        public const double ValueDelta = 1e-9;

        /// <summary>
        /// NaN never equals NaN under IEEE rules, so this check lets two NaNs count as equal here.
        /// </summary>
        private static bool AreBothNaN(double a, double b)
        {
            return double.IsNaN(a) && double.IsNaN(b);
        }
        private static bool IsAnyNaN(double a, double b)
        {
            return double.IsNaN(a) || double.IsNaN(b);
        }

        #region Ignore significance
        /// <summary>Indicates whether first is lower than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not lower.</summary>
        public static bool IsLower(double first, double second)
        {
            // Any NaN makes every strict comparison false.
            return !IsAnyNaN(first, second) && second - first > Double.ValueDelta;
        }
        /// <summary>Indicates whether first is lower than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as lower or equal.</summary>
        public static bool IsLowerOrEqual(double first, double second)
        {
            // Both NaN counts as lower-or-equal. One NaN gives false.
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && (IsLower(first, second) || IsEqual(first, second));
        }
        /// <summary>Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.</summary>
        public static bool IsEqual(double first, double second)
        {
            // Equal means neither side exceeds the other by more than ValueDelta. Example: 1.0 and
            // 1.0000000005 are equal.
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && !IsLower(first, second) && !IsGreater(first, second);
        }

        public static bool IsEqual(double? first, double? second)
        {
            return first switch
            {
                null when second is null => true,
                double a when second is double b => IsEqual(a, b),
                _ => false,
            };
        }

        /// <summary>Indicates whether first is greater than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not greater.</summary>
        public static bool IsGreater(double first, double second)
        {
            return !IsAnyNaN(first, second) && first - Double.ValueDelta > second;
        }
        /// <summary>Indicates whether first is greater than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as greater or equal.</summary>
        public static bool IsGreaterOrEqual(double first, double second)
        {
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && (IsGreater(first, second) || IsEqual(first, second));
        }
        #endregion

        #region Consider specified significance

        /// <summary>
        /// The second value has to be got from <see cref="Significance.RoundToSigDigits(double, byte)"/>.
        /// Indicates whether first is lower than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not lower.
        /// </summary>
        public static bool IsLower(double first, double second, byte sigDigits)
        {
            if (IsAnyNaN(first, second))
            {
                return false;
            }
            (double firstRounded, _) = Significance.RoundToSigDigits(first, sigDigits);
            (double secondRounded, _) = Significance.RoundToSigDigits(second, sigDigits);

            return IsLower(firstRounded, secondRounded);
        }
        /// <summary>
        /// The second value has to be got from <see cref="Significance.RoundToSigDigits(double, byte)"/>.
        /// Indicates whether first is lower than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as lower or equal.
        /// </summary>
        public static bool IsLowerOrEqual(double first, double second, byte sigDigits)
        {
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && IsLowerOrEqual(Significance.RoundToSigDigits(first, sigDigits).rounded, Significance.RoundToSigDigits(second, sigDigits).rounded);
        }
        /// <summary>
        /// The second value has to be got from <see cref="Significance.RoundToSigDigits(double, byte)"/>.
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// </summary>
        public static bool IsEqual(double first, double second, byte sigDigits)
        {
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && IsEqual(Significance.RoundToSigDigits(first, sigDigits).rounded, Significance.RoundToSigDigits(second, sigDigits).rounded);
        }
        /// <summary>
        /// The second value has to be got from <see cref="Significance.RoundToSigDigits(double, byte)"/>.
        /// Indicates whether first is greater than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not greater.
        /// </summary>
        public static bool IsGreater(double first, double second, byte sigDigits)
        {
            return !IsAnyNaN(first, second) && IsGreater(Significance.RoundToSigDigits(first, sigDigits).rounded, Significance.RoundToSigDigits(second, sigDigits).rounded);
        }
        /// <summary>
        /// The second value has to be got from <see cref="Significance.RoundToSigDigits(double, byte)"/>.
        /// Indicates whether first is greater than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as greater or equal.
        /// </summary>
        public static bool IsGreaterOrEqual(double first, double second, byte sigDigits)
        {
            return AreBothNaN(first, second) || !IsAnyNaN(first, second) && IsGreaterOrEqual(Significance.RoundToSigDigits(first, sigDigits).rounded, Significance.RoundToSigDigits(second, sigDigits).rounded);
        }
        #endregion

        #region Overloads for first or second being SZDouble
        /// <summary>
        /// The <code>second</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>second</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is lower than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not lower.
        /// </summary>
        public static bool IsLower(double first, SZDouble second)
        {
            return IsLower(first, second.Value, second.SigDigits);
        }
        /// <summary>
        /// The <code>second</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>second</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is lower than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as lower or equal.
        /// </summary>
        public static bool IsLowerOrEqual(double first, SZDouble second)
        {
            return IsLowerOrEqual(first, second.Value, second.SigDigits);
        }
        /// <summary>
        /// The <code>second</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>second</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// </summary>
        public static bool IsEqual(double first, SZDouble second)
        {
            return IsEqual(first, second.Value, second.SigDigits);
        }
        /// <summary>
        /// The <code>second</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>second</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is greater than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not greater.
        /// </summary>
        public static bool IsGreater(double first, SZDouble second)
        {
            return IsGreater(first, second.Value, second.SigDigits);
        }
        /// <summary>
        /// The <code>second</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>second</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is greater than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as greater or equal.
        /// </summary>
        public static bool IsGreaterOrEqual(double first, SZDouble second)
        {
            return IsGreaterOrEqual(first, second.Value, second.SigDigits);
        }

        /// <summary>
        /// The <code>first</code> operand <see cref="ValueType"/> has to be of type <see cref="SZDouble" />.
        /// <code>first</code> is used for comparison and has to be got from <see cref="SZDouble.operator double"/>.
        /// Used for compatibility with a value result from a <see cref="SZDouble" /> related property.
        /// <br />
        /// Indicates whether first is greater than or equal to second.
        /// </summary>
        public static bool IsGreaterOrEqualWithMaxSignificance(SZDouble first, double second)
        {
            // Compares at 7 digits, ignoring the digit count stored in first.
            return IsGreaterOrEqual(first.Value, second, Significance.MAX_SIGNIFICANT_DIGITS);
        }
        #endregion

        #region Overloads for first and second being SZDouble
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is lower than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not lower.
        /// </summary>
        public static bool IsLower(SZDouble first, double second)
        {
            return IsLower(first.Value, second, first.SigDigits);
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is lower than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as lower or equal.
        /// </summary>
        public static bool IsLowerOrEqual(SZDouble first, double second)
        {
            return IsLowerOrEqual(first.Value, second, first.SigDigits);
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// </summary>
        public static bool IsEqual(SZDouble first, double second)
        {
            return IsEqual(first.Value, second, first.SigDigits);
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is greater than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not greater.
        /// </summary>
        public static bool IsGreater(SZDouble first, double second)
        {
            return IsGreater(first.Value, second, first.SigDigits);
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is greater than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as greater or equal.
        /// </summary>
        public static bool IsGreaterOrEqual(SZDouble first, double second)
        {
            return IsGreaterOrEqual(first.Value, second, first.SigDigits);
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is lower than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not lower.
        /// The less significant value is used for comparison.
        /// </summary>
        public static bool IsLower(SZDouble first, SZDouble second)
        {
            // The coarser precision wins. Example: 1.23 at 3 digits equals 1.234 at 4 digits
            // because both round to 1.23.
            return IsLower(first.Value, second.Value, Math.Min(first.SigDigits, second.SigDigits));
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is lower than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as lower or equal.
        /// The less significant value is used for comparison.
        /// </summary>
        public static bool IsLowerOrEqual(SZDouble first, SZDouble second)
        {
            return IsLowerOrEqual(first.Value, second.Value, Math.Min(first.SigDigits, second.SigDigits));
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// The less significant value is used for comparison.
        /// </summary>
        public static bool IsEqual(SZDouble first, SZDouble second)
        {
            return IsEqual(first.Value, second.Value, Math.Min(first.SigDigits, second.SigDigits));
        }

        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// The max significance (<see cref="Significance.MAX_SIGNIFICANT_DIGITS"/>) value is used for comparison.
        /// </summary>
        public static bool IsEqualWithMaxSignificance(SZDouble first, SZDouble second)
        {
            // Ignores both stored digit counts and compares at 7 digits.
            return IsEqual(first.Value, second.Value, Significance.MAX_SIGNIFICANT_DIGITS);
        }

        /// <summary>
        /// Two nulls are equal, and null never equals a value. Values compare at the smaller digit
        /// count.
        /// </summary>
        public static bool IsEqual(SZDouble? first, SZDouble? second)
        {
            return first switch
            {
                null when second is null => true,
                SZDouble a when second is SZDouble b => IsEqual(a.Value, b.Value, Math.Min(a.SigDigits, b.SigDigits)),
                _ => false,
            };
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is greater than second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as not greater.
        /// The less significant value is used for comparison.
        /// </summary>
        public static bool IsGreater(SZDouble first, SZDouble second)
        {
            return IsGreater(first.Value, second.Value, Math.Min(first.SigDigits, second.SigDigits));
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble" />.
        /// <br />
        /// Indicates whether first is greater than or equal to second, if the difference is equal or less than <see cref="ValueDelta"/>, the operation is defined as greater or equal.
        /// The less significant value is used for comparison.
        /// </summary>
        public static bool IsGreaterOrEqual(SZDouble first, SZDouble second)
        {
            return IsGreaterOrEqual(first.Value, second.Value, Math.Min(first.SigDigits, second.SigDigits));
        }

        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="double?"/>.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// </summary>
        public static bool IsNullableEqual(double? first, double? second)
        {
            return first switch
            {
                null when second is null => true,
                double a when second is double b => IsEqual(a, b),
                _ => false,
            };
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble?" />.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// </summary>
        public static bool IsNullableEqual(SZDouble? first, SZDouble? second)
        {
            return first switch
            {
                null when second is null => true,
                SZDouble a when second is SZDouble b => IsEqual(a, b),
                _ => false,
            };
        }
        /// <summary>
        /// The <code>first</code> and <code>second</code> operand <see cref="ValueType"/>s have to be of type <see cref="SZDouble?" />.
        /// <br />
        /// Indicates whether first is equal to second, the difference must be equal to or lesser than <see cref="ValueDelta"/>.
        /// The max significance (<see cref="Significance.MAX_SIGNIFICANT_DIGITS"/>) value is used for comparison.
        /// </summary>
        public static bool IsNullableEqualWithMaxSignificance(SZDouble? first, SZDouble? second)
        {
            return first switch
            {
                null when second is null => true,
                SZDouble a when second is SZDouble b => IsEqualWithMaxSignificance(a, b),
                _ => false,
            };
        }
        #endregion
    }
}
