namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface that asserts when all conditions of 
    /// a rule are satisfied.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRuleConditionSatisfiedFact<T> : IFact where T : IRule
    {
    }
}
