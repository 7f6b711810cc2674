using System.Collections.Generic;

namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a fact that reports using the context of an object of type <see
    /// cref="TObject" /> and specific object insertion/deletion.
    /// </summary>
    /// <typeparam name="TObject">
    /// The generic type of an object from which the context is derived.
    /// </typeparam>
    public interface IObjectActionFact<TObject> : IObjectFact<TObject>
    {
        /// <summary>
        /// Serializable specific properties of the object reporting this fact.
        /// </summary>
        Dictionary<string, object> Properties { get; }
    }
}
