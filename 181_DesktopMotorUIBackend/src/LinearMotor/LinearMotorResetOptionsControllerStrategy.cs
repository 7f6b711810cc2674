/*
 * Reset strategy for the options of a linear motor. ResetOptions records order numbers from the
 * motor's selected base type and raises InputChanged. After that, GetInputData builds a
 * StartConfigurationInput with the Reset use case from the axis's linear dimensioning
 * specifications. When the service hands back a non-null result and a motor exists, the motor with
 * the returned configuration is written back to the axis. State and Result changes are raised as
 * events, which the options controller relays.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class LinearMotorResetOptionsControllerStrategy : IResetOptionsControllerStrategy
{
    /// <summary>
    /// Read from the axis once in the constructor, so a motor assigned to the axis later is not
    /// seen by this strategy.
    /// </summary>
    protected readonly IMotor? _motor;
    /// <summary>
    /// Set only by ResetOptions. GetInputData and GetStateOfInputs only test it for null, as the
    /// sign that a reset was requested.
    /// </summary>
    private IOrderNumbers? _orderNumbers;
    protected readonly IAxis? _axis;
    private readonly CultureInfo _culture;
    private SearchServiceState _state;
    private StartConfigurationResult? _result;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

    public event EventHandler? InputChanged;
    public event EventHandler? ResultChanged;
    public event EventHandler? StateChanged;

    /// <summary>
    /// The setter raises StateChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationResult? Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// If axis is null, _motor is null as well, and no configuration result will be saved.
    /// </summary>
    public LinearMotorResetOptionsControllerStrategy(IAxis? axis, IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
        _axis = axis;
        _culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
        _motor = _axis?.GetMotor();
    }

    /// <summary>
    /// Returns null until ResetOptions has run. After that it needs a non-null axis, because _axis!
    /// is dereferenced for its Id.
    /// </summary>
    public StartConfigurationInput? GetInputData()
    {
        if (_orderNumbers == null)
        {
            return null;
        }

        var serviceInputFactory = new ServiceInputReaderFromAdapter(_axis, _motor);

        var linearMotorDimSpecs = serviceInputFactory.ReadLinearDimensioningSpecifications();
        var configInput = _configInputBuilderFactory.CreateForLinearMotor(_axis!.Id, linearMotorDimSpecs, null, _culture);
        return new StartConfigurationInput(configInput, ConfigurationUseCase.Reset);
    }

    public ValidationState GetStateOfInputs()
    {
        if (_orderNumbers == null)
        {
            return ValidationState.Uninitialized;
        }

        return ValidationState.Valid;
    }
    
    public void RegisterForEvents()
    {
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    /// <summary>
    /// Result is assigned first, which raises ResultChanged. Listeners therefore see the result
    /// even when there is no motor, or when the result is null and nothing is saved.
    /// </summary>
    public void SetSearchServiceResult(StartConfigurationResult? result)
    {
        Result = result;
        if (_motor != null && result != null)
        {
            SaveConfigurationResults();
        }
    }

    /// <summary>
    /// Virtual so that a subclass can change how results are stored. It assumes _motor is non-null,
    /// which SetSearchServiceResult checks before calling. It also needs a non-null axis and
    /// Result, and writes the selected base type, load factors and returned configuration to the
    /// axis.
    /// </summary>
    protected virtual void SaveConfigurationResults()
    {
        var motorBasetypeInformation = new MotorBasetypeInformation(_motor.GetSelectedBaseTypeDataId(), _motor.GetSelectedBaseTypeOrderNumber(), _motor.GetSelectedBaseTypeProductFamily(),
            _motor.GetInverterMountingOfProduct(), new ManufacturerInfo(true, null), null);

        _axis.SetMotorWithOptions(motorBasetypeInformation, _motor.GetLoadFactorsForSimpleSelection(), Result!.Configuration);
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void UnregisterFromEvents()
    {
    }

    /// <summary>
    /// Requires a non-null motor. The selected base type order number fills both the first and
    /// third OrderNumbers slots. Raising InputChanged signals that GetInputData now returns input
    /// and that GetStateOfInputs reports Valid.
    /// </summary>
    public void ResetOptions()
    {
        var selectedOrder = _motor.GetSelectedBaseTypeOrderNumber();
        _orderNumbers = new OrderNumbers(selectedOrder, null, selectedOrder);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
