/*
 * Supplies the total-capacitance calculation for one DC link. GetInputData gathers motor-module
 * data, data for the first line module, braking-module data, one id per validated axis group, the
 * braking module ids, and the line module's parallel connection count. The calculation runs only
 * while the link still exists in the project, and its inputs are always reported ready. Results
 * and state are written back onto the link by the Set and Delete methods. RegisterForEvents
 * subscribes through DcLinkRegistrationHelper to line-module, braking-module and link capacitor
 * events. Notify lets the helper adjust those subscriptions and then raises InputChanged.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Internal;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using DcLinkRegistrationHelper = Desktop.DCLink.Infrastructure.Commons.DcLinkRegistrationHelper;
using ILineModuleDataFactory = Shared.Converter.Infrastructure.Factories.Interfaces.ILineModuleDataFactory;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
namespace Desktop.DCLink.Infrastructure.Broker.CalculateTotalCapacitanceBroker;

public class CalculateTotalCapacitanceBrokerStrategy : IBrokerStrategy<CalculateTotalCapacitanceInput, CalculateTotalCapacitanceResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IProject _project;
    private readonly IDCLink _dcLink;
    private readonly IConverterForDcLinkFactory _motorModuleDataFactory;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly IBrakingModuleDataFactory _brakingModuleDataFactory;
    private readonly DcLinkRegistrationHelper _registrationHelper;

    public event EventHandler? InputChanged;

    /// <summary>
    /// For line modules, only connect and disconnect events retrigger the capacitance calculation.
    /// </summary>
    private readonly HashSet<int> _lineModuleNotifications =
    [
        (int)LineModuleDataChangedEvents.LINE_MODULE_CONNECTED,
        (int)LineModuleDataChangedEvents.LINE_MODULE_DISCONNECTED
    ];

    public CalculateTotalCapacitanceBrokerStrategy(
        IChangeObserver changeObserver,
        IProject project,
        IDCLink dcLink,
        IConverterForDcLinkFactory motorModuleDataFactory,
        ILineModuleDataFactory lineModuleDataFactory,
        IBrakingModuleDataFactory brakingModuleDataFactory)
    {
        _changeObserver = changeObserver;
        _project = project;
        _dcLink = dcLink;
        _motorModuleDataFactory = motorModuleDataFactory;
        _lineModuleDataFactory = lineModuleDataFactory;
        _brakingModuleDataFactory = brakingModuleDataFactory;

        // The helper is given this strategy, so the events it subscribes to are delivered to
        // Notify.
        _registrationHelper = new DcLinkRegistrationHelper(changeObserver, project, this);
    }

    public CalculateTotalCapacitanceInput GetInputData()
    {
        var motorModuleDataForDc = _motorModuleDataFactory.GetConverterDataConnectedToDcLink(
            _dcLink.Id);
        // Only the Value of the first entry the factory returns is used.
        var lineModuleDataForDc = _lineModuleDataFactory.GetLineModuleDataConnectedToDcLink(
            _dcLink.Id).FirstOrDefault().Value;
        // The parallel connection count comes from the first line module only, and falls back to 0
        // when the link has none.
        var numberOfParallelConnectionsInLineModule = _dcLink.GetLineModules().FirstOrDefault()?.GetNumberOfParallelConnections() ?? 0;
        var brakingModuleData = _brakingModuleDataFactory.GetBrakingModuleData();

        // Each validated axis group contributes the id of its first axis, or null if the group is
        // empty. For example, groups [A, B] and [C] give [A, C].
        var axesListOfAxisIds = _dcLink.GetValidatedAxes().Select(x => x.Axes.FirstOrDefault()?.Id);
        var brakingModuleListOfIds = _dcLink.GetBrakingModules().Select(x => x.GetModuleId());

        return new CalculateTotalCapacitanceInput(
            motorModuleDataForDc,
            lineModuleDataForDc,
            brakingModuleData,
            axesListOfAxisIds!,
            brakingModuleListOfIds!, numberOfParallelConnectionsInLineModule);
    }

    /// <summary>
    /// Inputs are always reported Done, so the calculation never waits on upstream validation.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    /// <summary>
    /// The link is looked up again by id, so a link removed from the project returns false even
    /// though this strategy still holds a reference to it.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        if (_dcLink is null)
        {
            return false;
        }

        var dcLinkRef = _project.GetDCLinkById(_dcLink.Id);

        return dcLinkRef != null;
    }

    public void SetValidationState(ValidationState validationState)
    {
        _dcLink.SetValidationStateForTotalCapacitanceCalculation(validationState);
    }

    public void DeleteValidationState()
    {
       _dcLink.DeleteValidationStateForTotalCapacitanceCalculation();
    }

    public void SetValidationResult(CalculateTotalCapacitanceResult result)
    {
        // A null result leaves any previously stored capacitance values in place.
        if (result is not null)
        {
            _dcLink.SetCalculatedTotalCapacitanceValues(result);
        }
    }

    public void DeleteValidationResult()
    {
        _dcLink.DeleteCalculatedTotalCapacitanceValues();
    }

    public void RegisterForEvents()
    {
        // Subscriptions are made for the link's current line modules and braking modules, then for
        // the link's combo state and capacitor events.
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            _registrationHelper.RegisterForLineModule(lineModule.Id, _lineModuleNotifications);
        }

        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            _registrationHelper.RegisterForBrakingModule(brakingModule.Id);
        }

        _registrationHelper.Register(_dcLink.Id, [(int)DcLinkDataChangedEvents.DCLINK_COMBOSTATE_CHANGED, (int)DcLinkDataChangedEvents.DCLINK_CAPACITORS_GROUP_CHANGED, (int)DcLinkDataChangedEvents.DCLINK_CAPACITORS_COMPOSITION_CHANGED]);
    }

    public void UnregisterFromEvents()
    {
        _registrationHelper.UnRegisterAll();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Line-module and braking-module subscriptions are corrected before listeners are told
        // that the input changed.
        _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
        _registrationHelper.OnBrakingModuleCreatedOrRemoved(notifications);

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// This explicit interface implementation returns the runtime type of the strategy.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
