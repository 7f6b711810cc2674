using System;
using System.Globalization;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// A range that represents two boundary values
/// </summary>
[Serializable]
public struct ValueRange
{
    /// <summary>
    /// Singleton instance of an empty value range.
    /// </summary>
    public static readonly ValueRange Empty = new(double.PositiveInfinity, double.NegativeInfinity);

    /// <summary>
    /// Singleton instance of an infinite value range.
    /// </summary>
    public static readonly ValueRange Infinity = new(double.NegativeInfinity, double.PositiveInfinity);

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueRange" /> class.
    /// </summary>
    public ValueRange(double min, double max)
        : this()
    {
        // The bounds are not ordered, so a minimum above the maximum is kept as given, as Empty
        // does with +∞ and −∞.
        Minimum = min;
        Maximum = max;
    }

    /// <summary>
    /// Gets a flag indicating whether <see cref="Minimum" /> and <see cref="Maximum" /> are definite numbers.
    /// </summary>
    public bool IsClosed => IsClosedBoundary(Minimum) && IsClosedBoundary(Maximum);

    /// <summary>
    /// Gets the maximum value of this instance.
    /// </summary>
    public double Maximum { get; internal set; }

    /// <summary>
    /// Gets the minimum value of this instance.
    /// </summary>
    public double Minimum { get; internal set; }

    /// <summary>
    /// Gets the width of the interval. This is equivalent to <see cref="Maximum" /> - <see cref="Minimum" />.
    /// </summary>
    public double Width => Maximum - Minimum;

    /// <summary>
    /// Performs an exact check whether the values of two <see cref="ValueRange" /> instances are the same.
    /// </summary>
    /// <param name="left"><see cref="ValueRange" /> to compare.</param>
    /// <param name="right"><see cref="ValueRange" /> to compare with.</param>
    /// <returns><c>true</c> if the ranges are not equal; otherwise <c>false</c>.</returns>
    public static bool operator !=(ValueRange left, ValueRange right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Returns a flag indicating whether two <see cref="ValueRange" /> instances have equal values.
    /// </summary>
    /// <param name="left"><see cref="ValueRange" /> to compare.</param>
    /// <param name="right"><see cref="ValueRange" /> to compare with.</param>
    /// <returns><c>true</c> if the ranges are exactly equal; otherwise <c>false</c>.</returns>
    public static bool operator ==(ValueRange left, ValueRange right)
    {
        // Exact double comparison through Equals. A range with a NaN bound is never equal, not
        // even to itself.
        return left.Equals(right);
    }

    /// <summary>
    /// Creates a standard epsilon range relative to the given center value.
    /// </summary>
    /// <param name="center">Center value for the new range.</param>
    /// <param name="epsilon">Epsilon used for creating minimum and maximum by adding/subtracting.</param>
    /// <returns>Instance of <see cref="ValueRange" /> with bounds min = center-eps, max = center+eps.</returns>
    public static ValueRange CreateEpsilon(double center, double epsilon)
    {
        // Example: center 10 with epsilon 0.5 gives [9.5, 10.5]. A negative epsilon gives a
        // minimum above the maximum.
        return new ValueRange(center - epsilon, center + epsilon);
    }

    /// <summary>
    /// A flag indicating whether the given value lies within this range.
    /// </summary>
    /// <param name="value">Value to check.</param>
    /// <returns><c>true</c> if the value is inside this range; otherwise <c>false</c>.</returns>
    public bool Contains(double value)
    {
        // Both ends are inclusive. NaN is never contained, and Empty contains no value because its
        // minimum is +∞.
        return value >= Minimum && value <= Maximum;
    }

    /// <summary>
    /// A flag indicating whether the given value lies within this range with the given precision.
    /// </summary>
    /// <param name="value">Value to check.</param>
    /// <param name="precision">Precision used for approximation.</param>
    /// <returns><c>true</c> if the value is inside this range; otherwise <c>false</c>.</returns>
    public bool Contains(double value, double precision)
    {
        // A value just outside a bound still counts when EqualsSufficiently accepts it at the
        // given precision.
        return (value >= Minimum || value.EqualsSufficiently(Minimum, precision)) &&
               (value <= Maximum || value.EqualsSufficiently(Maximum, precision));
    }

    /// <summary>
    /// A flag indicating whether the given range lies within this range.
    /// </summary>
    /// <param name="valueRange">Range to check.</param>
    /// <returns><c>true</c> if the value is inside this range; otherwise <c>false</c>.</returns>
    public bool Contains(ValueRange valueRange)
    {
        // Both bounds are inclusive. Empty lies within every range without NaN bounds, since +∞ >=
        // Minimum and −∞ <= Maximum.
        return valueRange.Minimum >= Minimum && valueRange.Maximum <= Maximum;
    }

    /// <summary>
    /// A flag indicating whether the given range lies within this range under consideration of the given precision.
    /// </summary>
    /// <param name="valueRange">Range to check.</param>
    /// <param name="precision">Precision used for approximation.</param>
    /// <returns><c>true</c> if the value is inside this range; otherwise <c>false</c>.</returns>
    public bool Contains(ValueRange valueRange, double precision)
    {
        return (valueRange.Minimum >= Minimum || valueRange.Minimum.EqualsSufficiently(Minimum, precision)) &&
               (valueRange.Maximum <= Maximum || valueRange.Maximum.EqualsSufficiently(Maximum, precision));
    }

    /// <summary>
    /// Compares this instance with the given object. Equality is given, if the object is a <see cref="ValueRange" /> with the same minimum and maximum.
    /// </summary>
    /// <param name="obj">Object to compare.</param>
    /// <returns><c>true</c> if the objects are equal; otherwise <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // Null and objects of any other type give false.
        if (obj is ValueRange)
        {
            var range = (ValueRange)obj;
            return Minimum == range.Minimum && Maximum == range.Maximum;
        }

        return false;
    }

    /// <summary>
    /// Returns a hash code of this instance using standard formula.
    /// </summary>
    /// <returns>Hash value.</returns>
    public override int GetHashCode()
    {
        // Mixes both bound hashes, so ranges with swapped bounds usually hash differently.
        return (((unchecked((17 * 23) + Minimum.GetHashCode())) * 23) + Maximum.GetHashCode());
    }

    /// <summary>
    /// If the given value lies outside the range, extends it accordingly
    /// </summary>
    /// <param name="value">Value to include into this instance</param>
    public void Include(double value)
    {
        // Two separate checks rather than else-if, so the first value included into Empty sets
        // both bounds. Example: Empty.Include(3) gives [3, 3].
        if (value < Minimum)
            Minimum = value;

        if (value > Maximum)
            Maximum = value;
    }

    /// <summary>
    /// Inflates this range by equal values.
    /// </summary>
    /// <param name="amount">Amount to extend/shrink this range to/by.</param>
    public void Inflate(double amount)
    {
        // A negative amount shrinks the range. Example: [0, 10] inflated by 2 gives [-2, 12].
        // Shrinking by more than half the width leaves the minimum above the maximum.
        Maximum += amount;
        Minimum -= amount;
    }

    /// <summary>
    /// Determines whether two ranges intersect.
    /// </summary>
    /// <param name="other"><see cref="ValueRange" /> to compare.</param>
    /// <returns>true if intersection found; false otherwise.</returns>
    public bool Intersects(ValueRange other)
    {
        // The third check covers this range lying strictly inside the other one, where neither of
        // the other's bounds falls inside this one.
        return Contains(other.Minimum) || Contains(other.Maximum) || other.Contains(this);
    }

    /// <summary>
    /// Determines the intersection of the given ranges.
    /// </summary>
    /// <param name="other"><see cref="ValueRange" /> to compare.</param>
    /// <returns><see cref="ValueRange" /> representing the intersecting range; <see cref="ValueRange.Empty" /> if ranges do not intersect.</returns>
    public ValueRange Intersect(ValueRange other)
    {
        // The other range starts inside this one, so the result ends at the smaller maximum.
        // Example: [0, 10] with [5, 20] gives [5, 10].
        if (Contains(other.Minimum))
        {
            return new ValueRange(other.Minimum, System.Math.Min(Maximum, other.Maximum));
        }

        // The other range ends inside this one but starts before it. Example: [0, 10] with [-5, 3]
        // gives [0, 3].
        if (Contains(other.Maximum))
        {
            return new ValueRange(System.Math.Max(Minimum, other.Minimum), other.Maximum);
        }

        // This range lies wholly within the other one, so it is the intersection itself.
        if (other.Contains(this))
        {
            return this;
        }

        // Disjoint ranges yield Empty, with minimum +∞ and maximum −∞.
        return Empty;
    }

    /// <summary>
    /// Merge the current instance with another <see cref="ValueRange" />.
    /// </summary>
    /// <remarks>In the new <see cref="ValueRange" />, the minimum value is the smaller one and the maximum value the greater one.</remarks>
    /// <param name="other"><see cref="ValueRange" /> to merge with.</param>
    public void Merge(ValueRange other)
    {
        // The result also spans any gap between the two ranges. Example: [0, 1] merged with [5, 6]
        // gives [0, 6]. Merging with Empty leaves this range unchanged.
        Minimum = System.Math.Min(Minimum, other.Minimum);
        Maximum = System.Math.Max(Maximum, other.Maximum);
    }

    /// <summary>
    /// Normalizes the given value to this range.
    /// </summary>
    /// <param name="value">Value to determine its relative position in this range.</param>
    /// <returns>The value relative to this range.</returns>
    public double Normalize(double value)
    {
        // normalize
        return (value - Minimum) / Width;
    }

    /// <summary>
    /// Normalizes the given range to this range.
    /// </summary>
    /// <param name="valueRange">Value range to determine its relative position in this range.</param>
    /// <returns>The value range relative to this range.</returns>
    public ValueRange Normalize(ValueRange valueRange)
    {
        // normalize
        return new ValueRange(Normalize(valueRange.Minimum), Normalize(valueRange.Maximum));
    }

    /// <summary>
    /// String representation of this instance.
    /// </summary>
    /// <returns>String representing this instance.</returns>
    public override string ToString()
    {
        // Invariant culture keeps the decimal separator fixed regardless of the current locale.
        return string.Format(CultureInfo.InvariantCulture, "[ {0} {1} ]", Minimum, Maximum);
    }

    private static bool IsClosedBoundary(double value)
    {
        // NaN and both infinities count as open, so neither Empty nor Infinity is closed.
        return !(double.IsNaN(value) || double.IsInfinity(value));
    }
}
