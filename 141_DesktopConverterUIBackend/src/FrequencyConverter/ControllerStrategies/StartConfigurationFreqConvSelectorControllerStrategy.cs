/*
 * Strategy that prepares the input for a frequency-converter start configuration from a chosen
 * base type, and republishes the search service's state and result as events. StartCalc stores the
 * base type and raises InputChanged. A listener can then call GetInputData, which builds a
 * frequency-converter config input builder from the axis id, the stored base type and the culture.
 * The search service reports back through SetSearchServiceState and SetSearchServiceResult, which
 * raise StateChanged and ResultChanged.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

public class StartConfigurationFreqConvSelectorControllerStrategy : IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    private readonly IAxis _axis;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly CultureInfo _culture;
    private StartConfigurationResult _result;
    private SearchServiceState _state;
    private FreqConvBasetypeData _freqConvBaseTypeInfo;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public SearchServiceState StartConfigurationFreqConvSelectorState
    {
        get => _state;
        // Raises StateChanged on every assignment, even when the state is unchanged.
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationResult StartConfigurationFreqConvSelectorResult
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationFreqConvSelectorControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
        _axis = axis;
        _culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    public void RegisterForEvents() { }

    public void UnregisterFromEvents() { }

    public StartConfigurationInput GetInputData()
    {
        // The base type is whatever the last StartCalc stored, or null if StartCalc has not run or
        // was given another type.
        var configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder4StartConfig(_axis.Id, null, _freqConvBaseTypeInfo, _culture);
        var startConfigurationInput = new StartConfigurationInput(configInputBuilder: configInputBuilder, useCase: ConfigurationUseCase.Other);
        return startConfigurationInput;
    }

    public ValidationState GetStateOfInputs()
    {
        // Inputs always count as valid, so no check here blocks a calculation.
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        StartConfigurationFreqConvSelectorState = state;
    }

    public void SetSearchServiceProgress(int progress) { }

    public void SetSearchServiceResult(StartConfigurationResult result)
    {
        StartConfigurationFreqConvSelectorResult = result;
    }

    public void StartCalc<T>(T baseType)
    {
        // A baseType of any type other than FreqConvBasetypeData becomes null here, and
        // InputChanged is raised either way.
        _freqConvBaseTypeInfo = baseType as FreqConvBasetypeData;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
