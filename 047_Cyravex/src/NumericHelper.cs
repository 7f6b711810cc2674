using System.Linq.Expressions;

namespace Cyravex
{
    /// <summary>
    /// Comparison and addition for any numeric value type, used by the generic math helpers.
    /// </summary>
    public static class NumericHelper
    {
        public static bool Equal<T>(T left, T right) => Comparer<T>.Default.Compare(left, right) == 0;

        public static bool GreaterThan<T>(this T left, T right) => Comparer<T>.Default.Compare(left, right) > 0;

        public static bool GreaterThanOrEqual<T>(this T left, T right) => Comparer<T>.Default.Compare(left, right) >= 0;

        public static bool LessThan<T>(this T left, T right) => Comparer<T>.Default.Compare(left, right) < 0;

        public static bool LessThanOrEqual<T>(this T left, T right) => Comparer<T>.Default.Compare(left, right) <= 0;

        public static T Add<T>(this T left, T right) where T : struct => Adder<T>.Add(left, right);

        private static class Adder<T>
        {
            internal static readonly Func<T, T, T> Add = Create();

            private static Func<T, T, T> Create()
            {
                var left = Expression.Parameter(typeof(T));
                var right = Expression.Parameter(typeof(T));
                return Expression.Lambda<Func<T, T, T>>(Expression.Add(left, right), left, right).Compile();
            }
        }
    }
}
