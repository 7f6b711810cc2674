/*
 * Connects the project's DC links to the braking-resistor validation service through
 * GenericBrokerBase. GetDevice and GetDevices give the base one DC link by id or the full list of
 * DC links in the project. For each link, CreateVSController pairs a new per-link strategy with a
 * BrokerStateMachine that runs the validation service. The broker registers itself with the change
 * observer for a single notification number under the project's group id. Notify converts those
 * notifications into existence entries and hands them to the base's created-or-removed handling.
 */
namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkBrakingResistorBroker;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

public class ValidateDcLinkBrakingResistorBroker : GenericBrokerBase<IDCLink>, IValidateDcLinkBrakingResistorBroker, IChangeNotifiable
{
    /// <summary>
    /// This is the only notification number the broker registers for, and Notify extracts existence
    /// entries for the same number, so the two uses must stay in step.
    /// </summary>
    private const int DcLinkGeneralAspectsNotification = 15013;

    private readonly IChangeObserver _changeObserver;
    private readonly IVS_ValidateDcLinkBrakingResistor _validationService;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
    
    public ValidateDcLinkBrakingResistorBroker(
        IChangeObserver changeObserver, 
        IVS_ValidateDcLinkBrakingResistor vsValidateDcLinkBrakingResistor,
        IConverterForDcLinkFactory converterDataForDcLinkFactory,
        IProject project,
        IDimSpecProviderFactory dimSpecProviderFactory,
        ISizerLogging logging) : base(project, logging)
    {
        _changeObserver = changeObserver;
        _validationService = vsValidateDcLinkBrakingResistor;
        _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
        _dimSpecProviderFactory = dimSpecProviderFactory;
    }

    /// <summary>
    /// Each call builds a new strategy bound to the given DC link, passing along the broker's
    /// observer, project and factories. It wraps that strategy and the shared validation service in
    /// a state machine typed on the braking resistor input and result.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        var strategy = new ValidateDcLinkBrakingResistorBrokerStrategy(_changeObserver, _project, sizerDevice, _converterDataForDcLinkFactory, _dimSpecProviderFactory);
        
        return new BrokerStateMachine<IVS_ValidateDcLinkBrakingResistor, ValidateDcLinkBrakingResistorInput,
            ValidateDcLinkBrakingResistorResult>(_validationService, strategy, Logger);
    }
    
    protected override void RegisterForEvents()
    {
        // The registration is keyed on this broker instance, which is why UnRegisterFromEvents can
        // remove it with a single UnRegisterAll(this).
        _changeObserver.Register(this, _project.GetProjectGroupId(), new HashSet<int>
        {
            DcLinkGeneralAspectsNotification
        });
    }

    protected override void UnRegisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    protected override IDCLink? GetDevice(string changedObjectId)
    {
        return _project.GetDCLinkById(changedObjectId);
    }

    protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

    /// <summary>
    /// Notifications other than DcLinkGeneralAspectsNotification are not collected here; the
    /// resulting entries reach the base with this broker as sender.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        var entries = notifications.CollectObjectExistenceEntries(DcLinkGeneralAspectsNotification);
        
        base.OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(entries));
    }
}
