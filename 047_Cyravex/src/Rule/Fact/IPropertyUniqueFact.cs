namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a fact that uniquely identifies a context and a property of type
    /// <see cref="T" /> for a fact such as <see cref="IUniqueContextFact{T}" /> .
    /// </summary>
    /// <typeparam name="T">
    /// The generic type of an object from which the context is derived.
    /// </typeparam>
    public interface IPropertyUniqueFact<T> : IObjectFact<T>
    {
        /// <summary>
        /// The name of the property reporting this fact.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// The new value of the object reporting this fact.
        /// </summary>
        object NewValue { get; }
    }
}
