namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public class RulePassedFact<T> : IRulePassedFact<T> where T : IRule
    {
    }
}
