/*
 * Motor-side strategy for reading a drive system configuration. GetInputData builds its input
 * through GetDriveSystemConfigurationInputFactory from the axis, the axis's current motor, the
 * builder factory and the culture. StartCalc marks the inputs as calculable and raises
 * InputChanged. Results and states come back through SetSearchServiceResult and
 * SetSearchServiceState, which raise ResultChanged and StateChanged.
 */
namespace Desktop.Motor.UI.Backend.DriveSystem.GetConfigurationController;

using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using GetConfigurationInput = Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System.Globalization;

/// <summary>
/// The motor is read from the axis on each access, so a motor created or replaced later is seen by
/// this instance.
/// </summary>
public class DriveSystemMotorGetConfigurationControllerStrategy(
    IAxis axis,
    IConfigInputBuilderFactory configInputBuilderFactory,
    CultureInfo culture
) : Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<GetConfigurationInput, GetConfigurationResult>
{
    private IAxis Axis { get; } = axis;

    private CultureInfo Culture { get; } = culture;

    private IMotor Motor => Axis.GetMotor();

    public event EventHandler? ResultChanged;

    public event EventHandler? StateChanged;

    public event EventHandler? InputChanged;

    /// <summary>
    /// These setters raise their event on every assignment, even when the value is unchanged,
    /// unlike the controller's State.
    /// </summary>
    public GetConfigurationResult? Result
    {
        get => _result;
        set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public SearchServiceState State
    {
        get => _state;
        set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private GetConfigurationResult? _result;

    private SearchServiceState _state;

    /// <summary>
    /// Set by StartCalc and never cleared in this class. After the first call, only a missing motor
    /// makes GetStateOfInputs return Uninitialized.
    /// </summary>
    private bool _isCalculable;

    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;

    public void RegisterForEvents()
    {
    }

    public void UnregisterFromEvents()
    {
    }

    public GetConfigurationInput GetInputData()
    {
        // ReSharper disable once BadSemicolonSpace
        GetDriveSystemConfigurationInputFactory getConfigInputFactory = new(Axis, Motor, _configInputBuilderFactory, Culture);
        // A new input factory is built on each call, so it uses the motor the axis holds at that
        // moment.
        return getConfigInputFactory.GetDriveSystemMotorInputData();
    }

    public ValidationState GetStateOfInputs()
    {
        if (Motor == null || !_isCalculable)
        {
            return ValidationState.Uninitialized;
        }
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetConfigurationResult result)
    {
        Result = result;
    }

    /// <summary>
    /// The arguments are not used; the call only enables calculation and signals that the input
    /// changed.
    /// </summary>
    public void StartCalc(params object[] args)
    {
        _isCalculable = true;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
