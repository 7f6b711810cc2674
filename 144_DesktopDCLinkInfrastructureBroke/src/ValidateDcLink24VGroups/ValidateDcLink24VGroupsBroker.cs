/*
 * Keeps one validation state machine per DC link in the project. Each state machine pairs the
 * shared validation service with a strategy bound to that DC link, which gathers its 24V
 * consumer-group input. The broker itself subscribes only to notification id 15013 on the project
 * group. Notify turns that id's object-existence entries into a created-or-removed event through
 * OnSizerDeviceCreatedOrRemoved, while per-device changes stay with each strategy.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups;

public sealed class ValidateDcLink24VGroupsBroker : GenericBrokerBase<IDCLink>, IValidateDcLink24VGroupsBroker, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IServiceBase<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult> _validationService;
    private readonly IDcLink24VConsumerGroupDataCollector _dcLinkConsumerGroupsCollector;
    private readonly ICsm24VConsumerGroupDataCollector _csmConsumerGroupCollector;

    /// <summary>
    /// Expression-bodied, so every access asks the project again and reflects DC links added or
    /// removed since the last call.
    /// </summary>
    protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

    public ValidateDcLink24VGroupsBroker(
        IChangeObserver changeObserver,
        IServiceBase<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult> validationService,
        IProject project,
        ISizerLogging logging,
        IDcLink24VConsumerGroupDataCollector consumerGroupsInputFactory,
        ICsm24VConsumerGroupDataCollector csmConsumerGroupCollector)
        : base(project, logging)
    {
        _changeObserver = changeObserver;
        _validationService = validationService;
        _dcLinkConsumerGroupsCollector = consumerGroupsInputFactory;
        _csmConsumerGroupCollector = csmConsumerGroupCollector;
    }

    /// <summary>
    /// The strategy is built per device, while the validation service and both collectors are the
    /// same instances for every state machine this broker creates.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        var strategy = new ValidateDcLink24VGroupsBrokerStrategy(
            sizerDevice,
            _project,
            _changeObserver,
            _dcLinkConsumerGroupsCollector,
            _csmConsumerGroupCollector);

        return new BrokerStateMachine<IServiceBase<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult>,
            ValidateDcLink24VGroupsInput,
            ValidateDcLink24VGroupsResult>(_validationService, strategy, Logger);
    }

    protected override IDCLink GetDevice(string changedObjectId)
    {
        return _project.GetDCLinkById(changedObjectId);
    }

    protected override void RegisterForEvents()
    {
        // Only existence notifications under id 15013 are subscribed here, keyed on the project
        // group id rather than on any single DC link.
        _changeObserver.Register(this, _project.GetProjectGroupId(),
            new HashSet<int> { 15013 });
    }

    protected override void UnRegisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only entries for 15013 are kept and wrapped as ObjectExistenceEventArgs with this broker
        // as sender.
        var entries = notifications.CollectObjectExistenceEntries(15013);
        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(entries));
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type of the broker.
    /// </summary>
    Type IChangeNotifiable.GetType() => base.GetType();
}
