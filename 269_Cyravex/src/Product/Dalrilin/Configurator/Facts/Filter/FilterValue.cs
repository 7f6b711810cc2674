// One value of a Dalrilin configurator filter (missing from the first commit); base of the single, range, static and
// no-data values.
using System;
using System.Globalization;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Two values are equal when they belong to the same filter and have the same Id, so values read from different
/// articles or facts collapse in Distinct, HashSet and Except.
/// </summary>
public abstract class FilterValue : IComparable<FilterValue>
{
    protected FilterValue(FilterImplementation implementation)
    {
        Implementation = implementation;
    }

    public abstract string Id { get; }

    public FilterImplementation Implementation { get; }

    /// <summary>
    /// Values of different kinds: a "no data" value sorts first, the rest by Id.
    /// </summary>
    public virtual int CompareTo(FilterValue other)
    {
        if (other is null || other is NoDataFilterValue)
        {
            return 1;
        }

        return string.Compare(Id, other.Id, StringComparison.Ordinal);
    }

    /// <summary>
    /// A kind of value that has no single value never equals one and sorts before it.
    /// </summary>
    public virtual int CompareTo(ValueWithUnit other) => -1;

    /// <summary>
    /// A kind of value that is no range never equals one and sorts before it.
    /// </summary>
    public virtual int CompareTo(Range<ValueWithUnit> other) => -1;

    public abstract bool IsWithinRange(Range<ValueWithUnit> range);

    public bool MatchesFilter(IProductData data, string mlfb) => Implementation.MatchesFilter(data, mlfb, this);

    public abstract string ToString(CultureInfo culture);

    /// <summary>
    /// Called when the manager trims its caches; a value holds no cache of its own, so there is nothing to release.
    /// </summary>
    public virtual void Trim()
    {
    }

    public override string ToString() => ToString(CultureInfo.InvariantCulture);

    public override bool Equals(object obj) =>
        obj is FilterValue other && other.GetType() == GetType() && other.Id == Id
        && other.Implementation?.Definition?.Id == Implementation?.Definition?.Id;

    public override int GetHashCode() => HashCode.Combine(GetType(), Id, Implementation?.Definition?.Id);
}
