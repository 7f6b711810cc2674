namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// A fact type that stores a single object.
    /// </summary>
    /// <typeparam name="T">The fact object type.</typeparam>
    public interface IObjectFact<T> : IFact
    {
        /// <summary>
        /// Read-only on the interface; implementations decide whether it can be set.
        /// </summary>
        T Object { get; }
    }
}
