namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// A fact type that stores a unique context.
    /// </summary>
    /// <typeparam name="T">The object type.</typeparam>
    public interface IUniqueContextFact<T> : IFact
    {
        /// <summary>
        /// The scope within which uniqueness is judged.
        /// </summary>
        T Context { get; }
    }
}
