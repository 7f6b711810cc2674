/*
 * Describes a numeric range by Min, Max and StepSize, and converts between a ValueWithUnit and a
 * FilterValue in both directions.
 */
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    public interface IRangeDefinition
    {
        ValueWithUnit Max { get; }
        ValueWithUnit Min { get; }
        ValueWithUnit StepSize { get; }
        FilterValue GetValueForSelection(ValueWithUnit value);
        ValueWithUnit GetValueFromSelection(FilterValue filterValue);
    }
}
