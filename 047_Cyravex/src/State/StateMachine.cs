// StateMachine: the IStateMachine that StateMachineClient runs (missing from the first commit; written from IStateMachine's contract and its callers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.State
{
    /// <summary>
    /// Holds states and the transitions between them. It starts in its first <see cref="InitialState"/>; a trigger moves it
    /// along the first transition out of the current state whose trigger type and predicate accept the trigger. The target
    /// takes the trigger as its processed value and, if it has input keys, the trigger's properties of those names.
    /// </summary>
    public class StateMachine : IStateMachine
    {
        /// <summary>
        /// Insertion order matters: CurrentState falls back to the first InitialState added, and
        /// the first matching transition in the order added is the one that fires.
        /// </summary>
        private readonly List<IState> _states = new List<IState>();
        private readonly List<ITransitionBase> _transitions = new List<ITransitionBase>();
        /// <summary>
        /// Guarded by locking the list itself, not _sync, so Subscribe and Unsubscribe do not wait
        /// for a running transition.
        /// </summary>
        private readonly List<Subscription> _subscriptions = new List<Subscription>();
        /// <summary>
        /// Held by Process, Process&lt;T&gt; and OnEventTriggered around Fire, so one transition
        /// fires at a time and the handlers Fire calls run while it is held.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Null until the first SetCurrentState or fired transition, after which CurrentState stops
        /// falling back to an InitialState.
        /// </summary>
        private IState _currentState;

        /// <summary>
        /// Raised only for fired transitions, not by SetCurrentState, after the target became
        /// current and the transition's action ran.
        /// </summary>
        public event Action<ITransitionBase> StateChanged;

        public IState CurrentState => _currentState ?? _states.OfType<InitialState>().FirstOrDefault();

        /// <summary>
        /// Both return copies, so callers may add or remove while enumerating them.
        /// </summary>
        public IEnumerable<IState> States => _states.ToList();

        public IEnumerable<ITransitionBase> Transitions => _transitions.ToList();

        public void AddState(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            if (_states.Contains(state))
            {
                throw new InvalidOperationException("state already added");
            }

            _states.Add(state);
        }

        public void AddTransition(ITransitionBase transition)
        {
            if (transition == null)
            {
                throw new ArgumentNullException(nameof(transition));
            }

            // Both ends must be added first, so states go in before the transitions that connect
            // them.
            if (!_states.Contains(transition.Source) || !_states.Contains(transition.Target))
            {
                throw new KeyNotFoundException("source or target state of the transition is not in the state machine");
            }

            if (_transitions.Contains(transition))
            {
                throw new InvalidOperationException("transition already added");
            }

            _transitions.Add(transition);

            // The machine listens to the transition's own event; RemoveTransition detaches this
            // handler again.
            if (transition is IEventBasedTransition eventBased)
            {
                eventBased.EventTriggered += OnEventTriggered;
            }
        }

        /// <summary>
        /// Shallow: the clone shares the same state and transition objects, so ProcessedValue and
        /// key values change for both; going through AddTransition hooks the clone to event-based
        /// transitions too, so both machines react to the same event. Subscriptions and
        /// StateChanged handlers are not copied.
        /// </summary>
        public object Clone()
        {
            var clone = new StateMachine();
            clone._states.AddRange(_states);
            foreach (var transition in _transitions)
            {
                clone.AddTransition(transition);
            }

            clone._currentState = _currentState;
            return clone;
        }

        public bool ExistsTransition(IState sourceState, IState targetState) =>
            _transitions.Any(t => Equals(t.Source, sourceState) && Equals(t.Target, targetState));

        /// <summary>
        /// Matches the exact runtime type, so a subclass of the type is not found, unlike
        /// GetState&lt;T&gt;.
        /// </summary>
        public IState GetState(Type type) => _states.FirstOrDefault(s => s.GetType() == type);

        public T GetState<T>() where T : IState => _states.OfType<T>().FirstOrDefault();

        /// <summary>
        /// In the order the transitions were added; the first entry that matches wins in both
        /// Process overloads.
        /// </summary>
        public IEnumerable<ITransitionBase> GetTransitionsFromState(IState state) =>
            _transitions.Where(t => Equals(t.Source, state)).ToList();

        public void RemoveState(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            if (!_states.Contains(state))
            {
                throw new KeyNotFoundException("state is not in the state machine");
            }

            // Compares with CurrentState, so an InitialState that is current only by fallback
            // cannot be removed either.
            if (Equals(CurrentState, state))
            {
                throw new InvalidOperationException("the current state cannot be removed");
            }

            // Copied with ToList first because RemoveTransition changes _transitions during the
            // loop.
            foreach (var transition in _transitions.Where(t => Equals(t.Source, state) || Equals(t.Target, state)).ToList())
            {
                RemoveTransition(transition);
            }

            _states.Remove(state);
        }

        public void RemoveTransition(ITransitionBase transition)
        {
            if (transition == null)
            {
                throw new ArgumentNullException(nameof(transition));
            }

            if (!_transitions.Remove(transition))
            {
                throw new InvalidOperationException("transition is not in the state machine");
            }

            if (transition is IEventBasedTransition eventBased)
            {
                eventBased.EventTriggered -= OnEventTriggered;
            }
        }

        public void SetCurrentState(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            // Unlike Fire, this sets no ProcessedValue and raises no StateChanged; only
            // subscribers are notified.
            _currentState = state;
            Notify(state);
        }

        public void Subscribe<TState>(Action<TState> action) where TState : IState => Subscribe(action, s => true);

        public void Subscribe<TState>(Action<TState> action, Predicate<TState> filter) where TState : IState
        {
            lock (_subscriptions)
            {
                // The action is the key Unsubscribe matches; the filter checks the runtime type
                // first, so a subscription for a derived state type ignores all other states.
                _subscriptions.Add(new Subscription(action, s => s is TState typed && filter(typed), s => action((TState)s)));
            }
        }

        public void Unsubscribe<TState>(Action<TState> action) where TState : IState
        {
            lock (_subscriptions)
            {
                // Removes every subscription registered with an equal delegate, whatever its
                // filter or state type.
                _subscriptions.RemoveAll(s => Equals(s.Key, action));
            }
        }

        /// <summary>
        /// Follows the null transitions out of the current state (and out of each state they reach), then the transitions
        /// whose trigger accepts any object.
        /// </summary>
        public void Process()
        {
            lock (_sync)
            {
                var visited = new HashSet<IState>();
                // Each state is left at most once per call, so a cycle of such transitions, e.g. A
                // to B to A, stops when A comes up again; it also stops at the first state without
                // one.
                while (CurrentState != null && visited.Add(CurrentState))
                {
                    var next = GetTransitionsFromState(CurrentState)
                        .FirstOrDefault(t => t is NullTransition || (t is ITransition typed && typed.TriggerType == typeof(object)));
                    if (next == null)
                    {
                        return;
                    }

                    // A null trigger clears the target's ProcessedValue and skips the key-value
                    // copy in Fire.
                    Fire(next, null);
                }
            }
        }

        public void Process<TTrigger>(TTrigger trigger)
        {
            lock (_sync)
            {
                // A null trigger matches nothing, as IsInstanceOfType(null) is false; the trigger
                // type may be a base type or interface of the trigger's runtime type.
                var transition = GetTransitionsFromState(CurrentState)
                    .OfType<ITransition>()
                    .FirstOrDefault(t => t.TriggerType.IsInstanceOfType(trigger) && Accepts(t, trigger));
                // Without a match the machine stays as it is and nothing is raised.
                if (transition != null)
                {
                    Fire(transition, trigger);
                }
            }
        }

        /// <summary>
        /// The transition's predicate is compiled from an expression; it is called through its delegate.
        /// </summary>
        private static bool Accepts(ITransition transition, object trigger) =>
            transition.Trigger?.Delegate is not Delegate predicate || (bool)predicate.DynamicInvoke(trigger);

        private void OnEventTriggered(ITransitionBase transition)
        {
            lock (_sync)
            {
                // Events from transitions that do not start at the current state are ignored.
                if (Equals(transition.Source, CurrentState))
                {
                    Fire(transition, null);
                }
            }
        }

        private void Fire(ITransitionBase transition, object trigger)
        {
            var target = transition.Target;
            target.ProcessedValue = trigger;

            // Key values are refreshed only for a target that implements both interfaces; Reset
            // runs before any property is read.
            if (trigger != null && target is IInputKeyValuesState<string> input && target is IKeyValuesState keyValues)
            {
                keyValues.Reset(trigger);
                foreach (var key in input.InputKeys)
                {
                    // Looks up a public property by exact name; a key without one is skipped, e.g.
                    // input keys Name and Size on a trigger with only Name add just Name.
                    var property = trigger.GetType().GetProperty(key);
                    if (property != null)
                    {
                        keyValues.AddKeyValue(key, property.GetValue(trigger));
                    }
                }
            }

            // The target is current before the action and handlers run, so they see the new state,
            // and it stays current if one of them throws.
            _currentState = target;
            (transition as IActionTransition)?.Action?.Invoke();
            StateChanged?.Invoke(transition);
            Notify(target);
        }

        private void Notify(IState state)
        {
            List<Subscription> subscriptions;
            lock (_subscriptions)
            {
                // A copy, so handlers may subscribe or unsubscribe during the loop, and the list's
                // lock is not held while they run.
                subscriptions = _subscriptions.ToList();
            }

            foreach (var subscription in subscriptions.Where(s => s.Filter(state)))
            {
                subscription.Invoke(state);
            }
        }

        private sealed class Subscription
        {
            public Subscription(object key, Func<IState, bool> filter, Action<IState> invoke)
            {
                Key = key;
                Filter = filter;
                Invoke = invoke;
            }

            public object Key { get; }

            public Func<IState, bool> Filter { get; }

            public Action<IState> Invoke { get; }
        }
    }

    /// <summary>
    /// Base of the program's state machine clients: owns a <see cref="StateMachine"/> that the derived client fills with its
    /// states and transitions, and answers <see cref="IStateMachineClient"/> from it.
    /// </summary>
    public class StateMachineClient : IStateMachineClient
    {
        /// <summary>
        /// Get-only and always initialized with a StateMachine, which the casts in both Process
        /// methods rely on.
        /// </summary>
        protected IStateMachine StateMachine { get; } = new StateMachine();

        public IState GetCurrentState() => StateMachine.CurrentState;

        /// <summary>
        /// Gives default (null for a class) when the current state is not a T, instead of throwing.
        /// </summary>
        public T GetCurrentState<T>() where T : IState => StateMachine.CurrentState is T state ? state : default;

        public T GetState<T>() where T : IState => StateMachine.GetState<T>();

        public IEnumerable<ITransitionBase> GetTransitionsFromState(IState state) => StateMachine.GetTransitionsFromState(state);

        public bool ExistsTransition(IState sourceState, IState targetState) => StateMachine.ExistsTransition(sourceState, targetState);

        public void Process() => ((StateMachine)StateMachine).Process();

        public void Process<TTrigger>(TTrigger trigger) => ((StateMachine)StateMachine).Process(trigger);

        public void Subscribe<TState>(Action<TState> action) where TState : IState => StateMachine.Subscribe(action);

        public void Subscribe<TState>(Action<TState> action, Predicate<TState> filter) where TState : IState =>
            StateMachine.Subscribe(action, filter);

        public void Unsubscribe<TState>(Action<TState> action) where TState : IState => StateMachine.Unsubscribe(action);
    }
}
