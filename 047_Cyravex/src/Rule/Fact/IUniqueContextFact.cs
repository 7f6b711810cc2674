namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a unique context of an object of type <see cref="T" /> so the <see
    /// cref="ISession" /> can hold one instance of the object.
    /// </summary>
    /// <typeparam name="T">One object represents the context.</typeparam>
    /// <remarks>
    /// Instances of this interface are used in applications where the session
    /// Working Memory can only contain one instance of the same context for a type too.
    /// </remarks>
    public interface IUniqueContextFact<T> : IFact
    {
        /// <summary>
        /// Object of generic type <see cref="T" /> representing unique context in session Working Memory.
        /// </summary>
        T Context { get; }
    }
}
