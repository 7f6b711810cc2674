/*
 * Holds a converter order number chosen by the caller and turns it into input for a configuration
 * search service, reporting state and result changes through events. StartCalc stores the order
 * number and raises InputChanged. GetStateOfInputs checks the number and the motor, and
 * GetInputData then builds the input from axis, motor, factory and culture. SetSearchServiceState
 * and SetSearchServiceResult feed the service's progress back into State and Result, whose setters
 * raise the matching events.
 */
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem.GetConfigurationController;

public class DriveSystemConverterGetConfigurationControllerStrategy : Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<GetConfigurationInput, GetConfigurationResult>
{
    private GetConfigurationResult _result;
    private SearchServiceState _state;
    /// <summary>
    /// Null until StartCalc runs; while it is null, GetStateOfInputs reports NotValid.
    /// </summary>
    private string? _converterOrdernumber;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private IAxis? Axis { get; }
    private CultureInfo Culture { get; }
    private IMotor? Motor => Axis?.GetMotor();
    public event EventHandler? InputChanged;
    public event EventHandler? ResultChanged;
    public event EventHandler? StateChanged;

    /// <summary>
    /// The setter raises ResultChanged on every assignment, even when the value is null or
    /// unchanged.
    /// </summary>
    public GetConfigurationResult Result
    {
        get => _result;
        private set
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

    public DriveSystemConverterGetConfigurationControllerStrategy(IAxis? axis, IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
        Axis = axis;
        Culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
        // The motor is read from the axis on each access, so a motor replaced later is seen.
    }

    public void RegisterForEvents() { }

    public void UnregisterFromEvents() { }

    public GetConfigurationInput GetInputData()
    {
        // The null-forgiving operators rely on GetStateOfInputs having returned Valid: Motor is
        // null whenever Axis is null, so Valid means both are set.
        var factory = new GetDriveSystemConfigurationInputFactory(Axis!, Motor!, _configInputBuilderFactory, Culture);
        return factory.GetDriveSystemConverterInputData(_converterOrdernumber);
    }

    public ValidationState GetStateOfInputs()
    {
        if (Motor == null
            || _converterOrdernumber == null)
        {
            return ValidationState.NotValid;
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

    public void SetSearchServiceResult(GetConfigurationResult? result)
    {
        Result = result;
    }

    /// <summary>
    /// Single requires exactly one string among args, so StartCalc(option, "X") stores "X". Passing
    /// no string or two strings throws InvalidOperationException before InputChanged is raised.
    /// </summary>
    public void StartCalc(params object[] args)
    {
        var optionValueSelection = args.Single(x => x is string) as string;
        _converterOrdernumber = optionValueSelection;

        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
