namespace Siemens.Dalrilin.CableDimensioning.Helpers
{
    public static class ValueExtensions
    {
        // added a rel precision in addition to absolute precision - else this would be too precise for bigger values
        // and too unprecise for small values
        private const double m_RelativePrecision = 0.00001;
        private const double m_DefaultZeroPrecision = 0.000001;

        /// <summary>
        /// IsZero check for a double value
        /// </summary>
        public static bool IsZero(this double value)
        {
            // Absolute tolerance 1e-6, whatever the magnitude of the value.
            return IsZero(value, m_DefaultZeroPrecision);
        }

        /// <summary>
        /// IsZero check for a double value
        /// </summary>
        public static bool IsZero(this double value, double precision)
        {
            return Math.Abs(value) <= precision;
        }

        /// <summary>
        /// IsGreater check for a double value
        /// </summary>
        public static bool IsGreater(this double thisvalue, double comparevalue)
        {
            // Tolerance scales with the larger value, e.g. 100000 gives 1, so a value must exceed
            // the other by more than 1. With both negative, the larger is the one closer to zero.
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * m_RelativePrecision);
            return IsGreater(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// IsGreater check for a double value
        /// </summary>
        public static bool IsGreater(this double thisvalue, double comparevalue, double precision)
        {
            // The second term is implied by the first when precision is not negative.
            return (thisvalue > comparevalue + precision) && (thisvalue > comparevalue - precision);
        }

        /// <summary>
        /// IsGreater check for a double value
        /// </summary>
        public static bool IsGreaterRelativePrecision(this double thisvalue, double comparevalue, double relativePrecision)
        {
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * relativePrecision);
            return IsGreater(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// IsLower check for a double value
        /// </summary>
        public static bool IsLower(this double thisvalue, double comparevalue)
        {
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * m_RelativePrecision);
            return IsLower(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// IsLower check for a double value
        /// </summary>
        public static bool IsLower(this double thisvalue, double comparevalue, double precision)
        {
            // A value must lie below the other by more than the tolerance; values inside the band
            // are neither lower nor greater.
            return (thisvalue < comparevalue + precision) && (thisvalue < comparevalue - precision);
        }

        /// <summary>
        /// IsLower check for a double value
        /// </summary>
        public static bool IsLowerRelativePrecision(this double thisvalue, double comparevalue, double relativePrecision)
        {
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * relativePrecision);
            return IsLower(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// IsEqual check for a double value
        /// </summary>
        public static bool IsEqual(this double thisvalue, double comparevalue)
        {
            // Near zero the relative tolerance shrinks towards nothing, so two values within 1e-6
            // of zero count as equal.
            if (Math.Abs(thisvalue) <= m_DefaultZeroPrecision && Math.Abs(comparevalue) <= m_DefaultZeroPrecision)
            {
                return true;
            }
            // e.g. 1000 and 1000.009 are equal, since the tolerance is 0.01.
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * m_RelativePrecision);
            return IsEqual(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// IsEqual check for a double value
        /// </summary>
        public static bool IsEqual(this double thisvalue, double comparevalue, double precision)
        {
            return Math.Abs(thisvalue - comparevalue) <= precision;
        }

        /// <summary>
        /// IsEqual check for a double value
        /// </summary>
        public static bool IsEqualRelativePrecision(this double thisvalue, double comparevalue, double relativePrecision)
        {
            if (Math.Abs(thisvalue) <= m_DefaultZeroPrecision && Math.Abs(comparevalue) <= m_DefaultZeroPrecision)
            {
                return true;
            }
            var precision = Math.Abs(double.Max(thisvalue, comparevalue) * relativePrecision);
            return IsEqual(thisvalue, comparevalue, precision);
        }

        /// <summary>
        /// If the given input is null or empty, a string consisting of new additionalWidth white spaces is returned
        /// Otherwise the input will be also padded left by additionalWidth white spaces.
        /// </summary>
        public static string PadLeftExtended(this string input, int additionalWidth)
        {
            // Null input yields only spaces rather than an exception; a negative width throws from
            // PadLeft.
            return string.IsNullOrEmpty(input) ? string.Empty.PadLeft(additionalWidth) : input.PadLeft(input.Length + additionalWidth);
        }
    }
}
