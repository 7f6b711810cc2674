using System;
using System.Globalization;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Facts for filter values that are selectable for the single filter
/// </summary>
internal class SelectableFilterValueFact : FilterValueFact
{
    protected override IComparable GetId()
    {
        return base.GetId()?.ToString() + Value.ToString(CultureInfo.InvariantCulture);
    }
}
