namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface that asserts when all conditions of 
    /// a rule are evauluated without interruption.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRuleConditionCompletedFact<T> : IFact where T : IRule
    {
    }
}
