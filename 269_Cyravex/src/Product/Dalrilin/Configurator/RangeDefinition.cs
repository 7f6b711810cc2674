/*
 * Holds one filter's numeric range (bounds and step size) and converts between a plain value and
 * the selection stored for that filter. GetValueForSelection wraps a value in a SingleFilterValue
 * bound to this filter's implementation, and GetValueFromSelection unwraps it again.
 */
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    internal class RangeDefinition : IRangeDefinition
    {
        private readonly FilterImplementation _implementation;

        public RangeDefinition(FilterImplementation implementation, ValueWithUnit min, ValueWithUnit max, ValueWithUnit stepSize)
        {
            _implementation = implementation;
            Min = min;
            Max = max;
            StepSize = stepSize;
        }

        public ValueWithUnit Max { get; }

        public ValueWithUnit Min { get; }

        public FilterValue GetValueForSelection(ValueWithUnit value)
        {
            return new SingleFilterValue(_implementation, value);
        }

        public ValueWithUnit GetValueFromSelection(FilterValue filterValue)
        {
            // The cast throws InvalidCastException for any other FilterValue subtype, so only
            // values from GetValueForSelection are expected here.
            return ((SingleFilterValue)filterValue).Value;
        }

        public ValueWithUnit StepSize { get; }
    }
}
