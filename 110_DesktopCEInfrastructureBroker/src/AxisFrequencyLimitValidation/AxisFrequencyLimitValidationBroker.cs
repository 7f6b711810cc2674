/*
 * Connects the project's control units to the axis frequency limit validation service. The
 * overrides give the generic broker base its device list, a lookup from a changed object id to a
 * control unit, and a factory that builds one state machine per control unit. The broker listens
 * for change code 15002 on the project group. When that code arrives, Notify collects the
 * object-existence entries for the code and passes them on as a created-or-removed device event,
 * so the base broker can react to control units being added or removed.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation;

public class AxisFrequencyLimitValidationBroker(
    IChangeObserver changeObserver,
    IProject project,
    ISizerLogging logging,
    IServiceBase<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult> validationService,
   IAxisDataForCuFactory axisDataForCuFactory,
   IMotorDataForControlUnitFactory motorDataForControlUnitFactory,
   IConverterForControlUnitFactory converterForControlUnitFactory) : GenericBrokerBase<IControlUnitAdapter>(project, logging), IAxisFrequencyLimitValidationBroker, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IServiceBase<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult> _validationService = validationService;
    private readonly IAxisDataForCuFactory _axisDataForCuFactory = axisDataForCuFactory;
    private readonly IMotorDataForControlUnitFactory _motorDataForControlUnitFactory = motorDataForControlUnitFactory;
    private readonly IConverterForControlUnitFactory _converterForControlUnitFactory = converterForControlUnitFactory;
    
    protected override IBrokerStateMachine CreateVSController(IControlUnitAdapter sizerDevice)
    {
        // A new strategy is built for each control unit it is given. It receives that unit and the
        // three data factories, which it presumably uses to build the service input. The broker
        // keeps no reference to the strategy.
        var strategy = new AxisFrequencyLimitValidationBrokerStrategy(_changeObserver, _project, _axisDataForCuFactory, _motorDataForControlUnitFactory, sizerDevice, _converterForControlUnitFactory);
        // The single injected validation service is shared by every state machine this broker
        // creates; only the strategy differs per device.
        return new BrokerStateMachine<IServiceBase<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>, AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>(_validationService, strategy, Logger);
    }

    protected override void RegisterForEvents()
    {
        // The code registered here must match the one passed to CollectObjectExistenceEntries in
        // Notify; if only one is changed, Notify collects no entries.
        _changeObserver.Register(this, _project.GetProjectGroupId(), [15002]);
    }

    protected override void UnRegisterFromEvents()
    {
        // UnRegisterAll removes every registration held for this instance, not just the 15002 one.
        _changeObserver.UnRegisterAll(this);
    }

    protected override IControlUnitAdapter GetDevice(string changedObjectId)
    {
        return _project.ControlElectronics.GetControlUnit(changedObjectId);
    }

    /// <summary>
    /// The property is evaluated on each read, so it reflects the control units in the project at
    /// that moment rather than a cached list.
    /// </summary>
    protected override IEnumerable<IControlUnitAdapter> GetDevices => _project.ControlElectronics.GetControlUnits();

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(15002);
        // The broker passes itself as sender. The event args wrap only the entries for code 15002,
        // even if the notification set carries other codes.
        this.OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(objectExistenceEntries));
    }

    /// <summary>
    /// Explicit interface implementation, so IChangeNotifiable.GetType is answered with the runtime
    /// type reported by base.GetType().
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return base.GetType();
    }
}
