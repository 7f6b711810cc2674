/*
 * Runs the total-capacitance calculation for every DC link in the project. Each link gets its own
 * state machine, and all of them share one capacitance service. CreateVSController builds a
 * per-link strategy from the motor-module, line-module and braking-module factories. The broker
 * listens for project-level DCLINKS changes and passes their existence entries to the inherited
 * OnSizerDeviceCreatedOrRemoved handler. DC links are looked up on the project by id or as a
 * whole.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
namespace Desktop.DCLink.Infrastructure.Broker.CalculateTotalCapacitanceBroker;

public class CalculateTotalCapacitanceBroker
: GenericBrokerBase<IDCLink>,
  ICalculateTotalCapacitanceBroker,
  IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;

    /// <summary>
    /// A single service instance is shared by every state machine this broker creates.
    /// </summary>
    private readonly IVS_CalculateTotalCapacitance _validationService;

    /// <summary>
    /// This is a converter-for-DC-link factory held under a motor-module name. The strategy reads
    /// motor-module data through it.
    /// </summary>
    private readonly IConverterForDcLinkFactory _motorModuleDataFactory;
    private readonly Shared.Converter.Infrastructure.Factories.Interfaces.ILineModuleDataFactory _lineModuleDataFactory;
    private readonly IBrakingModuleDataFactory _brakingModuleDataFactory;

    public CalculateTotalCapacitanceBroker(
        IChangeObserver changeObserver,
        IProject project,
        IVS_CalculateTotalCapacitance validationService,
        IConverterForDcLinkFactory motorModuleDataFactory,
        Shared.Converter.Infrastructure.Factories.Interfaces.ILineModuleDataFactory lineModuleDataFactory,
        IBrakingModuleDataFactory brakingModuleDataFactory,
        ISizerLogging logging) : base(project, logging)
    {
        _changeObserver = changeObserver;
        _validationService = validationService;
        _motorModuleDataFactory = motorModuleDataFactory;
        _lineModuleDataFactory = lineModuleDataFactory;
        _brakingModuleDataFactory = brakingModuleDataFactory;
    }

    /// <summary>
    /// A fresh strategy is built per DC link, while the factories and the service are shared across
    /// all links.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        var brokerStrategy = new CalculateTotalCapacitanceBrokerStrategy(
            _changeObserver, _project, sizerDevice, _motorModuleDataFactory, _lineModuleDataFactory, _brakingModuleDataFactory);

        return new BrokerStateMachine<IVS_CalculateTotalCapacitance, CalculateTotalCapacitanceInput, CalculateTotalCapacitanceResult>(_validationService, brokerStrategy, Logger);
    }

    
    protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();
    protected override IDCLink? GetDevice(string changedObjectId) => _project.GetDCLinkById(changedObjectId);

    /// <summary>
    /// The broker registers once, on the project group id, and only for the DCLINKS category.
    /// </summary>
    protected override void RegisterForEvents() =>
        _changeObserver.Register(this, _project.GetProjectGroupId(), [(int)ProjectChangedEvents.DCLINKS]);

    protected override void UnRegisterFromEvents() => _changeObserver.UnRegisterAll(this);

    /// <summary>
    /// The DCLINKS existence entries are forwarded on every notification, even when that set is
    /// empty.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        var entries = notifications.CollectObjectExistenceEntries((int)ProjectChangedEvents.DCLINKS);

        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(entries));
    }

    /// <summary>
    /// This explicit interface implementation returns the runtime type of the broker.
    /// </summary>
    Type? IChangeNotifiable.GetType() => GetType();
}
