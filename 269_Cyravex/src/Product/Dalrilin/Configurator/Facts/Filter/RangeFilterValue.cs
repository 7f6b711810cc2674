/*
 * Filter value holding a Min/Max pair of unit values. Its Id joins the string forms of both ends
 * with ';'. Its display text shows each end in a nice unit, joined by " .. ". It orders by Min
 * first and uses Max only when the Mins tie, both against other range values and against plain
 * ranges.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

internal class RangeFilterValue : FilterValue
{
    public override string Id { get; }
    public ValueWithUnit Max { get; }
    public ValueWithUnit Min { get; }

    public RangeFilterValue(FilterImplementation implementation, ValueWithUnit min, ValueWithUnit max) : base(implementation)
    {
        Min = min;
        Max = max;
        Id = min + ";" + max;
    }

    public override int CompareTo(FilterValue other)
    {
        // Values that are not ranges fall back to the base comparison.
        if (other is not RangeFilterValue range)
        {
            return base.CompareTo(other);
        }

        var c = Min.CompareTo(range.Min);
        if (c != 0)
        {
            return c;
        }

        return Max.CompareTo(range.Max);
    }

    public override string ToString(CultureInfo culture)
    {
        return Min.ConvertToNiceUnit().AsDisplayValue(culture, true) + " .. " + Max.ConvertToNiceUnit().AsDisplayValue(culture, true);
    }

    public override int CompareTo(Range<ValueWithUnit> other)
    {
        var c = Min.CompareTo(other.Min);
        if (c != 0)
        {
            return c;
        }

        return Max.CompareTo(other.Max);
    }

    /// <summary>
    /// True only when both ends of the given range pass IsInRange on this value's own Min..Max, so
    /// the given range must sit inside this one.
    /// </summary>
    public override bool IsWithinRange(Range<ValueWithUnit> range)
    {
        var r = new Range<ValueWithUnit>(Min, Max);
        return r.IsInRange(range.Min) && r.IsInRange(range.Max);
    }
}
