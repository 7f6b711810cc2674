/*
 * Runs the option configuration for the motor of one linear axis. It pairs each of three
 * strategies (get, change and reset configuration) with the matching service in its own
 * ControllerStateMachine. It then relays the strategies' ResultChanged and StateChanged events as
 * its own, keeping the Config and State of whichever strategy fired last. Initialize must run
 * before any events are relayed, and Deinitialize undoes it. Selection changes and option resets
 * go straight to the change and reset strategies. Operational-data availability is asked of a
 * checker created for the axis id.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class LinearMotorOptionsController : ILinearMotorOptionsController
{
    #region Constructor

    /// <summary>
    /// Stores the dependencies and builds one state machine per service and strategy pair, each
    /// sharing the optional logger. No strategy event is subscribed here, so nothing reaches
    /// ResultChanged or StateChanged until Initialize is called.
    /// </summary>
    public LinearMotorOptionsController(IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService, IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
        IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService, IGetConfigurationControllerStrategy getConfigurationControllerStrategy,
        IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory,
        IChangeConfigurationControllerStrategy changeConfigurationControllerStrategy, IResetOptionsControllerStrategy resetOptionsControllerStrategy, IAxis axis,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory, ISizerLogger? logger)
    {
        GetConfigurationService = getConfigurationService;
        ChangeConfigurationService = changeConfigurationService;
        StartConfigurationService = startConfigurationService;
        GetConfigurationControllerStrategy = getConfigurationControllerStrategy;
        OpDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        ChangeConfigurationControllerStrategy = changeConfigurationControllerStrategy;
        ResetOptionsControllerStrategy = resetOptionsControllerStrategy;
        Axis = axis;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;

        //Initialization of StateMachines
        GetConfigurationStateMachine = new ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult>(
            GetConfigurationService, GetConfigurationControllerStrategy, logger);
        // The change machine drives ChangeConfigurationService through the change strategy. The
        // reset machine below drives StartConfigurationService through the reset strategy, so a
        // reset is carried out as a start-configuration run.
        ChangeConfigurationStateMachine = new ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult>(
            ChangeConfigurationService, ChangeConfigurationControllerStrategy, logger);
        ResetConfigurationStateMachine =
            new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(
                StartConfigurationService, ResetOptionsControllerStrategy, logger);
    }

    #endregion


    public IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfigurationService { get; }


    public IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ChangeConfigurationService { get; }

    public IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfigurationService { get; }

    public IGetConfigurationControllerStrategy GetConfigurationControllerStrategy { get; }

    /// <summary>
    /// Used only by IsOperationalDataAvailable, which asks it for a checker keyed by Axis.Id.
    /// </summary>
    public IOpDataAvailabilityCheckerFactory OpDataAvailabilityCheckerFactory { get; }
    public IChangeConfigurationControllerStrategy ChangeConfigurationControllerStrategy { get; }
    public IResetOptionsControllerStrategy ResetOptionsControllerStrategy { get; }
    public IAxis Axis { get; }
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    /// <summary>
    /// Created once in the constructor and kept for the controller's lifetime; Initialize and
    /// Deinitialize act on these same instances.
    /// </summary>
    private ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult>
        GetConfigurationStateMachine { get; }

    private ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult>
        ChangeConfigurationStateMachine { get; }

    private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>
        ResetConfigurationStateMachine { get; }

    #region IController

    /// <summary>
    /// Handlers are attached before the machines are initialized, so events raised while a machine
    /// initializes are already relayed. By C# event semantics, calling this twice without
    /// Deinitialize attaches each handler twice, and every event would then be relayed twice.
    /// </summary>
    public void Initialize()
    {
        GetConfigurationControllerStrategy.ResultChanged += OnServiceResultChanged;
        GetConfigurationControllerStrategy.StateChanged += OnServiceStateChanged;

        ChangeConfigurationControllerStrategy.ResultChanged += OnServiceResultChanged;
        ChangeConfigurationControllerStrategy.StateChanged += OnServiceStateChanged;

        ResetOptionsControllerStrategy.ResultChanged += OnServiceResultChanged;
        ResetOptionsControllerStrategy.StateChanged += OnServiceStateChanged;

        // When the motor's product is not confirmed in the database, the three machines are left
        // uninitialized, but the subscriptions above remain in place.
        if (IsAvailableInDatabase())
        {
            GetConfigurationStateMachine.Initialize();
            ChangeConfigurationStateMachine.Initialize();
            ResetConfigurationStateMachine.Initialize();
        }
    }

    /// <summary>
    /// Mirrors Initialize for all three strategies. It detaches both handlers and deinitializes
    /// each machine, whether or not Initialize initialized them.
    /// </summary>
    public void Deinitialize()
    {
        //Unsubscribe Strategy Events
        GetConfigurationControllerStrategy.ResultChanged -= OnServiceResultChanged;
        GetConfigurationControllerStrategy.StateChanged -= OnServiceStateChanged;
        GetConfigurationStateMachine.Deinitialize();

        ChangeConfigurationControllerStrategy.ResultChanged -= OnServiceResultChanged;
        ChangeConfigurationControllerStrategy.StateChanged -= OnServiceStateChanged;
        ChangeConfigurationStateMachine.Deinitialize();

        ResetOptionsControllerStrategy.ResultChanged -= OnServiceResultChanged;
        ResetOptionsControllerStrategy.StateChanged -= OnServiceStateChanged;
        ResetConfigurationStateMachine.Deinitialize();
    }

    #endregion

    #region OptionsController

    /// <summary>
    /// Holds the State of the strategy that last raised StateChanged, or Initial if the sender was
    /// none of the three.
    /// </summary>
    public SearchServiceState State { get; private set; }
    /// <summary>
    /// Null until a strategy reports a result. It also becomes null again when the reporting
    /// strategy's Result or its Configuration is null.
    /// </summary>
    public IConfiguration? Config { get; private set; }
    public event EventHandler? StateChanged;

    public event EventHandler? ResultChanged;


    public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
        ChangeConfigurationControllerStrategy.RaiseSelectionChanged(affectedOption, changedOption);
    }

    /// <summary>
    /// A null checker counts as data being available, so the method returns true whenever no
    /// checker is created for this axis.
    /// </summary>
    public bool IsOperationalDataAvailable()
    {
        var availabilityChecker = OpDataAvailabilityCheckerFactory.Create4Linear(Axis.Id);
        return availabilityChecker?.IsOperationalDataAvailable() ?? true;
    }

    public void ResetOptions()
    {
        ResetOptionsControllerStrategy.ResetOptions();
    }

    #endregion

    /// <summary>
    /// A null status, whether from a missing motor or a missing status, counts as available.
    /// Otherwise only ValidationResult.Ok passes. For example, if GetMotor returns null, dimStatus
    /// is null and the result is true.
    /// </summary>
    private bool IsAvailableInDatabase()
    {
        var dimStatus = Axis.GetMotor()?.GetDimensioningStatusProductAvailableInDataBase();

        return dimStatus == null || dimStatus == ValidationResult.Ok;
    }

    #region Private Eventhandling

    /// <summary>
    /// The sender is matched by reference against the three strategies. If the sender matches none
    /// of them, Config is left unchanged, but ResultChanged is still raised.
    /// </summary>
    private void OnServiceResultChanged(object? sender, EventArgs e)
    {
        if (sender == GetConfigurationControllerStrategy)
        {
            Config = GetConfigurationControllerStrategy.Result?.Configuration;
        }
        else if (sender == ChangeConfigurationControllerStrategy)
        {
            Config = ChangeConfigurationControllerStrategy.Result?.Configuration;
        }
        else if (sender == ResetOptionsControllerStrategy)
        {
            Config = ResetOptionsControllerStrategy.Result?.Configuration;
        }

        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnServiceStateChanged(object? sender, EventArgs e)
    {
        // Reset first so that a sender matching no strategy leaves State at Initial rather than a
        // stale value.
        State = SearchServiceState.Initial;

        if (sender == GetConfigurationControllerStrategy)
        {
            State = GetConfigurationControllerStrategy.State;
        }
        else if (sender == ChangeConfigurationControllerStrategy)
        {
            State = ChangeConfigurationControllerStrategy.State;
        }
        else if (sender == ResetOptionsControllerStrategy)
        {
            State = ResetOptionsControllerStrategy.State;
        }

        StateChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
