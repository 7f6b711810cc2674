using System.Collections.Generic;

namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a fact that reports using the context of a list of objects of type
    /// <see cref="T" /> .
    /// </summary>
    /// <typeparam name="T">
    /// The generic type of an object from which the context is derived.
    /// </typeparam>
    public interface IObjectsFact<out T> : IFact
    {
        /// <summary>
        /// The objects of generic type <see cref="T" /> reporting this
        /// fact.
        /// </summary>
        IEnumerable<T> Objects { get; }
    }
}
