namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface that asserts when a rule action is justified by checking all positive and negative assertions
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRuleJustifiedFact<T> : IFact where T : IRule
    {
    }
}
