/*
 * Forwards to Double's tolerant comparisons: plain doubles match within 1e-9, and SZDouble pairs
 * are first rounded to their smaller significant-digit count.
 */
namespace Siemens.Sizer.Significance.Compare
{
    internal static class CompareHelpers
    {
        public static bool IsLower(double x, double y) => Double.IsLower(x, y);

        public static bool IsEqual(double x, double y) => Double.IsEqual(x, y);

        public static bool IsLower(SZDouble x, SZDouble y) => Double.IsLower(x, y);

        public static bool IsEqual(SZDouble x, SZDouble y) => Double.IsEqual(x, y);
    }
}
