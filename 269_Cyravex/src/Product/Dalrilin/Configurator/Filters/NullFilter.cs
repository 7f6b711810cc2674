// Dalrilin filter that does not narrow (missing from the first commit): for filters and values no rule is known for.
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator
{
    internal class NullFilter : FilterImplementation
    {
        public NullFilter(FilterDefinition definition) : base(definition)
        {
        }

        public override bool CanHaveNoData => false;

        public override FilterValue GetFilterValue(IProductData data, string mlfb) => null;

        public override bool MatchesFilter(IProductData data, string mlfb, FilterValue value) => true;
    }
}
