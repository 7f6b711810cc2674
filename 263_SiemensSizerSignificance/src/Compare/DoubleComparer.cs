/*
 * Orders doubles, SZDoubles and their nullable forms through CompareHelpers, so values differing
 * by no more than 1e-9 compare as 0; for example, Compare(1.0, 1.0000000005) returns 0.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Siemens.Sizer.Significance.Compare
{
    public sealed class DoubleComparer : IComparer<double>, IComparer<double?>, IComparer<SZDouble>, IComparer<SZDouble?>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int Compare(double x, double y) => CompareHelpers.IsLower(x, y) ? -1 : CompareHelpers.IsEqual(x, y) ? 0 : 1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int Compare(double? x, double? y)
        {
            // Null sorts after any value, and two nulls are equal.
            return x is null
                ? y is null ? 0 : 1
                : y is null
                    ? -1
                    : Compare(x.Value, y.Value);
        }

        /// <summary>
        /// Both values are rounded to the smaller SigDigits first: 1.2345 with 3 digits against
        /// 1.23 with 5 digits both become 1.23, giving 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int Compare(SZDouble x, SZDouble y) => CompareHelpers.IsLower(x, y) ? -1 : CompareHelpers.IsEqual(x, y) ? 0 : 1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int Compare(SZDouble? x, SZDouble? y)
        {
            return x is null
                ? y is null ? 0 : 1
                : y is null
                    ? -1
                    : Compare(x.Value, y.Value);
        }
    }
}
