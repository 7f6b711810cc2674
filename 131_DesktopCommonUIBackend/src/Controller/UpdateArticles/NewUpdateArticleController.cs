/*
 * Wraps an update-articles service and a strategy in a ControllerStateMachine and mirrors the
 * strategy's State and Result, re-raising its ResultChanged and StateChanged events with this
 * controller as sender. Initialize subscribes to the strategy before initializing the state
 * machine, and Deinitialize unsubscribes before deinitializing it, so the two calls are meant to
 * be paired.
 */
using System;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles
{
    public class NewUpdateArticleController : INewUpdateArticleController
    {
        public event EventHandler ResultChanged;
        public event EventHandler StateChanged;

        public SearchServiceState State { get; private set; }
        public UpdateArticlesResult Result { get; private set; }

        private IUpdateArticleControllerStrategy ControllerStrategy { get; }
        private ControllerStateMachine<ISS_UpdateArticles, UpdateArticlesInput, UpdateArticlesResult> UpdateArticleControllerStateMachine { get; set; }

        private ISS_UpdateArticles UpdateArticlesService { get; }

        public NewUpdateArticleController(ISS_UpdateArticles updateArticles, IUpdateArticleControllerStrategy controllerStrategy, ISizerLogger logger)
        {
            UpdateArticlesService = updateArticles;
            ControllerStrategy = controllerStrategy;
            UpdateArticleControllerStateMachine = new ControllerStateMachine<ISS_UpdateArticles, UpdateArticlesInput, UpdateArticlesResult>(UpdateArticlesService, ControllerStrategy, logger);
        }

        public void Initialize()
        {
            // Subscribing first means any state or result change raised by the strategy while the
            // state machine initializes already reaches this controller.
            ControllerStrategy.ResultChanged += OnResultChanged;
            ControllerStrategy.StateChanged += OnStateChanged;

            UpdateArticleControllerStateMachine.Initialize();
        }

        public void Deinitialize()
        {
            // Without unsubscribing, the strategy would keep this controller reachable and keep
            // forwarding events to it.
            ControllerStrategy.ResultChanged -= OnResultChanged;
            ControllerStrategy.StateChanged -= OnStateChanged;

            UpdateArticleControllerStateMachine.Deinitialize();
        }
        private void OnResultChanged(object? sender, EventArgs e)
        {
            // The value is copied before raising the event so handlers reading Result see the new
            // value.
            Result = ControllerStrategy.Result;
            ResultChanged?.Invoke(this, e);
        }

        private void OnStateChanged(object? sender, EventArgs e)
        {
            // State is taken from the strategy, not from the event args, which carry no data.
            State = ControllerStrategy.State;
            StateChanged?.Invoke(this, e);
        }
    }
}
