using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Type = System.Type;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

/// <summary>
/// Implements the GetConfigurationControllerStrategy class.
/// </summary>
/// <seealso cref="IGetConfigurationControllerStrategy" />
public class GetConfigurationControllerStrategy : IGetConfigurationControllerStrategy, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IAxis _axis;
    private readonly CultureInfo _culture;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private IFrequencyConverter? _freqConv;
    /// <summary>
    /// Only the portfolio selection on the axis is observed here; converter-level notifications are
    /// registered separately because the converter may not exist yet.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications = [(int)AxisNotifications.FreqConvPortfolioSelected];
    private readonly HashSet<int> _converterNotifications =
    [
        (int)ConverterNotifications.ArticleInformationChanged,
        (int)ConverterNotifications.ConfigurationChanged
    ];
    private GetConfigurationResult? _result;

    /// <summary>
    /// Gets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public GetConfigurationResult Result
    {
        // The null-forgiving operator hides that this is null until the first
        // SetSearchServiceResult call; callers reading it earlier get null despite the
        // non-nullable type.
        get => _result!;
        private set
        {
            _result = value;
            // ResultChanged fires on every assignment, including when the same result is set
            // again.
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Occurs when [state changed].
    /// </summary>
    public event EventHandler? StateChanged;

    /// <summary>
    /// Occurs when [result changed].
    /// </summary>
    public event EventHandler? ResultChanged;

    /// <summary>
    /// Occurs when [input changed].
    /// </summary>
    public event EventHandler? InputChanged;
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
    /// Initializes a new instance of the <see cref="GetConfigurationControllerStrategy"/> class.
    /// </summary>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="axis">The axis.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="configInputBuilderFactory"> The config input builder factory.</param>
    public GetConfigurationControllerStrategy(IChangeObserver changeObserver, IAxis axis, CultureInfo culture, IConfigInputBuilderFactory configInputBuilderFactory)
    {
        _changeObserver = changeObserver;
        _axis = axis;
        _culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    /// <summary>
    /// Registers for events.
    /// </summary>
    public void RegisterForEvents()
    {
        // The axis registration comes first so a later portfolio selection still raises
        // InputChanged even when no converter exists at registration time.
        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        // The converter is captured at registration; a converter created afterwards is not
        // observed until RegisterForEvents runs again.
        _freqConv = _axis.GetFrequencyConverter();
        if (_freqConv is not null)
        {
            _changeObserver.Register(this, _freqConv.Id, _converterNotifications);
        }
    }

    /// <summary>
    /// Unregisters from events.
    /// </summary>
    public void UnregisterFromEvents()
    {
        // Removes every registration this instance made on the observer, both the axis one and the
        // converter one.
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Returns the data for the search service.
    /// </summary>
    /// <returns>The input.</returns>
    public GetConfigurationInput GetInputData()
    {
        // The builder is created fresh on every call, so each search sees the axis state at the
        // moment of the request.
        var configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(_axis.Id, null, _culture);
        var useCase = ConfigurationUseCase.Other;

        return new GetConfigurationInput(configInputBuilder, useCase);
    }

    /// <summary>
    /// Returns the state of all inputs needed for the search service.
    /// </summary>
    /// <returns>The input state.</returns>
    public ValidationState GetStateOfInputs()
    {
        // This search needs no user input, so its inputs are always reported as complete.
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
    /// <param name="progress">The progress.</param>
    public void SetSearchServiceProgress(int progress)
    {
        // This search service does not report progress.
    }

    /// <summary>
    /// Sets the search service result.
    /// </summary>
    /// <param name="result">The result.</param>
    public void SetSearchServiceResult(GetConfigurationResult result)
    {
        Result = result;
    }

    /// <summary>
    /// Notifies the that the specified notifications are occurred.
    /// </summary>
    /// <param name="notifications">The notifications.</param>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Every notification set, whatever it contains, is forwarded as a single InputChanged so
        // the search is requested again.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns the underlying type of the current instance.
    /// </summary>
    /// <returns>
    /// The underlying <see cref="T:System.Type" />.
    /// </returns>
    Type IChangeNotifiable.GetType()
    {
        // Explicit interface implementation that returns the runtime type of this instance rather
        // than the declared strategy type.
        return this.GetType();
    }
}
