namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a fact that reports using the context of an object of type <see
    /// cref="T" /> .
    /// </summary>
    /// <typeparam name="T">
    /// The generic type of an object from which the context is derived.
    /// </typeparam>
    public interface IObjectFact<out T> : IFact
    {
        /// <summary>
        /// The object of generic type <see cref="T" /> reporting this
        /// fact.
        /// </summary>
        T Object { get; }
    }
}
