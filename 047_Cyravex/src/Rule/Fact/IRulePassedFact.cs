namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="T">A rule type.</typeparam>
    public interface IRulePassedFact<T> : IFact where T : IRule
    {
    }
}
