// Dalrilin filter (missing from the first commit): the article's property is at least the chosen value, e.g. the
// number of auxiliary contacts.
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    internal class GreaterThanOrEqualFilter : PropertyFilterBase
    {
        public GreaterThanOrEqualFilter(FilterDefinition definition, string propertyKey) : base(definition, propertyKey)
        {
        }

        protected override bool Matches(FilterValue value, ValueWithUnit property) => value.CompareTo(property) <= 0;
    }
}
