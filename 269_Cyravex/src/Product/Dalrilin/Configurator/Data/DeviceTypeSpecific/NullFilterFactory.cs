/*
 * Fallback factory for device types without specific filters: both overloads return a NullFilter
 * for the given definition, whatever the definition or value.
 */
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

internal class NullFilterFactory : ISpecificFilterFactory
{
    public FilterImplementation GetImplementation(FilterDefinition definition)
    {
        return new NullFilter(definition);
    }

    public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
    {
        return new NullFilter(definition);
    }
}
