/*
 * Collects the configuration option chosen in the UI and its new value, and builds the input for a
 * configuration change search from the frequency converter's config input builder.
 * RaiseSelectionChanged stores the selection and signals that the input changed. GetStateOfInputs
 * decides whether the search may run, and SetSearchServiceResult writes the returned configuration
 * into the held converter.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using System.Globalization;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

public class ChangeConfigurationControllerStrategy(IAxis axis, CultureInfo culture, IConfigInputBuilderFactory configInputBuilderFactory) : IChangeConfigurationControllerStrategy
{
    #region Fields

    private readonly IAxis _axis = axis;
    /// <summary>
    /// Taken from the axis at construction. RegisterForEvents replaces it only with a non-null
    /// converter, so an earlier one is kept if the axis has none at that moment.
    /// </summary>
    private IFrequencyConverter? _freqConv = axis.GetFrequencyConverter();
    private readonly CultureInfo _culture = culture;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;
    private ChangeConfigurationResult? _result;
    private SearchServiceState _state;

    #endregion

    #region Events

    public event EventHandler? StateChanged;
    public event EventHandler? ResultChanged;

    #endregion

    #region Properties

    public ChangeConfigurationResult? Result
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
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Selection set by RaiseSelectionChanged and read by GetInputData and GetStateOfInputs.
    /// </summary>
    internal IOption? Option;
    internal IOptionValue? OptionValue;

    #endregion

    #region IControllerStrategy

    public void RegisterForEvents()
    {
        IFrequencyConverter? freqConv = _axis.GetFrequencyConverter();
        if (freqConv is not null)
            _freqConv = freqConv;
    }

    /// <summary>
    /// Clearing the converter makes GetStateOfInputs return NotValid and stops later results from
    /// being saved.
    /// </summary>
    public void UnregisterFromEvents()
    {
       _freqConv = null;
    }

    public ChangeConfigurationInput GetInputData()
    {
        ConfigInput inputDataOrderNumbers = _configInputBuilderFactory
            .GetFreqConvInputBuilder(_axis.Id, null, _culture)
            .CreateConfigInput();

        // If the builder returns null, the context and order numbers are passed on as null instead
        // of throwing.
        return new ChangeConfigurationInput(inputDataOrderNumbers?.ConfigContext, inputDataOrderNumbers?.OrderNumbers, _culture, Option, OptionValue);
    }

    public ValidationState GetStateOfInputs()
    {
        // Requires a converter and an option. A value is needed only when the option renders a
        // control: an option with RenderType None is valid with a null OptionValue.
        if (_freqConv is null || Option is null || (Option.RenderType != RenderTypes.None && OptionValue is null))
            return ValidationState.NotValid;
        
        return ValidationState.Valid;
    }

    #endregion

    #region IChangeConfigurationControllerStrategy

    public event EventHandler? InputChanged;

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }
    
    public void SetSearchServiceProgress(int progress)
    {
    }
    
    /// <summary>
    /// The result is published before it is saved, and saving is skipped when the converter was
    /// cleared or the result is null.
    /// </summary>
    public void SetSearchServiceResult(ChangeConfigurationResult result)
    {
        Result = result;
        
        if (_freqConv is not null && result is not null)
            _freqConv.SaveConfiguration(result.Configuration);
    }

    /// <summary>
    /// Both fields are set before InputChanged fires, because listeners call GetInputData and
    /// GetStateOfInputs in response.
    /// </summary>
    public void RaiseSelectionChanged(IOption affectedOption, IOptionValue? changedOption)
    {
        Option = affectedOption;
        OptionValue = changedOption;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
