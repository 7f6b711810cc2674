/*
 * Adds an Except overload for a single value; like Enumerable.Except it uses set semantics, so
 * duplicates also collapse.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

internal static class Extensions
{
    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, T value) 
        => source.Except(new[] { value });
}
