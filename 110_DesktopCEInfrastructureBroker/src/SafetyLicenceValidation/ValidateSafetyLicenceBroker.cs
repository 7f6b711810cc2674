/*
 * Keeps one validation per control unit, using the units the project currently holds. For each
 * unit it builds a state machine that pairs the shared validation service with a per-unit
 * strategy. That strategy gathers the unit's input and stores its result and state. The broker
 * itself watches only its project group for control units being created or removed. It passes
 * those changes as existence arguments to the base class handler.
 */
using Shared.CE.Infrastructure.Interfaces.Notifications;
using Desktop.Common.Infrastructure.Broker;
using Shared.Axis.DomainServices.Interfaces;
using Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.CE.Infrastructure.Broker.SafetyLicenceValidation;

/// <summary>
/// Broker for the calculation of the safety licence validation.
/// </summary>
public class ValidateSafetyLicenceBroker : GenericBrokerBase<IControlUnitAdapter>, IValidateSafetyLicenceBroker, IBrokerBaseNewGeneration, IChangeNotifiable
{
    #region Fields

    /// <summary>
    /// One service instance is handed to every state machine that CreateVSController builds, so all
    /// control units share it.
    /// </summary>
    private readonly IServiceBase<SafetyLicenceValidationInput, SafetyLicenceValidationResult> _validationService;
    private readonly ISizerGlobalization _globalization;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory;

    /// <summary>
    /// The broker never uses this or the converter factory below itself; both are only passed on to
    /// each strategy's constructor.
    /// </summary>
    private readonly IAxisDataForCuFactory _axisDataForCuFactory;
    private readonly IChangeObserver _changeObserver;
    private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;

    #endregion

    #region Constructors

    public ValidateSafetyLicenceBroker(IProject project,
                                       IServiceBase<SafetyLicenceValidationInput, SafetyLicenceValidationResult> validationService,
                                       ISizerGlobalization globalization,
                                       IControlUnitConfigFactory controlUnitConfigFactory,
                                       ISizerLogging logging,
                                       IAxisDataForCuFactory axisDataForCuFactory,
                                       IChangeObserver changeObserver,
                                       IConverterForControlUnitFactory converterForControlUnitFactory)
        : base(project, logging)
    {
        _validationService = validationService;
        _globalization = globalization;
        _controlUnitConfigFactory = controlUnitConfigFactory;
        _axisDataForCuFactory = axisDataForCuFactory;
        _changeObserver = changeObserver;
        _converterForControlUnitFactory = converterForControlUnitFactory;
    }

    #endregion

    /// <summary>
    /// Collection of control units with potentially seclected safety license modules assigned.
    /// </summary>
    protected override IEnumerable<IControlUnitAdapter> GetDevices => _project.ControlElectronics.GetControlUnits();

    protected override IBrokerStateMachine CreateVSController(IControlUnitAdapter sizerDevice)
    {
        // Each strategy captures its own control unit, so a unit's axis and unit notifications
        // stay with that unit's state machine.
        var vsStrategy = new ValidateSafetyLicenceBrokerStrategy(sizerDevice, _project, _globalization,
            _controlUnitConfigFactory, _axisDataForCuFactory, _changeObserver, _converterForControlUnitFactory);
        // The generic arguments must match the service's input and result types so the state
        // machine can feed strategy input straight into the service.
        return new BrokerStateMachine<IServiceBase<SafetyLicenceValidationInput, SafetyLicenceValidationResult>,
            SafetyLicenceValidationInput, SafetyLicenceValidationResult>(_validationService, vsStrategy, Logger);
    }

    protected override IControlUnitAdapter GetDevice(string changedObjectId)
    {
        // Turns the object id carried by a change notification back into the control unit it
        // names.
        return _project.ControlElectronics.GetControlUnit(changedObjectId);
    }

    protected override void RegisterForEvents()
    {
        // Only the created-or-removed notification is subscribed here; finer changes inside a unit
        // are registered separately by each strategy.
        _changeObserver.Register(this, _project.GetProjectGroupId(), new HashSet<int> { ControlElectronicsNotifications.ControlUnitCreatedOrRemoved });
    }

    protected override void UnRegisterFromEvents()
    {
        // Removes every registration this broker holds on the observer, not just the one added in
        // RegisterForEvents.
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Picks out the object existence entries for that notification id; an empty set still
        // reaches the handler below.
        var relevantEvents = notifications.CollectObjectExistenceEntries(ControlElectronicsNotifications.ControlUnitCreatedOrRemoved);
        
        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(relevantEvents));
    }

    /// <summary>
    /// Explicit implementation for the notifiable interface that returns the runtime type of the
    /// broker.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();
}
