/*
 * Supplies filters for thermal overload relays. The target current definition maps to a
 * RangeFilter over two fixed identifiers, and every other definition, like every request that
 * carries a value, gets a NullFilter.
 */
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific
{
    internal class FiltersThermalOverloadRelay : ISpecificFilterFactory
    {
        public FilterImplementation GetImplementation(FilterDefinition definition)
        {
            if (definition.Id == "MainArticleSelection.TargetCurrent")
            {
                return new RangeFilter(definition, "PMD_AAE928_001_000", "PMD_AAG160_001_000");
            }

            return new NullFilter(definition);
        }
        
        public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
        {
            return new NullFilter(definition);
        }
    }
}
