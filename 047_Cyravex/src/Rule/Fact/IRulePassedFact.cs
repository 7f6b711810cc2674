namespace Cyravex.Rule.Fact
{
    using JustinCredible.Rules.Abstractions;

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRulePassedFact<T> : IFact where T : IRule
    {
    }
}
