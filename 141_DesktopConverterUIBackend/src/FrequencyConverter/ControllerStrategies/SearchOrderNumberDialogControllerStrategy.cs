using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;
using Type = System.Type;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

/// <summary>
/// Implements the SearchOrderNumberDialogControllerStrategy class.
/// </summary>
/// <seealso cref="IControllerStrategy{TInput,TResult}" />
public class SearchOrderNumberDialogControllerStrategy : IControllerStrategy<
    FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>
{
    private readonly IAxis _axis;
    private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;
    private readonly CultureInfo _cultureInfo;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private IFrequencyConverter? _frequencyConverter;
    private string? _orderNumber;
    private IList<string>? _shortOptions;
    private FindFreqConvByOrderNumberResult? _result;

    /// <summary>
    /// Occurs when [state changed].
    /// </summary>
    public event EventHandler? StateChanged;

    /// <summary>
    /// Occurs when [progress changed].
    /// </summary>
    public event EventHandler? ProgressChanged;

    /// <summary>
    /// Occurs when [result changed].
    /// </summary>
    public event EventHandler? ResultChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="SearchOrderNumberDialogControllerStrategy"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="dbAdapterForPortfolio">The database adapter for portfolio.</param>
    /// <param name="configInputBuilderFactory">Factory for creating the input builder.</param>
    /// <param name="cultureInfo">The culture information.</param>
    public SearchOrderNumberDialogControllerStrategy(
        IAxis axis,
        IDBAdapterForPortfolioSelection dbAdapterForPortfolio,
        IConfigInputBuilderFactory configInputBuilderFactory,
        CultureInfo cultureInfo)
    {
        _axis = axis;
        _dbAdapterForPortfolio = dbAdapterForPortfolio;
        _configInputBuilderFactory = configInputBuilderFactory;
        _cultureInfo = cultureInfo;
    }

    /// <summary>
    /// Gets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public FindFreqConvByOrderNumberResult Result
    {
        get => _result!;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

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

    private int _progress;

    /// <summary>
    /// Gets the progress.
    /// </summary>
    /// <value>
    /// The progress.
    /// </value>
    public int Progress
    {
        get => _progress;
        private set
        {
            _progress = value;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Occurs when [input changed].
    /// </summary>
    public event EventHandler? InputChanged;

    /// <summary>
    /// Registers for events.
    /// </summary>
    public void RegisterForEvents()
    {
        var converter = _axis.GetFrequencyConverter();
        if (converter is not null)
        {
            // An absent converter leaves any earlier reference in place rather than clearing it.
            _frequencyConverter = converter;
        }
    }

    /// <summary>
    /// Unregisters from events.
    /// </summary>
    public void UnregisterFromEvents()
    {
        // Clearing the reference makes later base type selections do nothing until
        // RegisterForEvents runs again.
        _frequencyConverter = null;
    }

    /// <summary>
    /// Gets the input.
    /// </summary>
    /// <returns>
    /// The input.
    /// </returns>
    public FindFreqConvByOrderNumberInput GetInputData()
    {
        var selection = _axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
        // Null when no converter is registered; the search then runs without a pulse frequency.
        var pulseFrequency = _frequencyConverter?.GetSelectedPulseFrequency();
        var configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(_axis.Id, null, _cultureInfo);
        // SetOrderNumberAndShortOptionsToSearch must run first; otherwise null order number and
        // options are passed despite the null-forgiving operators.
        return new FindFreqConvByOrderNumberInput(_orderNumber!, _shortOptions!, selection, pulseFrequency, configInputBuilder, _cultureInfo);
    }

    /// <summary>
    /// Gets the state of inputs.
    /// </summary>
    /// <returns>
    /// The <see cref="ValidationState" />.
    /// </returns>
    public ValidationState GetStateOfInputs()
    {
        // Always Correct, so the search can start before an order number is set; it then runs with
        // null inputs.
        return ValidationState.Valid;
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
    /// Sets the search service progress.
    /// </summary>
    /// <param name="progress">Search service progress.</param>
    public void SetSearchServiceProgress(int progress)
    {
        Progress = progress;
    }

    /// <summary>
    /// Sets the search service result.
    /// </summary>
    /// <param name="result">Search service result.</param>
    public void SetSearchServiceResult(FindFreqConvByOrderNumberResult result)
    {
        Result = result;
    }

    /// <summary>
    /// Sets the order number and short options to search.
    /// </summary>
    /// <param name="orderNumber">Order number.</param>
    /// <param name="shortOptions">Short options.</param>
    public void SetOrderNumberAndShortOptionsToSearch(string orderNumber, IList<string> shortOptions)
    {
        _orderNumber = orderNumber;
        _shortOptions = shortOptions;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets the basetype and options depending on the current article.
    /// </summary>
    /// <param name="baseTypeData">The basetype data.</param>
    /// <param name="configuration">Configuration with options.</param>
    /// <param name="motorBasetypeInformation">optional: Motor information.</param>
    /// <param name="motorConfiguration">optional: Motor configuration.</param>
    /// <param name="adapterGearboxConfiguration">optional: Adapter gearbox configuration.</param>
    public void SetBaseTypeSolution(
        FreqConvBasetypeData baseTypeData,
        IConfiguration? configuration,
        MotorBasetypeInformation? motorBasetypeInformation = null,
        IConfiguration? motorConfiguration = null,
        IConfiguration? adapterGearboxConfiguration = null)
    {
        SetBaseTypeAndOptions(baseTypeData, configuration, motorBasetypeInformation, motorConfiguration, adapterGearboxConfiguration);
    }

    internal void SetBaseTypeAndOptions(
        FreqConvBasetypeData freqConvBaseTypeSolution,
        IConfiguration? freqConvConfiguration,
        MotorBasetypeInformation? motorBasetypeInformation = null,
        IConfiguration? motorConfiguration = null,
        IConfiguration? adapterGearboxConfiguration = null)
    {
        // The product id is rebuilt field by field from the base type data so it identifies the
        // selected variant, including its short options, cooling, protection and mains data.
        var basetypeProductId = new FreqConvProductId(
            freqConvBaseTypeSolution.OrderNumber,
            freqConvBaseTypeSolution.SeriesId,
            freqConvBaseTypeSolution.Series,
            freqConvBaseTypeSolution.ShortOptions,
            freqConvBaseTypeSolution.CoolingMethod,
            freqConvBaseTypeSolution.IpProtection,
            freqConvBaseTypeSolution.MainPhases,
            freqConvBaseTypeSolution.MainsFrequency,
            freqConvBaseTypeSolution.ReferenceVoltage);

        // A missing adapter or series name falls back to an empty short name instead of failing.
        var seriesShortName = _dbAdapterForPortfolio?.GetFreqConvSeriesShortName(freqConvBaseTypeSolution.SeriesId) ?? string.Empty;
        var basetypeInformation = new FreqConvBasetypeInformation(
            freqConvBaseTypeSolution.DataId,
            basetypeProductId,
            freqConvBaseTypeSolution.Series,
            freqConvBaseTypeSolution.MaxDcLinkVoltage,
            freqConvBaseTypeSolution.RatedCurrent.Value,
            freqConvBaseTypeSolution.MaxCurrent.Value,
            seriesShortName);

        // Without a registered converter the built information is discarded and nothing is
        // applied.
        if (_frequencyConverter is not null)
        {
            // Goes through the axis only when a motor is selected and motor data was supplied, so
            // the converter and the motor are updated together; otherwise only the converter's
            // base type and options change, and any motor or gearbox configuration passed in is
            // ignored.
            if (_axis.IsMotorSelected() && motorBasetypeInformation is not null)
            {
                _axis.SetFreqConvAndUpdateMotor(basetypeInformation, freqConvConfiguration, motorBasetypeInformation, motorConfiguration, adapterGearboxConfiguration);
            }
            else
            {
                _frequencyConverter.SetSelectedBaseTypeAndOptions(basetypeInformation, freqConvConfiguration);
            }
        }
    }
}
