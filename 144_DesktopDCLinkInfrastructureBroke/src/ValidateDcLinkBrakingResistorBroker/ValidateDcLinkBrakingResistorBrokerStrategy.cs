/*
 * Supplies one DC link's data to the braking-resistor validation and stores the outcome back on
 * that link. RegisterForEvents uses DcLinkRegistrationHelper to subscribe to notifications for the
 * link itself, for each of its braking modules and for each of its line modules. Notify answers
 * any notification by raising InputChanged. GetInputData collects braking module ids,
 * primary-product order numbers of the line and motor modules, the line voltage and the power
 * suitability data into one input object. Validation states and results are written to, and
 * deleted from, the DC link through its braking-resistor methods.
 */
namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkBrakingResistorBroker;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Commons;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainServices;

public class ValidateDcLinkBrakingResistorBrokerStrategy : IBrokerStrategy<ValidateDcLinkBrakingResistorInput, ValidateDcLinkBrakingResistorResult>, IChangeNotifiable
{
    public event EventHandler? InputChanged;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
    private readonly IDCLink _dcLink;
    private readonly IReadOnlyProject _project;
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
    private readonly DcLinkRegistrationHelper _registrationHelper;
    
    /// <summary>
    /// Notification numbers watched on the DC link itself; every Notify call raises InputChanged,
    /// whichever number arrived.
    /// </summary>
    private readonly HashSet<int> _dcLinkNotifications = new()
    {
        80021,
        80022,
        80032,
        80004,
        80011,
        80025,
        80027,
        80026
    };
    
    /// <summary>
    /// The same set is used when each line module is registered and when Notify passes line-module
    /// existence changes to the helper, so the two stay consistent.
    /// </summary>
    private readonly HashSet<int> _lineModuleNotifications = new()
    {
        40003,
    };

    public ValidateDcLinkBrakingResistorBrokerStrategy(
        IChangeObserver changeObserver, 
        IReadOnlyProject project, 
        IDCLink dcLink, 
        IConverterForDcLinkFactory converterDataForDcLinkFactory, IDimSpecProviderFactory dimSpecProviderFactory)
    {
        _dcLink = dcLink;
        _project = project;
        _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
        _dimSpecProviderFactory = dimSpecProviderFactory;
        // The helper is built with this strategy, the change-notifiable object whose Notify
        // handles the notifications.
        _registrationHelper = new DcLinkRegistrationHelper(changeObserver, project, this);
    }

    public void RegisterForEvents()
    {
        _registrationHelper.Register(_dcLink.Id, _dcLinkNotifications);
        
        // Braking and line module lists are read only when this method runs; modules created later
        // are left to the helper calls in Notify.
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            _registrationHelper.RegisterForBrakingModule(brakingModule.Id);
        }
        
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            _registrationHelper.RegisterForLineModule(lineModule.Id, _lineModuleNotifications);
        }
    }

    public void UnregisterFromEvents()
    {
        _registrationHelper.UnRegisterAll();
    }

    public bool IsCalculationNecessary()
    {
        return _dcLink is not null;
    }

    public ValidateDcLinkBrakingResistorInput GetInputData()
    {
        List<BrakingModuleValidationData> brakingModulesValidationData = new();
        
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            // A missing module id or braking resistor id is passed on as an empty string rather
            // than null.
            brakingModulesValidationData.Add(new BrakingModuleValidationData(brakingModule.Id, brakingModule.GetModuleId() ?? string.Empty, brakingModule.GetBrakingResistorId() ?? string.Empty));
        }
        
        // Only primary product (module) articles count; part numbers from all line modules are flattened
        // into one array, keeping duplicates.
        var lineModuleOrderNumbers = _dcLink.GetLineModules()
            .SelectMany(x => x.GetArticles()
                .Where(a => a.Type == ArticleType.PrimaryProduct)
                .Select(@as => @as.OrderNumber)).ToArray();

        // An axis whose motor module is null contributes no order numbers. For example, with two
        // assigned axes where only one has a motor module carrying one primary-product article,
        // the result is a one-element array.
        var motorModuleOrderNumbers = _dcLink.GetAssignedAxes()
            .Select(axisId => _project.GetAxis(axisId))
            .Select(axis => axis.GetMotorModule())
            .SelectMany(momo => momo?
                .GetArticles()
                .Where(x => x.Type == ArticleType.PrimaryProduct)
                .Select(x => x.OrderNumber) ?? new List<string>())
            .ToArray();

        // Of the provider created for this link, only its LineVoltage is used below.
        var dimSpecProvider = _dimSpecProviderFactory.Create(_dcLink.Id);

        var dcLinkDataForBrakingModule = new DCLinkDataForBrakingModule(motorModuleOrderNumbers, lineModuleOrderNumbers, dimSpecProvider.LineVoltage);
        
        // The power suitability input bundles the converter data connected to this link with the
        // link's calculated power data, continuous and maximum power selections, power groups and
        // additional-power settings.
        var input = new ValidateDcLinkPowerSuitabilityInput(
            _converterDataForDcLinkFactory.GetConverterDataConnectedToDcLink(_dcLink.Id),
            _dcLink.GetCalculatedPowerData(),
            _dcLink.GetDCLinkContinuousPowerSelection(),
            _dcLink.GetDCLinkMaxPowerSelection(),
            _dcLink.GetPowerGroups(),
            _dcLink.GetShouldConsiderAdditionalPowersCheckStatus(),
            _dcLink.GetAdditionalPowers());

        var meanBrakingPowerEnabled = _dcLink.GetMeanBrakingPowerEnabled();
        
        return new ValidateDcLinkBrakingResistorInput(input, brakingModulesValidationData, dcLinkDataForBrakingModule, meanBrakingPowerEnabled);
    }
    
    /// <summary>
    /// The reported state of the inputs is the link's power-data validation state, not a
    /// braking-resistor state, so the state machine treats the power-data outcome as the state of
    /// its inputs.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return _dcLink.GetValidationStateForPowerData();
    }

    public void SetValidationState(ValidationState validationState)
    {
        _dcLink.SetValidationStateForBrakingResistor(validationState);
    }

    /// <summary>
    /// The maximum braking power, utilization and mean braking power results are combined by
    /// GetSumState into one overall state. That state is stored together with the full result
    /// object.
    /// </summary>
    public void SetValidationResult(ValidateDcLinkBrakingResistorResult result)
    {
        var validationResults = new List<ValidationResult>
        {
            result.ValidationResults.MaximumBrakingPowerResult,
            result.ValidationResults.UtilizationResult,
            result.ValidationResults.MeanBrakingPowerResult
        };
        
        _dcLink.SetValidationResultForBrakingResistor(validationResults.GetSumState(), result);
    }

    public void DeleteValidationResult()
    {
        _dcLink.DeleteValidationResultForBrakingResistor();
    }

    public void DeleteValidationState()
    {
        _dcLink.DeleteValidationStateForBrakingResistor();
    }
    
    /// <summary>
    /// The helper first reacts to line and braking modules that were created or removed, using the
    /// same line-module set as RegisterForEvents. InputChanged is then raised unconditionally, even
    /// when no module changed.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
        _registrationHelper.OnBrakingModuleCreatedOrRemoved(notifications);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
