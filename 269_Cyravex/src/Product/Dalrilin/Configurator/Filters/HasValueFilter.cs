// Dalrilin filter for one offered value (missing from the first commit): the article carries the named property,
// e.g. a rated value for the chosen voltage.
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Made for one value of the list, so the chosen value itself is not read, and no article value is offered.
    /// </summary>
    internal class HasValueFilter : FilterImplementation
    {
        private readonly string _propertyKey;

        public HasValueFilter(FilterDefinition definition, string propertyKey) : base(definition)
        {
            _propertyKey = propertyKey;
        }

        public override bool CanHaveNoData => false;

        public override FilterValue GetFilterValue(IProductData data, string mlfb) => null;

        public override bool MatchesFilter(IProductData data, string mlfb, FilterValue value)
        {
            if (!data.HasProperty(mlfb, _propertyKey))
            {
                return false;
            }

            var property = data.GetProperty(mlfb, _propertyKey);
            return property != null && !property.IsNull;
        }
    }
}
