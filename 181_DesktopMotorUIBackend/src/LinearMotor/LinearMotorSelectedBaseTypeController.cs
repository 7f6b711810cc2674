/*
 * Tracks the linear motor base type selected on an axis and the state of loading its details. The
 * constructor gets a details strategy and its state machine from a factory and creates a separate
 * controller for the selected motor's factors. Initialize subscribes to the strategy's result
 * changes and starts both the state machine and the factors controller, and Deinitialize undoes
 * the same three steps. Each result change sets IsPending and ErrorOccurred from the strategy's
 * service state and then raises MotorSelectionChanged.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// LinearMotorSelectedBaseTypeController
/// </summary>
public class
    LinearMotorSelectedBaseTypeController :
    ILinearMotorSelectedBaseTypeController
{
    /// <inheritdoc/>
    public event EventHandler? MotorSelectionChanged;

    /// <inheritdoc/>
    public IAxis Axis { get; }

    /// <inheritdoc />
    public bool IsMotorBaseTypeSelected => Axis?.GetMotor()?.GetSelectedBaseTypeDataId() != null;

    /// <inheritdoc />
    public ISelectedLinearMotorFactorsController SelectedMotorFactorsController { get; }

    /// <inheritdoc />
    public bool IsMotorSimpleSelection => Axis.GetLoadAdapter().Load4Dimensioning == null;

    /// <inheritdoc/>
    public bool IsPending { get; set; }

    /// <inheritdoc/>
    public bool ErrorOccurred { get; set; }

    /// <inheritdoc/>
    public GetLinearMotorDetailsResult? GetLinearMotorDetailsResult => ControllerStrategy.ServiceResult;
        
    private ILinearMotorDetailsControllerStrategy ControllerStrategy { get; }

    private IControllerStateMachine ControllerStateMachine { get; }

    /// <inheritdoc/>
    public LinearMotorSelectedBaseTypeController(
        IAxis axis,
        IChangeObserver changeObserver,
        ILinearMotorDetailsControllerStrategyFactory linearMotorDetailsControllerStrategyFactory,
        IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult> getForceFactorService,
        IConverterDataProviderFactory converterDataProviderFactory,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory)
    {
        // Only the strategy factory is checked, since it is called right away.
        ArgumentNullException.ThrowIfNull(linearMotorDetailsControllerStrategyFactory, nameof(linearMotorDetailsControllerStrategyFactory));
            
        // The factory returns the strategy and its state machine as one pair, with both boolean
        // arguments passed as true.
        Axis = axis;
        (ControllerStrategy, ControllerStateMachine) = linearMotorDetailsControllerStrategyFactory.Create(axis, changeObserver, true, true);
        // The factors controller gets its own dependencies and is started and stopped together
        // with this controller.
        SelectedMotorFactorsController = new SelectedLinearMotorFactorsController(axis, changeObserver, getForceFactorService, converterDataProviderFactory, configurationResultsProviderFactory);
    }

    /// <inheritdoc />
    public void Initialize()
    {
        ControllerStrategy.ResultChanged += OnServiceResultChanged;
        // Subscribing before the state machine starts means a result raised during its start still
        // reaches OnServiceResultChanged.
        ControllerStateMachine.Initialize();
        SelectedMotorFactorsController.Initialize();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        ControllerStrategy.ResultChanged -= OnServiceResultChanged;
        ControllerStateMachine.Deinitialize();
        SelectedMotorFactorsController.Deinitialize();
    }
        
    private void OnServiceResultChanged(object? sender, EventArgs e)
    {
        var state = ControllerStrategy.ServiceState;
        // Any state other than succeeded or failed counts as pending; for example ServiceFailed
        // gives IsPending false and ErrorOccurred true, and ServiceSucceeded gives both false.
        IsPending = state != SearchServiceState.ServiceSucceeded && state != SearchServiceState.ServiceFailed;
        ErrorOccurred = state == SearchServiceState.ServiceFailed;
            
        // Listeners read IsPending, ErrorOccurred and GetLinearMotorDetailsResult after this
        // event, so the two flags are set first.
        MotorSelectionChanged?.Invoke(this, new EventArgs());
    }

    /// <inheritdoc/>
    public void DeleteSelectedBaseType()
    {
        // Removes the motor from the axis itself; IsMotorBaseTypeSelected reads the axis and so
        // changes with it.
        Axis.DeleteSelectedMotor();
    }

    /// <inheritdoc/>
    public ISelectedLinearMotorFactorsController GetSelectedMotorFactorsController()
    {
        return SelectedMotorFactorsController;
    }
}
