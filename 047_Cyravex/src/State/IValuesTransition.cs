namespace Cyravex.State
{
    /// <summary>
    /// Defines a values transition which can be processed by the statemachine using the handled values of the processed <see cref="IValuesState"/>.
    /// </summary>
    public interface IValuesTransition : ITransitionBase
    {
        /// <summary>
        /// The value state this <see cref="IValuesTransition"/> is asscociated with.
        /// This can be used by a custom interpretation to avoid trigger duplicates in overlapping <see cref="IValuesState"/>s.
        /// <remarks>
        /// I.e. a source preivous to any state can be another state and not necessarily the targeted state.
        /// </remarks>
        /// </summary>
        new IValuesState Source { get; set; }
    }
}
