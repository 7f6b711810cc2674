using System;

using System.Collections.Generic;

namespace Cyravex.State
{
    /// <summary>
    /// Describes a statemachine that manages states and transition. Encapsulates a graph in which all transitions progress from one state to another.
    /// </summary>
    public interface IStateMachine
    {
        /// <summary>
        /// Occurs if the current state has been changed
        /// </summary>
        event Action<ITransitionBase> StateChanged;


        /// <summary>
        /// Gets the current state
        /// </summary>
        IState CurrentState { get; }


        /// <summary>
        /// Gets all states contained in the statemachine
        /// </summary>
        IEnumerable<IState> States { get; }


        /// <summary>
        /// Gets all transitions in the statemachine
        /// </summary>
        IEnumerable<ITransitionBase> Transitions { get; }


        /// <summary>
        /// Adds a state to the statemachine
        /// </summary>
        /// <param name="state">The state to be added</param>
        /// <remarks>
        /// Throws <exception cref="InvalidOperationException"></exception> if <paramref name="state"/> already exists.
        /// Throws <exception cref="ArgumentNullException"></exception> if <paramref name="state"/> is null.
        /// </remarks>
        void AddState(IState state);


        /// <summary>
        /// Adds a transition to the statemachine.
        /// </summary>
        /// <param name="transition">The transition to be added</param>
        /// <remarks>
        /// Throws <exception cref="KeyNotFoundException"></exception> if the <see cref="ITransitionBase.Source"/> or the <see cref="ITransitionBase.Target"/> or its respective states cannot be found.
        /// Throws <exception cref="InvalidOperationException"></exception> if the transition has already been added.
        /// Throws <exception cref="ArgumentNullException"></exception> if <paramref name="transition"/> is null.
        /// </remarks>
        void AddTransition(ITransitionBase transition);


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <remarks>
        /// There are no subscriptions to the current <see cref="CurrentState"/> in the cloned instance.
        /// </remarks>
        object Clone();


        /// <summary>
        /// Gets a value that indicates if transition exists that leads from the previously passed state <paramref name="sourceState"/> to the state of <paramref name="targetState"/>.
        /// </summary>
        /// <param name="sourceState">The first state</param>
        /// <param name="targetState">The second state</param>
        /// <returns>True if the transition exist and false if not</returns>
        bool ExistsTransition(IState sourceState, IState targetState);


        /// <summary>
        /// Gets a state that matches the type passed
        /// </summary>
        /// <param name="type">The type of the state to be returned</param>
        /// <returns>The state matched the given type, if no matching state can be found null is returned</returns>
        IState GetState(Type type);


        /// <summary>
        /// Gets a state that matches the type passed
        /// </summary>
        /// <typeparam name="T">The type of the state to be returned</typeparam>
        /// <returns>The state matched the given type, if no matching state can be found null is returned</returns>
        T GetState<T>() where T : IState;


        /// <summary>
        /// Gets all transitions that are connected to a certain state.
        /// </summary>
        /// <param name="state">The state which transitions come from</param>
        /// <returns>A collection with the filtered states</returns>
        IEnumerable<ITransitionBase> GetTransitionsFromState(IState state);


        /// <summary>
        /// Removes a state in the statemachine. Transitions that connect to the given state will be removed too.
        /// </summary>
        /// <param name="state">The state which is to be removed</param>
        /// <remarks>
        /// Throws <exception cref="KeyNotFoundException"></exception> if the state cannot be found.
        /// Throws <exception cref="InvalidOperationException"></exception> if the <see cref="CurrentState"/> equals the state to be removed.
        /// Throws <exception cref="ArgumentNullException"></exception> if <paramref name="state"/> is null.
        /// </remarks>
        void RemoveState(IState state);


        /// <summary>
        /// Removes a transition in the statemachine.
        /// </summary>
        /// <param name="transition">The transition which is to be removed.</param>
        /// <remarks>
        /// Throws <exception cref="InvalidOperationException"></exception> if the transition cannot be found.
        /// Throws <exception cref="ArgumentNullException"></exception> if <paramref name="transition"/> is null.
        /// </remarks>
        void RemoveTransition(ITransitionBase transition);


        /// <summary>
        /// Sets the current state.
        /// </summary>
        /// <param name="state"></param>
        /// <remarks>
        /// Throws <exception cref="ArgumentNullException"/> if <paramref name="state"/> is null.
        /// </remarks>
        void SetCurrentState(IState state);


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
