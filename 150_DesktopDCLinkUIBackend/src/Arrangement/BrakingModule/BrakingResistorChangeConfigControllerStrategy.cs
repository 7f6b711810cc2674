/*
 * Acts as the strategy behind the braking module's change-configuration state machine.
 * RaiseSelectionChanged stores the option and value the user picked and raises InputChanged.
 * GetInputData then builds a ChangeConfigurationInput from the module's context parameters, its
 * series id, its order numbers and that selection. State and result arrive through the
 * SetSearchService methods and are re-published as StateChanged and ResultChanged, which the
 * owning controller listens to.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class BrakingResistorChangeConfigControllerStrategy : IControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>
{
    private ChangeConfigurationResult _result;
    private SearchServiceState _state;

    private readonly IReadOnlyBrakingModule _brakingModule;
    private readonly CultureInfo _cultureInfo;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    /// <summary>
    /// Set by RaiseSelectionChanged and read by GetInputData. Being internal fields, they can also
    /// be written from elsewhere in the assembly.
    /// </summary>
    internal IOption Option;
    internal IOptionValue OptionValue;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public ChangeConfigurationResult Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Raises StateChanged on every assignment, including repeated identical states.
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

    public BrakingResistorChangeConfigControllerStrategy(IBrakingModule brakingModule, IDBAdapterForFreqConv dbAdapterForFreqConv, CultureInfo cultureInfo)
    {
        _brakingModule = brakingModule;
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _cultureInfo = cultureInfo;
    }

    #region Implementation of IControllerBase
    /// <summary>
    /// Has no event sources of its own; new input arrives only through RaiseSelectionChanged.
    /// </summary>
    public void RegisterForEvents() { }

    public void UnregisterFromEvents() { }

    /// <summary>
    /// With no module, the parameters and order numbers are null and a ConfigContext is still built
    /// from null. If the module is not in the database, SeriesID is added with a null value.
    /// </summary>
    public ChangeConfigurationInput GetInputData()
    {
        var moduleData = _dbAdapterForFreqConv.GetBrakingModuleDataById(_brakingModule?.GetModuleId());
        var seriesId = moduleData?.SeriesId;
        var parameters = _brakingModule?.GetBrakingModuleConfigContextParameters();
        parameters?.Add(ConfigContextList.SeriesID, seriesId);
        var configContext = new ConfigContext(parameters);
        var orderNumbers = _brakingModule?.GetOrderNumbersForConfiguration();
        return new ChangeConfigurationInput(configContext, orderNumbers, _cultureInfo, Option, OptionValue);
    }

    /// <summary>
    /// Inputs count as complete as soon as a module and an option exist. A null OptionValue, such
    /// as an id that was not found, still yields Done.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        if (_brakingModule == null || Option == null)
        {
            return ValidationState.Failed;
        }

        return ValidationState.Done;
    }
    #endregion

    #region Implementation of ISearchServiceController<ChangeConfigurationResult>
    public void SetSearchServiceState(SearchServiceState state) => State = state;

    /// <summary>
    /// Progress reports are ignored.
    /// </summary>
    public void SetSearchServiceProgress(int progress) {  }

    public void SetSearchServiceResult(ChangeConfigurationResult result) => Result = result;
    #endregion

    /// <summary>
    /// Both fields are set before InputChanged fires, so a listener that calls GetInputData sees
    /// the new selection.
    /// </summary>
    public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
        Option = affectedOption;
        OptionValue = changedOption;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
