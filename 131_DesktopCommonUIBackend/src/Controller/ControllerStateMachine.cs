using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Controller state machine that operates with a search service.
/// </summary>
/// <typeparam name="TSearchService">The type of the underlying search service. Must be derived from <see cref="IServiceBase{TSearchServiceInput,TOutput}"/>.</typeparam>
/// <typeparam name="TServiceInputData">The type of the input parameter of the service passed to <see cref="IServiceBase{TSearchServiceInput,TServiceOutputData}.RequestAsync"/>.</typeparam>
/// <typeparam name="TServiceOutputData">The type of the output parameter of the service reported via event <see cref="IServiceBase{TSearchServiceInput,TServiceOutputData}.ServiceSucceeded"/>.</typeparam>
public class ControllerStateMachine<TSearchService, TServiceInputData, TServiceOutputData> : IController, IControllerStateMachine
    where TSearchService : IServiceBase<TServiceInputData, TServiceOutputData>
    where TServiceInputData : class
{
    /// <summary>
    /// Owns input validation, the input data and all UI-facing state, progress and result updates.
    /// </summary>
    private readonly IControllerStrategy<TServiceInputData, TServiceOutputData> _controllerStrategy;
    private readonly TSearchService _searchService;
    private CancellationTokenSource _cancellationTokenSource;
    private SearchServiceState _state;
    private readonly ISizerLogger _logger;

    // This fix is used temporary to fix the exception:
    // System.ObjectDisposedException on consequence: 'System.AggregateException'
    // --- 'init'
    private readonly List<CancellationTokenSource> _notDisposedCancellationTokenSourceItems = new List<CancellationTokenSource>();
    // --- 'end'

    /// <summary>
    /// Creates an instance of <see cref="ControllerStateMachine{TSearchService,TServiceInputData,TServiceOutputData}"/> with the given <paramref name="controllerStrategy"/>.
    /// </summary>
    /// <param name="searchService">The search service for the calculation.</param>
    /// <param name="controllerStrategy">The controller strategy to configure the state machine.</param>
    /// <exception cref="ArgumentNullException">Thrown, if <paramref name="controllerStrategy"/> is null.</exception>
    public ControllerStateMachine(TSearchService searchService, IControllerStrategy<TServiceInputData, TServiceOutputData> controllerStrategy, ISizerLogger logger)
    {
        if (controllerStrategy == null)
        {
            throw new ArgumentNullException(nameof(controllerStrategy));
        }

        _controllerStrategy = controllerStrategy;
        _state = SearchServiceState.__Uninitialized__;
        _searchService = searchService;
        _logger = logger;
    }

    #region Public members

    public void Initialize()
    {
        // The strategy registers its own events before InputChanged is subscribed, so input
        // changes can then trigger recalculation.
        _controllerStrategy.RegisterForEvents();
        _controllerStrategy.InputChanged += OnInputChanged;

        // Initial is set first because the transition methods throw while the state is still
        // uninitialized.
        _state = SearchServiceState.Initial; // External change to Pending required!
        StartCalculationIfNecessary();
    }

    public void Deinitialize()
    {
        _controllerStrategy.InputChanged -= OnInputChanged;
        _controllerStrategy.UnregisterFromEvents();

        // Cancels any running search so that no late result reaches the strategy after
        // deinitialization.
        CancelPreviousStartedService();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Cancel is only called on a source that StartCalculation has not yet disposed, because a
    /// source that finished was disposed and removed from the list.
    /// </summary>
    private void CancelPreviousStartedService()
    {
        // This fix is used temporary to fix the exception:
        // System.ObjectDisposedException on consequence: 'System.AggregateException'
        // --- 'init'
        if (_cancellationTokenSource != null)
        {
            if (_notDisposedCancellationTokenSourceItems.Contains(_cancellationTokenSource))
            {
                _cancellationTokenSource.Cancel();
            }

            // The field is cleared even when the source was already disposed, so the next start
            // creates a fresh one.
            _cancellationTokenSource = null;
        }

        // --- 'end'
    }

    // External change from Initial, Service Succeeded, Service Failed, Service is Running  => Pending
    private void NextState_Pending()
    {
        // Idempotent, so repeated invalid inputs do not repeatedly notify the strategy.
        if (_state != SearchServiceState.Pending)
        {
            CancelPreviousStartedService();
            _state = SearchServiceState.Pending;
            _controllerStrategy.SetSearchServiceState(_state);
        }
    }

    // No External change from Service is Running => Pending_Service_is_running
    private void NextState_ServiceIsRunning(int progress)
    {
        // Progress callbacks arriving after the state has left ServiceIsRunning are ignored, so
        // late reports cannot override a final state.
        if (_state == SearchServiceState.ServiceIsRunning)
        {
            _controllerStrategy.SetSearchServiceProgress(progress);
        }
    }

    // External change from Initial, Pending, Service Succeeded, Service Failed, Service is Running  => Service is running
    private void NextState_ServiceIsRunning(TServiceInputData inputData)
    {
        // Any earlier search is cancelled before the new one starts; its completion then sees
        // cancellation and does not report.
        CancelPreviousStartedService();
        _state = SearchServiceState.ServiceIsRunning;
        _controllerStrategy.SetSearchServiceState(_state);
        _controllerStrategy.SetSearchServiceProgress(0);
        StartCalculation(inputData);
    }

    // No External change from Service is Running => Service failed
    private void NextState_ServiceFailed()
    {
        _state = SearchServiceState.ServiceFailed;
        // Progress is set to 100 and the result to default before the state, so observers of the
        // state see a finished, empty outcome.
        _controllerStrategy.SetSearchServiceProgress(100);
        _controllerStrategy.SetSearchServiceResult(default(TServiceOutputData));
        _controllerStrategy.SetSearchServiceState(_state);
    }

    // No External change from Service is Running => Service succeeded
    private void NextState_ServiceSucceeded(TServiceOutputData serviceOutputData)
    {
        _state = SearchServiceState.ServiceSucceeded;
        // The result is published before the state flips, so a state listener can read it
        // directly.
        _controllerStrategy.SetSearchServiceProgress(100);
        _controllerStrategy.SetSearchServiceResult(serviceOutputData);
        _controllerStrategy.SetSearchServiceState(_state);
    }

    private void StartCalculationIfNecessary()
    {
        // Both Valid and any other non-Invalid state start a calculation; only Invalid leads to
        // Pending.
        if (_controllerStrategy.GetStateOfInputs() != ValidationState.Failed)
        {
            try
            {
                TServiceInputData inputData = _controllerStrategy.GetInputData();
                ServiceIsRunningWith(inputData);
            }
            catch (Exception exc)
            {
                // A failure while building the input is reported as a failed search instead of
                // propagating to the caller of Initialize or the event.
                _logger?.Fatal(exc, $"Unexpected error in GetInputData for: {typeof(TServiceInputData)}");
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
            case SearchServiceState.__Uninitialized__:
                // Reached only if input changes or calculation start before Initialize.
                throw new InvalidOperationException($"State {_state} is not allowed. Missing initialization");

            case SearchServiceState.Initial:
                NextState_Pending();
                break;

            case SearchServiceState.ServiceSucceeded:
                NextState_Pending();
                break;

            case SearchServiceState.ServiceFailed:
                NextState_Pending();
                break;

            case SearchServiceState.ServiceIsRunning:
                NextState_Pending();
                break;

            case SearchServiceState.Pending:
                // No transition
                break;

            default:
                throw new InvalidOperationException($"Unexpected controller state: {_state}");
        }
    }

    /// <summary>
    /// Every initialized state restarts, including ServiceIsRunning, so each new valid input
    /// supersedes the running search.
    /// </summary>
    private void ServiceIsRunningWith(TServiceInputData newInputData)
    {
        switch (_state)
        {
            case SearchServiceState.__Uninitialized__:
                throw new InvalidOperationException($"State {_state} is not allowed. Missing initialization");

            case SearchServiceState.Initial:
                NextState_ServiceIsRunning(newInputData);
                break;

            case SearchServiceState.Pending:
                NextState_ServiceIsRunning(newInputData);
                break;

            case SearchServiceState.ServiceSucceeded:
                NextState_ServiceIsRunning(newInputData);
                break;

            case SearchServiceState.ServiceFailed:
                NextState_ServiceIsRunning(newInputData);
                break;

            case SearchServiceState.ServiceIsRunning:
                NextState_ServiceIsRunning(newInputData);
                break;

            default:
                throw new InvalidOperationException($"Unexpected controller state: {_state}");
        }
    }

    #endregion

    #region Service request methods

    /// <summary>
    /// Bypasses the state machine: state, progress and cancellation are not touched, and exceptions
    /// propagate to the caller.
    /// </summary>
    public void RunServiceSynchronously()
    {
        var inputData = _controllerStrategy.GetInputData();
        TServiceOutputData serviceOutputData = _searchService.RequestSync(inputData);
        _controllerStrategy.SetSearchServiceResult(serviceOutputData);
    }

    /// <summary>
    /// async void: exceptions are caught inside, because an escaping one could not be observed by
    /// callers.
    /// </summary>
    private async void StartCalculation(TServiceInputData inputData)
    {
        _cancellationTokenSource = new CancellationTokenSource();
        // The local copy keeps this run's source after the field is replaced by a newer run or set
        // to null by cancellation.
        CancellationTokenSource localCancellationTokenSourceForRunningTask = _cancellationTokenSource;

        // This fix is used temporary to fix the exception:
        // System.ObjectDisposedException on consequence: 'System.AggregateException'
        // --- 'init'
        _notDisposedCancellationTokenSourceItems.Add(localCancellationTokenSourceForRunningTask);
        // --- 'end'

        var progress = new CancelableProgress<int>(OnProgressChanged);
        CancellationToken cancellationToken = _cancellationTokenSource.Token;
        try
        {
            var serviceTask = _searchService.RequestAsync(inputData, progress, cancellationToken);

            await serviceTask;

            try
            {
                // A cancelled run finishing late must not overwrite the state of a newer run.
                if (!cancellationToken.IsCancellationRequested)
                {
                    NextState_ServiceSucceeded(serviceTask.Result);
                }
            }
            catch (Exception serviceTaskException)
            {
                Console.WriteLine($"ControllerStateMachine -- {_searchService.GetType()} faulted: {serviceTaskException.Message}");
                _logger?.Fatal($"ControllerStateMachine -- {_searchService.GetType()} faulted: {serviceTaskException.Message}");
                _logger?.Fatal($"ControllerStateMachine -- {_searchService.GetType()} faulted: {serviceTaskException.StackTrace}");
                NextState_ServiceFailed();
            }
        }
        catch (Exception exc)
        {
            // Cancellation exceptions are expected when a run is superseded and are not reported
            // as failures.
            if (!cancellationToken.IsCancellationRequested)
            {
                Console.WriteLine($"ControllerStateMachine -- {_searchService.GetType()} faulted: {exc.Message}");
                _logger?.Fatal($"ControllerStateMachine -- {_searchService.GetType()} faulted: {exc.Message}");
                _logger?.Fatal($"ControllerStateMachine -- {_searchService.GetType()} faulted: {exc.StackTrace}");
                NextState_ServiceFailed();
            }
        }

        // This fix is used temporary to fix the exception:
        // System.ObjectDisposedException on consequence: 'System.AggregateException'
        // --- 'init'
        localCancellationTokenSourceForRunningTask.Dispose();
        // Removed after Dispose so that CancelPreviousStartedService no longer calls Cancel on
        // this source.
        _notDisposedCancellationTokenSourceItems.Remove(localCancellationTokenSourceForRunningTask);
        // --- 'end'
    }

    #endregion

    #region Event handlers

    private void OnInputChanged(object sender, EventArgs e)
    {
        StartCalculationIfNecessary();
    }


    /// <summary>
    /// Progress reports only update the UI while a search is running.
    /// </summary>
    private void OnProgressChanged(int actualProgress)
    {
        NextState_ServiceIsRunning(actualProgress);
    }

    public void Dispose()
    {
    }

    #endregion
}
