using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

/// <summary>
/// Small checks and conversions shared by the motion and load library.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Runs <paramref name="action"/> on every item of <paramref name="items"/>.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
            action(item);
    }

    /// <summary>
    /// Throws an <see cref="ArgumentNullException"/> naming <paramref name="name"/> when <paramref name="value"/> is null.
    /// </summary>
    public static void CheckForNullValue(this object value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
    }

    /// <summary>
    /// Determines whether two values differ by no more than <paramref name="precision"/>.
    /// </summary>
    public static bool EqualsSufficiently(this double value, double other, double precision)
    {
        return value == other || System.Math.Abs(value - other) <= precision;
    }
}
