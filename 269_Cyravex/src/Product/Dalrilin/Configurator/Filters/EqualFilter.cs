// Dalrilin filter (missing from the first commit): the article's property equals the chosen value.
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    internal class EqualFilter : PropertyFilterBase
    {
        public EqualFilter(FilterDefinition definition, string propertyKey) : base(definition, propertyKey)
        {
        }

        protected override bool Matches(FilterValue value, ValueWithUnit property) => value.CompareTo(property) == 0;
    }
}
