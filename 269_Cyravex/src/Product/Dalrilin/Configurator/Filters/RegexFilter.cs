// Dalrilin filter for one offered value (missing from the first commit): the article number matches a pattern.
using System.Text.RegularExpressions;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Made for one value of the list, so the chosen value itself is not read, and no article value is offered.
    /// </summary>
    internal class RegexFilter : FilterImplementation
    {
        private readonly Regex _regex;

        public RegexFilter(FilterDefinition definition, Regex regex) : base(definition)
        {
            _regex = regex;
        }

        public override bool CanHaveNoData => false;

        public override FilterValue GetFilterValue(IProductData data, string mlfb) => null;

        public override bool MatchesFilter(IProductData data, string mlfb, FilterValue value) => _regex.IsMatch(mlfb);
    }
}
