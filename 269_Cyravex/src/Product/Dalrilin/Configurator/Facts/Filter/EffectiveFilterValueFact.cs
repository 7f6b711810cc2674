/*
 * Holds the filter value in effect for a filter, and asks that value whether a module's Mlfb
 * matches it.
 */
using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

[DebuggerDisplay("{FilterId}:{Value.Id}")]
internal class EffectiveFilterValueFact : FilterValueFact
{
    public bool MatchesFilter(IProductData data, string moduleMlfb)
    {
        return Value.MatchesFilter(data, moduleMlfb);
    }
}
