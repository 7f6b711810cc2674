/*
 * Holds shared values for CSV output and single order-number characters, plus double extension
 * helpers for tolerant comparisons. IsZero uses an absolute tolerance and IsEqual a relative one.
 */
using System;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public static class Definitions
    {
        public static string CsvSep { get; } = ";";

        public static string CsvQuote { get; } = "";

        public static readonly char WILDCARD_ANY_CHAR = '.';
        public static readonly char MLFB_3RV2_AUXILARYSWITCH_NONE = '0';
        public static readonly char MLFB_3RV2_AUXILARYSWITCH_1S1O = '5';

        public static readonly char MLFB_3RV2_CONNECTIONTYPE_SCREW = '1';
        public static readonly char MLFB_3RV2_CONNECTIONTYPE_SPRING = '2';
    }

    internal static class ValueExtensions
    {
        /// <summary>
        /// The helpers divide by this value, so the effective tolerance is 1e-6.
        /// </summary>
        public static readonly double DOUBLE_EPSILON = 1e6;

        public static bool IsZero(this double value)
        {
            // True for values up to 0.000001 in magnitude, so 1e-7 counts as zero and 1e-5 does
            // not.
            return Math.Abs(value) <= 1 / DOUBLE_EPSILON;
        }

        /// <summary>
        /// The tolerance scales with thisvalue only. IsEqual(230, 230.0002) is true, since the
        /// tolerance is 0.00023, while a thisvalue of 0 matches only exact 0, so swapping the
        /// arguments can change the result.
        /// </summary>
        public static bool IsEqual(this double thisvalue, double comparevalue)
        {
            // epsilon = relative epsilon
            double epsilon = Math.Abs(thisvalue / DOUBLE_EPSILON);
            return Math.Abs(thisvalue - comparevalue) <= epsilon;
        }
    }
}
