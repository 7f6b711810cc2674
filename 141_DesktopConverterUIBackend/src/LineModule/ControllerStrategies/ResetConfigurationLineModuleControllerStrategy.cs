/*
 * Resets a line module's configuration to its selected base type. ResetOptions captures the
 * base-type order number and raises InputChanged; until it has run, GetStateOfInputs reports
 * NotValid. GetInputData then builds a StartConfigurationInput for the Reset use case.
 * SetSearchServiceResult stores the result and saves its configuration on the line module. Search
 * state updates are exposed through State, while progress updates are dropped.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using System;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using System.Globalization;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

public class ResetConfigurationLineModuleControllerStrategy : IResetOptionsControllerStrategy,
    IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    private readonly CultureInfo _culture;
    private readonly ILineModule _lineModule;
    private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;

    private SearchServiceState _state;
    /// <summary>
    /// This stays null until ResetOptions runs, and it decides whether the inputs count as valid.
    /// </summary>
    private IOrderNumbers _orderNumbers;
    private StartConfigurationResult _result;

    public event EventHandler ResultChanged;
    public event EventHandler StateChanged;
    public event EventHandler InputChanged;

    public SearchServiceState State
    {
        get => _state;
        private set
        {
            // Every assignment raises StateChanged, even when the state is unchanged.
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationResult Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    public ResetConfigurationLineModuleControllerStrategy(ILineModule lineModule,
        ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, CultureInfo cultureInfo)
    {
        _lineModule = lineModule;
        _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
        _culture = cultureInfo;
    }

    /// <summary>
    /// No event subscriptions are kept. A new input is signalled only by ResetOptions raising
    /// InputChanged.
    /// </summary>
    public void RegisterForEvents()
    {
    }

    public void UnregisterFromEvents()
    {
    }

    public StartConfigurationInput GetInputData()
    {
        // The builder starts from the base-type order numbers that ResetOptions prepared, with the
        // culture given at construction.
        return new StartConfigurationInput(_lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(_lineModule.Id, _orderNumbers, null, _culture), ConfigurationUseCase.Reset);
    }

    public ValidationState GetStateOfInputs()
    {
        return _orderNumbers is not null ? ValidationState.Valid : ValidationState.NotValid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(StartConfigurationResult result)
    {
        // The result is stored and ResultChanged is raised even when it is null. The configuration
        // is saved only when both the line module and the result are present.
        Result = result;

        if (_lineModule is not null && result is not null)
        {
            _lineModule.SaveConfiguration(result.Configuration);
        }
    }

    public void ResetOptions()
    {
        var basetypeId = _lineModule.GetSelectedBaseTypeOrderNumber();

        // The base-type number fills both the first and the third position, with null in between.
        _orderNumbers = new OrderNumbers(basetypeId, null, basetypeId);

        // Listeners can now re-read GetStateOfInputs, which reports Valid from this point on.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
