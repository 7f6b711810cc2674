/*
 * Filter value for an entry with no product data. It has the fixed id "#NO_DATA#", never lies
 * within any range, and shows a localized text taken from the product data.
 */
using System;
using System.Globalization;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

internal class NoDataFilterValue : FilterValue
{
    private readonly IProductData _data;

    public override string Id { get; } = "#NO_DATA#";

    public NoDataFilterValue(FilterImplementation implementation, IProductData data) : base(implementation)
    {
        _data = data;
    }

    public override bool IsWithinRange(Range<ValueWithUnit> range)
    {
        return false;
    }

    public override int CompareTo(FilterValue other)
    {
        // Any other kind of value, null included, gives -1, so this value compares as lower than
        // it. Two no-data values compare equal.
        if (other is not NoDataFilterValue)
        {
            return -1;
        }
        return 0;
    }

    public override int CompareTo(ValueWithUnit other)
    {
        if (other == null)
        {
            return -1;
        }
        // A ValueWithUnit that holds a value compares as higher. Only a null-valued one counts as
        // equal.
        if (!other.IsNull)
        {
            return -1;
        }
        return 0;
    }

    public override string ToString(CultureInfo culture)
    {
        return _data.GetText("TstApp.NoData");
    }
}
