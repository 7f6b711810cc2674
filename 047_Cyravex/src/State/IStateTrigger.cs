namespace Cyravex.State
{
    /// <summary>
    /// Defines a state that should process a trigger when it is entered.
    /// </summary>
    public interface IStateTrigger
    {
        /// <summary>
        /// Gets the object that raised the trigger processed on entering the state.
        /// </summary>
        object Sender { get; }
    }
}
