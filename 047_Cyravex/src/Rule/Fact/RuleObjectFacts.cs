namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;
    using Cyravex.Rule.Fact;

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="TRule">A rule type.</typeparam>
    /// <typeparam name="T">A type of object.</typeparam>
    public class RulePassedObjectFact<TRule, T> : IRulePassedObjectFact<TRule, T> where TRule : IRule
    {
        /// <summary>
        /// Has a public setter, unlike ObjectFact, so it can be filled after construction.
        /// </summary>
        public T Object { get; set; }
    }

    /// <summary>
    /// An implementation of a fact interface.
    /// </summary>
    /// <typeparam name="TRule">A rule type.</typeparam>
    /// <typeparam name="T">A type of object.</typeparam>
    public class RulePassedObjectsFact<TRule, T> : IRulePassedObjectsFact<TRule, T> where TRule : IRule
    {
        /// <summary>
        /// Gets an enumerable of T objects that the rule passed.
        /// </summary>
        public IEnumerable<T> Objects
        {
            // Exposes the internal list as IEnumerable, so callers cannot add to it without a
            // cast.
            get { return _objects; }
        }

        /// <summary>
        /// Created once with the instance and never replaced, so Objects is never null.
        /// </summary>
        private readonly IList<T> _objects = new List<T>();
    }
}
