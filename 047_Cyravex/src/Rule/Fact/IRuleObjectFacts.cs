namespace Cyravex.Rule.Fact
{
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="TRule">A rule type.</typeparam>
    /// <typeparam name="T">A type of object.</typeparam>
    public interface IRulePassedObjectFact<TRule, T> : IObjectFact<T> where TRule : IRule
    {
    }

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="TRule">A rule type.</typeparam>
    /// <typeparam name="T">A type of object.</typeparam>
    public interface IRulePassedObjectsFact<TRule, T> : IObjectsFact<T> where TRule : IRule
    {
    }
}
