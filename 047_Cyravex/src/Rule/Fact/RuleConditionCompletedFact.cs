/*
 * Marker fact with no members; only the rule type T distinguishes it.
 */
namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    public class RuleConditionCompletedFact<T> : IRuleConditionCompletedFact<T> where T : IRule
    {
    }
}
