/*
 * Gathers the input for one DC link's capacitance validation, decides whether that input is ready,
 * and writes the outcome back onto the link. Change registration is handled by a
 * DcLinkRegistrationHelper on three levels: the link itself with its own notification set, each of
 * its braking modules, and each line module with a separate set. When a notification arrives,
 * Notify first updates the module registrations and then raises InputChanged. GetStateOfInputs
 * lets the validation run only once power suitability and total capacitance calculation are Done.
 * SetValidationResult combines three sub-results into one sum state, which it stores together with
 * the full result.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Commons;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkCapacitanceBroker;

public class ValidateDcLinkCapacitanceBrokerStrategy : IBrokerStrategy<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult>, IChangeNotifiable
{
    public event EventHandler? InputChanged; // should be fired, when there was changed data

    public ValidateDcLinkCapacitanceBrokerStrategy(
        IChangeObserver changeObserver,
        IReadOnlyProject project,
        IDCLink dcLink,
        ILineModuleDataFactory lineModuleDataFactory,
        IDimSpecProviderFactory dimSpecProviderFactory)
    {
        _project = project;
        _dcLink = dcLink;
        _lineModuleDataFactory = lineModuleDataFactory;
        _dimSpecProviderFactory = dimSpecProviderFactory;
        // The helper receives this strategy as its listener, so every notification from a
        // registration it makes reaches Notify below.
        _registrationHelper = new DcLinkRegistrationHelper(changeObserver, project, this);
    }

    public void RegisterForEvents()
    {
        // Registers on the DC link id for the five link-level types listed in
        // _dcLinkNotifications.
        _registrationHelper.Register(_dcLink.Id, _dcLinkNotifications);

        // Only modules connected when this runs are registered here; modules added later are
        // handled through the OnLineModuleCreatedOrRemoved and OnBrakingModuleCreatedOrRemoved
        // calls in Notify.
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
        // The field is set in the constructor and never changed, so this returns true whenever a
        // DC link was passed in.
        return _dcLink != null!;
    }

    public ValidateDcLinkCapacitanceInput GetInputData()
    {
        var brakingModulesWithData = new List<BrakingModuleValidationData>();
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            // A missing module or resistor id becomes an empty string, so every entry has non-null
            // strings and there is one entry for each braking module.
            brakingModulesWithData.Add(
                new BrakingModuleValidationData(
                    brakingModule.Id,
                    brakingModule.GetModuleId() ?? string.Empty,
                    brakingModule.GetBrakingResistorId() ?? string.Empty));
        }

        var calculatedTotalValues = _dcLink.GetCalculatedTotalCapacitanceValues();

        // Only the first line module data found for the link is used.
        var lineModuleDcLinkData = _lineModuleDataFactory.GetLineModuleDataConnectedToDcLink(_dcLink.Id).FirstOrDefault();
        // Parallel connections are read from the first line module; a link without line modules
        // gives 0.
        var numberOfParallelConnections = _dcLink.GetLineModules().FirstOrDefault()?.GetNumberOfParallelConnections() ?? 0;

        var dimSpecProvider = _dimSpecProviderFactory.Create(_dcLink.Id);

        // This is a deferred LINQ query, so the capacitor modules are read and their MLFBs
        // stripped of hyphens only when the consumer enumerates it.
        var selectedCapacitorsMlfbs = _dcLink.GetCapacitorModules()
            .Select(x => ArticleWithQuantity.RemoveHyphens(x.Mlfb));

        var assignedAxes = _dcLink.GetAssignedAxes();
        var selectedConvertors = new List<string>();
        // Axes whose motor module is missing or whose base type order number is blank or
        // whitespace are skipped, so this list can hold fewer entries than there are assigned
        // axes.
        foreach (var axisId in assignedAxes)
        {
            string? selectedBaseTypeOrderNumber =
                _project.GetAxis(axisId).GetMotorModule()?.GetSelectedBaseTypeOrderNumber();

            if (!string.IsNullOrWhiteSpace(selectedBaseTypeOrderNumber))
                selectedConvertors.Add(selectedBaseTypeOrderNumber);
        }
        return new ValidateDcLinkCapacitanceInput(
            brakingModulesWithData,
            calculatedTotalValues,
            numberOfParallelConnections,
            lineModuleDcLinkData.Value,
            dimSpecProvider,
            selectedCapacitorsMlfbs,
            selectedConvertors);
    }

    /// <summary>
    /// The checks run in a fixed order and the first state that is not Done is returned, so power
    /// data is only consulted after both dependent validations are Done.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        // Check dependent validations first
        var powerValidationState = _dcLink.GetValidationStateForDcLinkPowerSuitability();
        if (powerValidationState != ValidationState.Done)
            return powerValidationState;

        var capacitanceCalculationState = _dcLink.GetValidationStateForTotalCapacitanceCalculation();
        if (capacitanceCalculationState != ValidationState.Done)
            return capacitanceCalculationState;

        // Only check input state if all dependencies are UpToDate
        return _dcLink.GetValidationStateForPowerData();
    }

    public void SetValidationState(ValidationState validationState)
    {
        _dcLink.SetValidationStateForDcLinkCapacitance(validationState);
    }

    public void SetValidationResult(ValidateDcLinkCapacitanceResult result)
    {
        // The three sub-results are collected into one list so they can be reduced to a single
        // state.
        var results = new List<ValidationResult>
        {
            result.ValidationResults.RequiredCapacitanceResult,
            result.ValidationResults.DcLinkCapacitanceResult,
            result.ValidationResults.SelectedCapacitorModulesResult
        };
        // The combined state and the full result are stored together, so the link holds both the
        // summary and the detail.
        var overallResult = SumStateCalculator.GetSumState(results);
        _dcLink.SetValidationResultForDcLinkCapacitance(overallResult, result);
    }

    public void DeleteValidationResult()
    {
        _dcLink.DeleteValidationResultForDcLinkCapacitance();
    }

    public void DeleteValidationState()
    {
        _dcLink.DeleteValidationStateForDcLinkCapacitance();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Registrations are updated before InputChanged is raised, so new line or braking modules
        // are already being watched when listeners react.
        _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
        _registrationHelper.OnBrakingModuleCreatedOrRemoved(notifications);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private readonly IReadOnlyProject _project;
    private readonly IDCLink _dcLink;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
    private readonly DcLinkRegistrationHelper _registrationHelper;
    /// <summary>
    /// These are link-level notification types; a change to capacitance values, total capacitance,
    /// relevant axes, voltage levels or spacing side marks the input as changed.
    /// </summary>
    private readonly HashSet<int> _dcLinkNotifications = [DomainObjectType.DCLink.CapacitanceValuesChange, DomainObjectType.DCLink.TotalCapacitanceValuesChange, DomainObjectType.DCLink.InRelevantAxes, DomainObjectType.DCLink.VoltageLevelValuesChange, DomainObjectType.DCLink.SpacingSideChange];
    /// <summary>
    /// These line-module notification types are used both at registration time and when line
    /// modules are added or removed in Notify.
    /// </summary>
    private readonly HashSet<int> _lineModuleNotifications = [DomainObjectType.LineModule.InputVoltageChanged, DomainObjectType.LineModule.DcLinkCapacitanceDateChange, DomainObjectType.LineModule.ConnectedLineVoltageChanged];
}
