namespace Cyravex.Rule.Fact
{
    using JustinCredible.Rules.Abstractions;

    /// <summary>
    /// An implementation of a fact interface that asserts when all conditions of 
    /// a rule are satisfied.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRuleConditionSatisfiedFact<T> : IFact where T : IRule
    {
    }
}
