/*
 * Builds filters for electronic overload relays. A target current becomes a RangeFilter over two
 * property keys, and the long-distance reset choice becomes an article-number prefix pattern.
 * Every other id or value yields a NullFilter.
 */
using System.Text.RegularExpressions;
using Cyravex.Business;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

internal class FiltersElectronicOverloadRelay : ISpecificFilterFactory
{
    public FilterImplementation GetImplementation(FilterDefinition definition)
    {
        if (definition.Id == "MainArticleSelection.TargetCurrent")
            return new RangeFilter(definition, "PMD_AAE928_001_000", "PMD_AAG160_001_000");

        return new NullFilter(definition);
    }

    public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
    {
        if (definition.Id == "MainArticleSelection.LongDistanceReset")
            return LongDistanceReset(definition, value);

        return new NullFilter(definition);
    }

    private static FilterImplementation LongDistanceReset(FilterDefinition definition, ValueWithUnit value)
    {
        // 'Yes' matches numbers starting with '3RB2' or '3RB3' followed by '1', such as '3RB21';
        // 'No' needs '0' in that place, such as '3RB30'.
        if (value == "Yes".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex("^3RB[23]1"));
        if (value == "No".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex("^3RB[23]0"));
        return new NullFilter(definition);
    }
}
