namespace Cyravex.Rule
{
    /// <summary>
    /// The result of matching a rule when the rule's criteria is applied against the <see cref="ISession.Working"/> memory.
    /// </summary>
    /// <typeparam name="T">The generic object type of the <see cref="ISession.Working"/> memory result.</typeparam>
    public interface IWhenResult<T>
    {
        /// <summary>
        /// Result of matching a rule, with the involved objects and the kind of result.
        /// </summary>
        object[] InvolvedObjects { get; set; }

        T Object { get; set; }

        IRule Rule { get; set; }

        WhenResultType Type { get; set; }
    }
}
