namespace Shared.CE.DomainServices.Extensions;

using System;
using System.Collections.Generic;

/// <summary>
/// This class represents extension methods for classes supported in the
/// Shared.CE.DomainServices namespace.
/// </summary>
public static class Extensions
{
  #region Method(s)
  /// <summary>
  /// Computes the sum of a sequence of nullable numeric values. In case,
  /// the sequence contains an empty element, the method returns null else
  /// the sum value. All the values in the sequence contains numbers which
  /// can be converted into the nullable type.
  /// </summary>
  /// <param name="source">A sequence of nullable values.</param>
  /// <returns>The sum of values in the sequence else null.</returns>
  /// <exception cref="ArgumentNullException">In case, the source is null.</exception>
  public static double? NullableSum(this IEnumerable<double?> source)
  {
    if (source == null)
    {
      throw new ArgumentNullException(nameof(source));
    }

    // Starts at 0, so an empty sequence sums to 0, not null.
    double? result = 0;
    foreach (double? value in source)
    {
      if (!value.HasValue)
      {
        // Stops at the first null and returns it, so one missing value makes the whole sum null.
        return value;
      }

      result += value;
    }

    return result;
  }

  /// <summary>
  /// Computes the sum of a sequence of nullable numeric values that are obtained by
  /// invoking a transform function on each element of the input sequence.
  /// </summary>
  /// <typeparam name="TSource">Type of elements in the sequence.</typeparam>
  /// <param name="source">A sequence of values that are used to calculate a sum.</param>
  /// <param name="transform">A transform function to apply to each element.</param>
  /// <returns>The sum of the projected values which is represented by a nullable
  /// value else the function returns null in case the sequence contains an empty
  /// element.</returns>
  /// <exception cref="ArgumentNullException">In case, the source or the transform is
  /// not initialised.</exception>
  public static double? NullableSum<TSource>(
      this IEnumerable<TSource> source,
      Func<TSource, double?> transform)
  {
    if (source == null)
    {
      throw new ArgumentNullException(nameof(source));
    }

    if (transform == null)
    {
      throw new ArgumentNullException(nameof(transform));
    }

    double? result = 0;
    foreach (TSource value in source)
    {
      // A null element counts as missing and makes the sum null without calling transform.
      // Value-type elements, including 0, are always transformed.
      double? change = value == null ? null : transform(value);
      if (!change.HasValue)
      {
        return change;
      }

      result += change;
    }

    return result;
  }
  #endregion
}
