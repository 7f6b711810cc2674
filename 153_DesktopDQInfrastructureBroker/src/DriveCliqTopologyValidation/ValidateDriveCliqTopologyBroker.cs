/*
 * Connects the DRIVE-CLiQ topology validation service to the project's drive devices. The
 * overrides supply what GenericBrokerBase needs: the list of devices, a lookup of one device by
 * id, and a state machine per device. Each state machine pairs the shared validation service with
 * a new strategy for that device. The broker registers on the project group for two notification
 * codes. Notify gathers the object-existence entries of those codes into a single
 * created-or-removed event that goes to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

namespace Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation;

public sealed partial class ValidateDriveCliqTopologyBroker :
    GenericBrokerBase<IDriveCliqAdapter>,
    IValidateDriveCliqTopologyBroker,
    IChangeNotifiable
{
    /// <summary>
    /// Shared by every state machine this broker creates; only the strategy differs per device.
    /// </summary>
    private readonly IVS_ValidateDriveCliqTopology _validationService;
    private readonly IDQTopologyProviderFactory _topologyProviderFactory;
    private readonly IDQEventSubscriptionManagerFactory _eventManagerFactory;
    private readonly IChangeObserver _changeObserver;

    public ValidateDriveCliqTopologyBroker(
        IProject project,
        IVS_ValidateDriveCliqTopology validationService,
        IDQTopologyProviderFactory topologyProviderFactory,
        IDQEventSubscriptionManagerFactory eventManagerFactory,
        IChangeObserver changeObserver,
        ISizerLogging logging) : base(project, logging)
    {
        _validationService = validationService;
        _topologyProviderFactory = topologyProviderFactory;
        _eventManagerFactory = eventManagerFactory;
        _changeObserver = changeObserver;
    }

    protected override void RegisterForEvents()
    {
        // Only these two codes are watched. Notify collects existence entries for exactly these
        // codes, so the two places must change together.
        var notifications = new HashSet<int>([15002, 15015]);
        _changeObserver.Register(this, _project.GetProjectGroupId(), notifications);
    }

    protected override void UnRegisterFromEvents()
    {
        // Removes every registration this broker holds at once, not just the project group one.
        _changeObserver.UnRegisterAll(this);
    }

    protected override IBrokerStateMachine CreateVSController(IDriveCliqAdapter sizerDevice)
    {
        // Each device gets its own strategy, which keeps the adapter and creates its own topology
        // event manager from the factory.
        var fsm = new ValidateDriveCliqTopologyBrokerStrategy(sizerDevice, _topologyProviderFactory, _eventManagerFactory);

        return new BrokerStateMachine<IVS_ValidateDriveCliqTopology, ValidateDriveCliqTopologyInput, ValidateDriveCliqTopologyResult>(_validationService, fsm, Logger);
    }

    protected override IDriveCliqAdapter? GetDevice(string changedObjectId)
    {
        // The result may be null when the id has no DRIVE-CLiQ adapter, which is why the return
        // type is nullable.
        return _project.GetDriveCliqAdapter(changedObjectId);
    }

    protected override IEnumerable<IDriveCliqAdapter> GetDevices => GetDriveCliqAdapters();

    /// <summary>
    /// The DRIVE-CLiQ adapters of all drive devices (axes and multi-axes) of the project.
    /// </summary>
    private IEnumerable<IDriveCliqAdapter> GetDriveCliqAdapters()
    {
        // Axis ids come first, then multi-axis ids, and ids without an adapter are dropped. The
        // query is lazy, so each enumeration asks the project again.
        return _project.GetAxes().Select(axis => axis.Id)
            .Concat(_project.GetMultiAxes().Select(multiAxis => multiAxis.Id))
            .Select(id => _project.GetDriveCliqAdapter(id))
            .Where(adapter => adapter != null);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Entries for code 15002 come before those for 15015. ToList materializes them once before
        // the event is raised.
        var objectEntries = notifications.CollectObjectExistenceEntries(15002).Concat(notifications.CollectObjectExistenceEntries(15015)).ToList();
        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(objectEntries));
    }
}
