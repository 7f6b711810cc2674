using Cyravex.Messaging;

namespace Cyravex.State
{
    /// <summary>
    /// Descibes a message client for a <see cref="IStateMachine"/>. 
    /// </summary>
    public interface IStateMachineMessageClient
    {
        /// <summary>
        /// Checks the current state against all transitions leading to another state for a match of the type TMessage as potential trigger. If the next state has found a matching trigger, it goes to the next state.
        /// If the publish of the message did not change the state, it is handed over to the upper state machine client.
        /// </summary>
        /// <typeparam name="TMessage"></typeparam>
        /// <param name="message"></param>
        void Publish<TMessage>(TMessage message) where TMessage : IMessage;
    }
}
