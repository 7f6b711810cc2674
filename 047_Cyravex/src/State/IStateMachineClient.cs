using System;

using System.Collections.Generic;

namespace Cyravex.State
{
    /// <summary>
    /// Describes a client communication with the statemachine, switching the <see cref="IState"/>s with the given <see cref="ITransition"/>s while resolving the for the <see cref="ITransition"/>s predicates.
    /// </summary>
    public interface IStateMachineClient
    {
        /// <summary>
        /// Gets the current state
        /// </summary>
        IState GetCurrentState();


        /// <summary>
        /// Gets the current state matching the defined type
        /// </summary>
        /// <typeparam name="T">The state type</typeparam>
        T GetCurrentState<T>() where T : IState;


        /// <summary>
        /// Gets a state that matches the type passed
        /// </summary>
        /// <typeparam name="T">The type of the state to be returned</typeparam>
        T GetState<T>() where T : IState;


        /// <summary>
        /// Gets all transitions that are connected to a certain state.
        /// </summary>
        /// <param name="state">The state which transitions come from</param>
        IEnumerable<ITransitionBase> GetTransitionsFromState(IState state);


        /// <summary>
        /// Gets a value that indicates if transition exists that leads from the state <paramref name="sourceState"/> to the state of <paramref name="targetState"/>.
        /// </summary>
        /// <param name="sourceState"></param>
        /// <param name="targetState"></param>
        /// <returns>True if the transitions exists and false if not</returns>
        bool ExistsTransition(IState sourceState, IState targetState);


        /// <summary>
        /// Processes empty triggers as well as Trigger that accept <see cref="object" />.
        /// Passes to OnProcess in the <see cref="IState"/>
        /// </summary>
        void Process();


        /// <summary>
        /// Processes Triggers of the type <typeparamref name="TTrigger"/>.
        /// </summary>
        ///<typeparam name="TTrigger">The type of the trigger to be processed</typeparam>
        /// <param name="trigger">An object attempted to be triggered by <see cref="ITransition{TProcess}"/>s.</param>
        void Process<TTrigger>(TTrigger trigger);


        /// <summary>
        /// Subscribes a delegate for a state of a specific type.
        /// </summary>
        /// <typeparam name="TState">The specific type of state the delegate should be subscribed for, must derive from <see cref="IState"/></typeparam>
        /// <param name="action">The delegate to be subscribed for a specific state</param>
        void Subscribe<TState>(Action<TState> action) where TState : IState;


        /// <summary>
        /// Subscribes a delegate with the state as its parameter with a filter that can be called for a specific state type. 
        /// </summary>
        /// <typeparam name="TState">The specific type of state this delegate belongs to of, must derive from <see cref="IState"/></typeparam>
        /// <param name="action">The delegate to be subscribed</param>
        /// <param name="filter">The filter matching for the delegate to be called</param>
        void Subscribe<TState>(Action<TState> action, Predicate<TState> filter) where TState : IState;


        /// <summary>
        /// Unsubscribes a delegate with the state as its parameter that is passed from the specific state.
        /// </summary>
        /// <typeparam name="TState"></typeparam>
        /// <param name="action">The delegate to unsubscribe</param>
        void Unsubscribe<TState>(Action<TState> action) where TState : IState;
    }
}
