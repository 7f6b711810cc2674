/*
 * Application-level state machine driven by message-type triggers. The constructor first registers
 * one instance of each state type, then wires transitions between them. Next it subscribes to
 * solution-close messages and to its own state changes, and finally calls `Process`. The order
 * matters: transition setup looks states up by type and throws if a state is not registered yet.
 * Closing a solution feeds an `ApplicationWaitingForInputMessage` back into the machine, and every
 * state change is logged with the selected module where one applies.
 */
using System;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.State;

namespace Cyravex.SelectionTool.Program.State.App
{
    public class StateMachineClientApplication : StateMachineClient, IStateMachineClientApplication, IStateMachineClient, IDisposable
    {
        #region Constructor

        public StateMachineClientApplication(IMessenger messenger)
        {
            // States must exist before `SetTransitions`, because `GetStateInternal` throws for any
            // state type that has not been added.
            SetStates();
            SetTransitions();
            (messenger as ISubscribtionProvider)!.Subscribe<SolutionClosedMessage>(OnSolutionClosed);
            // The always-true filter means every state change reaches the logger.
            Subscribe<IState>(OnStateChanged, s => true);
            // Called last, so processing starts only once states, transitions and subscriptions
            // are all in place.
            Process();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes only the state-change logger subscription made in the constructor.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe<IState>(OnStateChanged);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Looks up the registered instance and compares it against `default(TState)`, which is
        /// null for reference types. An unregistered `FinalState`, for example, throws
        /// `StateAppComponentException` with "invalid state FinalState".
        /// </summary>
        private IState GetStateInternal<TState>() where TState : IState
        {
            var state = GetState<TState>();

            if (Equals(default(TState), state))
            {
                var type = typeof(TState);

                throw new StateAppComponentException($"invalid state {type.Name}");
            }

            return state;
        }

        /// <summary>
        /// Per the transitions wired below, this message moves the machine from the loaded, waiting
        /// or any module-selected state into `ApplicationWaitingForInputState`.
        /// </summary>
        private void OnSolutionClosed(SolutionClosedMessage message)
        {
            //application waiting for user input 
            Process(new ApplicationWaitingForInputMessage(this));
        }

        /// <summary>
        /// For an `ApplicationModuleSelectedState` whose module is "M", the log reads "StateChanged
        /// (Application) to &lt;type name&gt;: M". A null state logs an empty type name.
        /// </summary>
        private void OnStateChanged(IState state)
        {
            var module = string.Empty;

            if (state is ApplicationModuleSelectedState applicationState)
            {
                module = ": " + applicationState.AppModule;
            }

            GLog.Info(this, "StateChanged (Application) to " + state?.GetType().Name + module);
        }

        /// <summary>
        /// Adds a `NullTransition`, which is built without a trigger type, unlike the
        /// `Transition&lt;TTrigger&gt;` entries added by `SetTransitions`.
        /// </summary>
        private void SetNullTransition(IState sourceState, IState targetState)
        {
            var transition = new NullTransition(sourceState, targetState);
            StateMachine.AddTransition(transition);
        }

        /// <summary>
        /// Needs a parameterless constructor; exactly one instance per listed type is added.
        /// </summary>
        private void SetState<TState>() where TState : IState, new()
        {
            var state = new TState();
            StateMachine.AddState(state);
        }

        private void SetStates()
        {
            SetState<ApplicationLoadedState>();
            SetState<ApplicationLoadingState>();
            SetState<ApplicationModulesLoadedState>();
            SetState<ApplicationWaitingForInputState>();
            SetState<FinalState>();
            SetState<InitialState>();
            SetState<ModuleInDialogSelectedState>();
            SetState<ModuleInPortalSelectedState>();
            SetState<ModuleInProjectSelectedState>();
        }

        /// <summary>
        /// In each `SetTransitions` call, the first state is the target and the rest are sources.
        /// For example, `ApplicationModulesLoadedTechMessage` moves `ApplicationLoadingState` to
        /// `ApplicationModulesLoadedState`.
        /// </summary>
        private void SetTransitions()
        {
            SetNullTransition(GetStateInternal<InitialState>(), GetStateInternal<ApplicationLoadingState>());

            // A transition to `ModuleInProjectSelectedState` from the portal state; the later call
            // for the same trigger adds its other sources.
            SetTransitions<ProjectModuleSelectedTechMessage>(
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ModuleInPortalSelectedState>());

            SetTransitions<ApplicationModulesLoadedTechMessage>(
                GetStateInternal<ApplicationModulesLoadedState>(),
                GetStateInternal<ApplicationLoadingState>());

            SetTransitions<ApplicationLoadedTechMessage>(
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<ApplicationModulesLoadedState>());

            // Includes a self-transition, so the message is also accepted while already waiting
            // for input.
            SetTransitions<ApplicationWaitingForInputMessage>(
                GetStateInternal<ApplicationWaitingForInputState>(),
                GetStateInternal<ApplicationWaitingForInputState>(),
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ModuleInDialogSelectedState>(),
                GetStateInternal<ModuleInPortalSelectedState>());

            SetTransitions<DialogModuleSelectedTechMessage>(
                GetStateInternal<ModuleInDialogSelectedState>(),
                GetStateInternal<ModuleInDialogSelectedState>(),
                GetStateInternal<ModuleInPortalSelectedState>(),
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<ApplicationWaitingForInputState>());

            SetTransitions<PortalModuleSelectedTechMessage>(
                GetStateInternal<ModuleInPortalSelectedState>(),
                GetStateInternal<ModuleInDialogSelectedState>(),
                GetStateInternal<ModuleInPortalSelectedState>(),
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<ApplicationWaitingForInputState>());

            SetTransitions<ProjectModuleSelectedTechMessage>(
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ModuleInProjectSelectedState>(),
                GetStateInternal<ModuleInDialogSelectedState>(),
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<ApplicationWaitingForInputState>());
        }

        /// <summary>
        /// Adds one `Transition&lt;TTrigger&gt;` per source, all to the same target. The
        /// waiting-for-input call above therefore registers five transitions.
        /// </summary>
        private void SetTransitions<TTrigger>(IState targetState,
            params IState[] sourceStates)
        {
            foreach (var source in sourceStates)
            {
                var trans = new Transition<TTrigger>(source, targetState);
                StateMachine.AddTransition(trans);
            }
        }

        #endregion
    }
}
