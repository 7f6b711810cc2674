using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Type = System.Type;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

/// <summary>
/// Implements the ResetOptionsControllerStrategy class.
/// </summary>
/// <seealso cref="IResetOptionsControllerStrategy" />
public class ResetOptionsControllerStrategy : IResetOptionsControllerStrategy
{
    /// <summary>
    /// Captured once in the constructor; a converter added to the axis later is not seen by this
    /// instance.
    /// </summary>
    private IFrequencyConverter? _freqConv;
    /// <summary>
    /// Stays null until ResetOptions runs; while null, the inputs are Incomplete and GetInputData
    /// returns null, so no search is started.
    /// </summary>
    private IOrderNumbers? _orderNumbers;
    private readonly IAxis _axis;
    private readonly CultureInfo _culture;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

    /// <summary>
    /// Gets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public StartConfigurationResult? Result { get; private set; }

    /// <summary>
    /// Occurs when [input changed].
    /// </summary>
    public event EventHandler? InputChanged;

    /// <summary>
    /// Occurs when [result changed].
    /// </summary>
    public event EventHandler? ResultChanged;

    /// <summary>
    /// Occurs when [state changed].
    /// </summary>
    public event EventHandler? StateChanged;
    private SearchServiceState _state;

    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <value>
    /// The state.
    /// </value>
    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ResetOptionsControllerStrategy"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="configInputBuilderFactory"> The config input builder factory.</param>
    public ResetOptionsControllerStrategy(IAxis axis, CultureInfo culture, IConfigInputBuilderFactory configInputBuilderFactory)
    {
        _axis = axis;
        _culture = culture;
        // Can be null here; ResetOptions then throws on the null-forgiving access, and
        // SetSearchServiceResult saves nothing.
        _freqConv = _axis.GetFrequencyConverter();
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    /// <summary>
    /// Returns the data for the search service.
    /// </summary>
    /// <returns>The input.</returns>
    public StartConfigurationInput? GetInputData()
    {
        if (_orderNumbers is null)
        {
            return null;
        }

        var configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(_axis.Id, _orderNumbers, null, _culture);
        // The builder starts from the base-type order numbers that ResetOptions prepared.
        return new StartConfigurationInput( configInputBuilder, ConfigurationUseCase.Reset);
    }

    /// <summary>
    /// Returns the state of all inputs needed for the search service.
    /// </summary>
    /// <returns>The input state.</returns>
    public ValidationState GetStateOfInputs()
    {
        return _orderNumbers is null ? ValidationState.InputMissing : ValidationState.Valid;
    }

    /// <summary>
    /// Registers for events.
    /// </summary>
    public void RegisterForEvents()
    {
        // Not Implemented
    }

    /// <summary>
    /// Sets the search service progress.
    /// </summary>
    /// <param name="progress">The progress.</param>
    public void SetSearchServiceProgress(int progress)
    {
        // Not Implemented
    }

    /// <summary>
    /// Sets the search service result.
    /// </summary>
    /// <param name="result">The result.</param>
    public void SetSearchServiceResult(StartConfigurationResult result)
    {
        // Result is stored even when it cannot be saved, but ResultChanged is raised only after a
        // successful save.
        Result = result;
        if (_freqConv is null || result is null)
        {
            return;
        }

        // The configuration is saved before ResultChanged fires, so listeners see the converter
        // already updated.
        _freqConv.SaveConfiguration(result.Configuration);
        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets the state of the search service.
    /// </summary>
    /// <param name="state">The state.</param>
    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    /// <summary>
    /// Unregisters from events.
    /// </summary>
    public void UnregisterFromEvents()
    {
        // Not Implemented
    }

    /// <summary>
    /// Resets options to the currently selected basetype.
    /// </summary>
    public void ResetOptions()
    {
        // Requires a converter on the axis; without one the null-forgiving access throws a
        // NullReferenceException.
        var orderNr = _freqConv!.GetSelectedBaseTypeOrderNumber();
        // The same order number fills the first and third positions, with the middle one left
        // null.
        _orderNumbers = new OrderNumbers(orderNr, null, orderNr);

        // Raising InputChanged lets the controller start the search now that the inputs are
        // Correct.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
