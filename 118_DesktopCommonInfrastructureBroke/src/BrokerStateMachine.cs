/*
 * Runs one validation service against the inputs provided by a broker strategy and publishes its
 * state and result back through that strategy. Initialize subscribes to the strategy's
 * InputChanged event and evaluates the inputs once. After that, each input change either moves the
 * machine to Pending (inputs not ready) or starts a new asynchronous request. Starting a request
 * or going to Pending cancels the request already in flight, and a cancelled request's outcome is
 * discarded. Deinitialize unsubscribes, cancels and deletes the published result and state, so
 * Initialize must come first: the transition methods throw while the state is still
 * __Uninitialized__.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.Infrastructure.Broker
{
    /// <summary>
    /// __Uninitialized__ is set only by the constructor, and DeviceDeleted only by Deinitialize;
    /// neither transition switch accepts DeviceDeleted, so it falls to their default throw.
    /// </summary>
    internal enum BrokerState
    {
        // ReSharper disable once InconsistentNaming
        __Uninitialized__,
        Initial,
        Pending,
        ServiceIsRunning,
        ServiceFailed,
        ServiceSucceeded,
        DeviceDeleted
    }
    
    public interface IBrokerStateMachine
    {
        void Initialize();

        void Deinitialize();
        
        void UnRegisterWhenProjectClosing();
    }

    public class BrokerStateMachine<TValidationService, TServiceInputData, TServiceOutputData> : IBrokerStateMachine
        where TValidationService: IServiceBase<TServiceInputData, TServiceOutputData>
        where TServiceInputData : class
    {
        private readonly IBrokerStrategy<TServiceInputData, TServiceOutputData> _brokerStrategy;
        private readonly TValidationService _validationService;

        /// <summary>
        /// Source of the request treated as current; null when none is running or after it was
        /// cancelled.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private BrokerState _state;
        /// <summary>
        /// Sources whose run has not yet finished and disposed them; CancelPreviousStartedService
        /// cancels only sources still listed here, so it never touches a disposed one.
        /// </summary>
        private readonly List<CancellationTokenSource> _notDisposedCancellationTokenSourceItems = new ();
        private readonly ISizerLogger _logger;

        public BrokerStateMachine(TValidationService validationService, IBrokerStrategy<TServiceInputData, TServiceOutputData> ivsBrokerStrategy, ISizerLogger logger)
        {
            _state = BrokerState.__Uninitialized__;
            _validationService = validationService;
            _brokerStrategy = ivsBrokerStrategy ?? throw new ArgumentNullException(nameof(ivsBrokerStrategy));
            _logger = logger;
        }

        /// <summary>
        /// Initializes the broker state machine and starts calculation if necessary.
        /// </summary>
        public void Initialize()
        {
            // The state is set to Initial before the first evaluation because both transition
            // methods reject __Uninitialized__.
            _brokerStrategy.RegisterForEvents();
            _brokerStrategy.InputChanged += OnInputChanged;
            _state = BrokerState.Initial;
            StartCalculationIfNecessary();
        }

        /// <summary>
        /// Deinitializes the broker state machine and cleans up resources.
        /// </summary>
        public void Deinitialize()
        {
            // Detaching the handler first keeps an input change from starting a new request while
            // teardown cancels the current one.
            _brokerStrategy.InputChanged -= OnInputChanged;
            _brokerStrategy.UnregisterFromEvents();
            CancelPreviousStartedService();
            NextState_Deleted();
        }

        /// <summary>
        /// Prepares the broker state machine for project closure.
        /// </summary>
        public void UnRegisterWhenProjectClosing()
        {
            _brokerStrategy?.UnregisterFromEvents();
        }

        private void CancelPreviousStartedService()
        {
            if (_cancellationTokenSource != null)
            {
                // A run that already completed has removed its source from the list, so only a
                // still-running request gets cancelled.
                if (_notDisposedCancellationTokenSourceItems.Contains(_cancellationTokenSource))
                {
                    _cancellationTokenSource.Cancel();
                }
                // Cleared even when Cancel was skipped, so a later call does not cancel the same
                // source again.
                _cancellationTokenSource = null;
            }
        }

        private void NextState_Pending()
        {
            CancelPreviousStartedService();

            // Pending and ServiceIsRunning both publish ValidationState.Pending; they differ only
            // in whether a request is in flight.
            _brokerStrategy.SetValidationState(ValidationState.Pending);

            _state = BrokerState.Pending;
        }

        private void NextState_ServiceIsRunning(TServiceInputData inputData)
        {
            CancelPreviousStartedService();
            _state = BrokerState.ServiceIsRunning;
            _brokerStrategy.SetValidationState(ValidationState.Pending);
            StartCalculation(inputData);
        }

        private void NextState_ServiceFailed()
        {
            _brokerStrategy.DeleteValidationResult();
            _state = BrokerState.ServiceFailed;
            _brokerStrategy.SetValidationState(ValidationState.Failed);
        }

        private void NextState_ServiceSucceeded(TServiceOutputData serviceOutputData)
        {
            // A null service output removes any stored result instead of storing null; the state
            // becomes Done either way.
            if (serviceOutputData == null)
            {
                _brokerStrategy.DeleteValidationResult();
            }
            else
            {
                _brokerStrategy.SetValidationResult(serviceOutputData);
            }
            _brokerStrategy.SetValidationState(ValidationState.Done);
            _state = BrokerState.ServiceSucceeded;
        }

        private void NextState_Deleted()
        {
            _brokerStrategy.DeleteValidationResult();

            _brokerStrategy.DeleteValidationState();

            _state = BrokerState.DeviceDeleted;
        }

        private void StartCalculationIfNecessary()
        {
            // When no calculation is needed, nothing changes, and a request already running is
            // left to finish.
            if (!_brokerStrategy.IsCalculationNecessary())
            {
                return;
            }

            // Inputs still pending lead to Pending, which also cancels a running request; any
            // other input state fetches input data and starts a request.
            if (_brokerStrategy.GetStateOfInputs() != ValidationState.Pending)
            {
                try
                {
                    //We can not assume that all inputs which arrive in the strategy have a valid state in project.
                    var inputData = _brokerStrategy.GetInputData();
                    ServiceIsRunningWith(inputData);
                }
                catch (Exception exception)
                {
                    // Exceptions from ServiceIsRunningWith also land here, for example its
                    // InvalidOperationException in an unexpected state, so each of them ends in
                    // ServiceFailed.
                    _logger?.Fatal(exception, $"Unexpected error in {nameof(_brokerStrategy.GetInputData)} for: {typeof(TServiceInputData)}");
                    CancelPreviousStartedService();
                    NextState_ServiceFailed();
                }
            }
            else
            {
                ServiceIsPending();
            }
        }

        private void ServiceIsPending()
        {
            switch (_state)
            {
                #region unexpected execution path

                case BrokerState.__Uninitialized__:
                    throw new InvalidOperationException($"State {_state} is not allowed. Missing initialization");

                #endregion unexpected execution path

                case BrokerState.Initial:
                    NextState_Pending();
                    break;
                case BrokerState.ServiceSucceeded:
                    NextState_Pending();
                    break;
                case BrokerState.ServiceFailed:
                    NextState_Pending();
                    break;
                case BrokerState.ServiceIsRunning:
                    NextState_Pending();
                    break;
                // Already pending: returning without a transition avoids setting the same
                // validation state again.
                case BrokerState.Pending:
                    break;
                default:
                    throw new InvalidOperationException($"Unexpected broker state: {_state}");
            }
        }

        private void ServiceIsRunningWith(TServiceInputData newInputData)
        {
            switch (_state)
            {
                #region unexpected execution path

                case BrokerState.__Uninitialized__:
                    throw new InvalidOperationException($"State {_state} is not allowed. Missing initialization");

                #endregion unexpected execution path

                case BrokerState.Initial:
                    NextState_ServiceIsRunning(newInputData);
                    break;
                case BrokerState.Pending:
                    NextState_ServiceIsRunning(newInputData);
                    break;
                case BrokerState.ServiceSucceeded:
                    NextState_ServiceIsRunning(newInputData);
                    break;
                case BrokerState.ServiceFailed:
                    NextState_ServiceIsRunning(newInputData);
                    break;
                case BrokerState.ServiceIsRunning:
                    // A running request is replaced: NextState_ServiceIsRunning cancels it and
                    // starts a new one with the fresh input.
                    NextState_ServiceIsRunning(newInputData);
                    break;
                default:
                    throw new InvalidOperationException($"Unexpected broker state: {_state}");
            }
        }

        /// <summary>
        /// Being async void, this returns to the caller at the first await, and no caller can
        /// observe its exceptions, so everything is handled inside.
        /// </summary>
        private async void StartCalculation(TServiceInputData inputData)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Kept locally because a newer start can replace or null the field before this await
            // ends; this run must still dispose its own source.
            var localCancellationTokenSourceForRunningTask = _cancellationTokenSource;
            _notDisposedCancellationTokenSourceItems.Add(localCancellationTokenSourceForRunningTask);

            var cancellationToken = _cancellationTokenSource.Token;

            try
            {
                var serviceTask = _validationService.RequestAsync(inputData, null, cancellationToken);

                await serviceTask;

                // Example: request A is running and an input changes, so B starts and cancels A's
                // source. When A finishes, its token reports cancellation and A's output is
                // dropped, so only B writes a result.
                if (cancellationToken.IsCancellationRequested == false)
                {
                    // The task has already completed at this point, so Result returns without
                    // blocking.
                    NextState_ServiceSucceeded(serviceTask.Result);
                }
            }
            catch (Exception exception)
            {
                // Failures after cancellation, such as the service reacting to the cancelled
                // token, are ignored so they do not overwrite the newer request's state.
                if (cancellationToken.IsCancellationRequested == false)
                {
                    Console.WriteLine($"BrokerStateMachine -- {_validationService.GetType()} faulted: {exception.Message}");
                    _logger?.Fatal($"BrokerStateMachine -- {_validationService.GetType()} faulted: {exception.Message}");
                    NextState_ServiceFailed();
                }
            }

            // Runs whether the request succeeded, failed or was cancelled; removing the source
            // from the list keeps a later cancel from touching it.
            localCancellationTokenSourceForRunningTask.Dispose();
            _notDisposedCancellationTokenSourceItems.Remove(localCancellationTokenSourceForRunningTask);
        }
        
        private void OnInputChanged(object sender, EventArgs e)
        {
            StartCalculationIfNecessary();
        }
    }
}
