namespace Cyravex.Rule.Fact
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A fact type that stores a collection of objects.
    /// </summary>
    /// <typeparam name="T">The fact object type.</typeparam>
    public interface IObjectsFact<T> : IFact
    {
        /// <summary>
        /// Read-only sequence; implementations decide whether it can ever be null.
        /// </summary>
        IEnumerable<T> Objects { get; }
    }
}
