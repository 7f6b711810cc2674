/*
 * Marker fact with no members; only the rule type T distinguishes it.
 */
namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    public class RuleJustifiedFact<T> : IRuleJustifiedFact<T> where T : IRule
    {
    }
}
