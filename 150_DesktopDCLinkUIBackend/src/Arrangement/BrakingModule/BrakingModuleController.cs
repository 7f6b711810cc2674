/*
 * Wraps three configuration services for one braking module, each in a ControllerStateMachine
 * paired with a strategy that builds its input and receives its result. Call Initialize first: it
 * subscribes to the strategies' ResultChanged events and starts the machines. A get-configuration
 * result is kept in _configuration and forwarded to the resistor-config-data strategy, whose
 * result is published through GetModuleConfigDataResult. ResistorSelectionIsChanged looks up the
 * braking-resistor option in _configuration and pushes it to the change strategy. The change
 * result replaces _configuration, and the selected resistor is written back to the braking module.
 * StoreBrakingModule and GetModuleValidationResult work directly on the DC link.
 */
using System;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public sealed class BrakingModuleController : IController, IDisposable
{
    #region Fields

    private readonly IDCLink _dcLink;
    private readonly IBrakingModule _brakingModule;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    private readonly ISizerGlobalization _globalization;

    /// <summary>
    /// The strategies are kept as fields so their ResultChanged events can be detached in
    /// Deinitialize, and so ResistorSelectionIsChanged can push a new selection into the change
    /// strategy.
    /// </summary>
    private readonly GetBrakingResistorConfigDataControllerStrategy _getBrakingResistorConfigDataControllerStrategy;
    private readonly BrakingResistorGetConfigControllerStrategy _getConfigurationControllerStrategy;
    private readonly BrakingResistorChangeConfigControllerStrategy _changeConfigurationControllerStrategy;

    private readonly ControllerStateMachine<ISS_GetBrakingResistorConfigData, GetBrakingResistorConfigDataInput, GetBrakingResistorConfigDataResult> _getResistorConfigServiceStateMachine;
    private readonly ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult> _getConfigurationStateMachine;
    private readonly ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> _changeConfigurationStateMachine;

    private GetBrakingResistorConfigDataResult _getModuleConfigDataResult;
    /// <summary>
    /// Holds the latest configuration from either the get or the change result. It stays null until
    /// the first get result arrives, and until then GetBrakingResistorOption finds nothing.
    /// </summary>
    private IConfiguration _configuration;

    /// <summary>
    /// Compared against IOption.OptionId to find the resistor choice among all option collections.
    /// </summary>
    private const string BrakingResistorOptionId = "BrakingResistor";

    #endregion Fields

    #region Properties

    public GetBrakingResistorConfigDataResult GetModuleConfigDataResult
    {
        get => _getModuleConfigDataResult;
        // Raises GetModuleConfigResultChanged on every assignment, even when the new value equals
        // the old one.
        set
        {
            _getModuleConfigDataResult = value;
            GetModuleConfigResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Events

    public event EventHandler GetModuleConfigResultChanged;

    #endregion

    #region Constructor

    public BrakingModuleController(IDCLink dcLink, IBrakingModule brakingModule,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
        IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
        ISS_GetBrakingResistorConfigData getBrakingResistorConfigDataService, IDBAdapterForFreqConv dbAdapterForFreqConv,
        ISizerGlobalization globalization, ISizerLogger logger)
    {
        _dcLink = dcLink;
        _brakingModule = brakingModule;
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _globalization = globalization;

        _getBrakingResistorConfigDataControllerStrategy = new GetBrakingResistorConfigDataControllerStrategy();

        _getResistorConfigServiceStateMachine = new ControllerStateMachine<ISS_GetBrakingResistorConfigData, GetBrakingResistorConfigDataInput, GetBrakingResistorConfigDataResult>
                                                (
                                                    getBrakingResistorConfigDataService,
                                                    _getBrakingResistorConfigDataControllerStrategy,
                                                    logger
                                                );

        // The culture is read once here, so a culture change after construction does not reach
        // this strategy or the change strategy below.
        _getConfigurationControllerStrategy = new BrakingResistorGetConfigControllerStrategy(_brakingModule,
            _globalization.GetCurrentCulture());

        _getConfigurationStateMachine = new ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult>
                                        (
                                            getConfigurationService,
                                            _getConfigurationControllerStrategy,
                                            logger
                                        );

        _changeConfigurationControllerStrategy = new BrakingResistorChangeConfigControllerStrategy(_brakingModule,
            _dbAdapterForFreqConv, _globalization.GetCurrentCulture());

        _changeConfigurationStateMachine =
            new ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput,
                ChangeConfigurationResult>(changeConfigurationService, _changeConfigurationControllerStrategy, logger);
    }

    #endregion

    #region IController interface and helpers

    /// <summary>
    /// The handlers are attached before the state machines start, so a result raised while they
    /// initialize already reaches this controller.
    /// </summary>
    public void Initialize()
    {
        _getConfigurationControllerStrategy.ResultChanged += GetConfigurationControllerStrategyResultChanged;
        _getBrakingResistorConfigDataControllerStrategy.ResultChanged += GetBrakingModuleConfigDataControllerStrategyResultChanged;
        _changeConfigurationControllerStrategy.ResultChanged += ChangeConfigurationControllerStrategyResultChanged;

        _getConfigurationStateMachine.Initialize();
        _changeConfigurationStateMachine.Initialize();
        _getResistorConfigServiceStateMachine.Initialize();
    }

    /// <summary>
    /// Mirrors Initialize but does not dispose anything; Dispose releases the state machines
    /// separately.
    /// </summary>
    public void Deinitialize()
    {
        _getConfigurationControllerStrategy.ResultChanged -= GetConfigurationControllerStrategyResultChanged;
        _getBrakingResistorConfigDataControllerStrategy.ResultChanged -= GetBrakingModuleConfigDataControllerStrategyResultChanged;
        _changeConfigurationControllerStrategy.ResultChanged -= ChangeConfigurationControllerStrategyResultChanged;

        _getConfigurationStateMachine.Deinitialize();
        _changeConfigurationStateMachine.Deinitialize();
        _getResistorConfigServiceStateMachine.Deinitialize();
    }

    /// <summary>
    /// Returns early if the DC link already holds a module with this device Id and this module id,
    /// because nothing has changed. An empty moduleId removes the current module. Otherwise the
    /// module is created with the existing device Id, and its name is kept or falls back to a
    /// translated default. The moduleId must be known to the database adapter, because its data is
    /// used without a null check.
    /// </summary>
    public void StoreBrakingModule(string moduleId, TypeOfConstruction constructionType)
    {
        if (_dcLink.GetBrakingModules().FirstOrDefault(x => x.Id == _brakingModule?.Id && x.GetModuleId() == moduleId) != null)
        {
            return;
        }

        if (string.IsNullOrEmpty(moduleId))
        {
            _dcLink.RemoveBrakingModule(_brakingModule?.Id);
            return;
        }

        var moduleData = _dbAdapterForFreqConv.GetBrakingModuleDataById(moduleId);

        var brakingModuleName = _brakingModule?.GetName();
        if (string.IsNullOrEmpty(brakingModuleName))
        {
            brakingModuleName = _globalization.GetTranslatedText("ID_DcLink_RegenerativePower_DefaultBrakingModuleName",
                _globalization.GetCurrentCulture(), true);
        }

        _dcLink.CreateBrakingModule(moduleData.OrderNumber, moduleId, constructionType, brakingModuleName, _brakingModule?.Id);
    }

    /// <summary>
    /// Returns Ok when the DC link, the module or the validation list is missing, or when no entry
    /// matches this module's Id. Otherwise it returns the first matching entry's result. For
    /// example, entries for devices A and B with module Id B give B's result.
    /// </summary>
    public ValidationResult GetModuleValidationResult()
    {
        var results = _dcLink?.GetBrakingResistorValidation()?.BrakingModuleValidationResults;
        if (_dcLink == null || _brakingModule == null || results == null || results.All(x => x.ModuleDeviceId != _brakingModule.Id))
        {
            return ValidationResult.Ok;
        }

        return _dcLink.GetBrakingResistorValidation().BrakingModuleValidationResults
            .FirstOrDefault(x => x.ModuleDeviceId == _brakingModule.Id)?.ValidationResult ?? ValidationResult.Ok;
    }
    #endregion

    /// <summary>
    /// If the id matches no option value, null is passed as the value. If no configuration is
    /// loaded yet, the option is also null, and the change strategy then reports its inputs as
    /// Failed.
    /// </summary>
    public void ResistorSelectionIsChanged(string id)
    {
        var option = GetBrakingResistorOption();
        var optionValue = option?.OptionValueList.FirstOrDefault(x => x.Id == id);
        _changeConfigurationControllerStrategy.RaiseSelectionChanged(option, optionValue);
    }

    public void SetName(string name) => _brakingModule?.SetName(name);

    public string GetName() => _brakingModule?.GetName();

    #region Handle Changes

    /// <summary>
    /// Replaces the stored configuration so that later selections look up options in the changed
    /// configuration.
    /// </summary>
    private void ChangeConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
    {
        _configuration = _changeConfigurationControllerStrategy.Result.Configuration;
        StoreBrakingResistorSelection();
    }

    /// <summary>
    /// Reads the resistor id from the configuration consequences and writes the configuration to
    /// the module only when that id differs. For example, a module already on R1 with consequence
    /// R1 is left untouched.
    /// </summary>
    private void StoreBrakingResistorSelection()
    {
        var selectedResistorId =
            CommonConfigurationConsequenceFunctions.GetStringLimit(_configuration?.ConfigConsequence, ConfigurationConsequenceList.BrakingResistorID);
        if (_brakingModule?.GetBrakingResistorId() == selectedResistorId)
        {
            return;
        }

        _brakingModule?.SetBrakingResistor(_configuration);
    }

    private void GetBrakingModuleConfigDataControllerStrategyResultChanged(object sender, EventArgs e)
    {
        GetModuleConfigDataResult = _getBrakingResistorConfigDataControllerStrategy.DataResult;
    }

    /// <summary>
    /// The null-conditional chain means a missing result passes a null configuration on to the
    /// config-data strategy.
    /// </summary>
    private void GetConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
    {
        _configuration = _getConfigurationControllerStrategy?.Result?.Configuration;
        _getBrakingResistorConfigDataControllerStrategy.RaiseConfigurationChanged(_configuration);
    }

    #endregion Handle Changes

    #region Helper

    /// <summary>
    /// Flattens every option collection and takes the first option whose id is "BrakingResistor".
    /// The result is null when there is no configuration or no such option.
    /// </summary>
    private IOption GetBrakingResistorOption() => _configuration?.OptionCollectionList.SelectMany(x => x.OptionList)
        .FirstOrDefault(x => x.OptionId == BrakingResistorOptionId);

    /// <summary>
    /// Disposes only the state machines; the event subscriptions are removed by Deinitialize.
    /// </summary>
    public void Dispose()
    {
        _getResistorConfigServiceStateMachine?.Dispose();
        _getConfigurationStateMachine?.Dispose();
        _changeConfigurationStateMachine?.Dispose();
    }

    #endregion
}
