/*
 * Validates DC-link capacitance for every DC link in the project by giving each link its own state
 * machine, which pairs the shared validation service with a strategy built for that link. The
 * broker listens on the project group for DC-link converter-change notifications. Notify turns
 * them into object-existence entries and passes them to the base class handler. The base class
 * finds devices through GetDevice, which looks up a link by id, and through GetDevices, which
 * lists every DC link in the project.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkCapacitanceBroker;

public class ValidateDcLinkCapacitanceBroker(
    IChangeObserver changeObserver,
    IServiceBase<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult> vsValidateDcLinkBrakingResistor,
    ILineModuleDataFactory lineModuleDataFactory,
    IProject project,
    IDimSpecProviderFactory dimSpecProviderFactory,
    ISizerLogging logging)
    : GenericBrokerBase<IDCLink>(project, logging), IValidateDcLinkCapacitanceBroker, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    /// <summary>
    /// The constructor parameter vsValidateDcLinkBrakingResistor is stored here under a validation
    /// name; it is the capacitance validation service that every state machine this broker creates
    /// will run.
    /// </summary>
    private readonly IServiceBase<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult> _validationService = vsValidateDcLinkBrakingResistor;
    private readonly ILineModuleDataFactory _lineModuleDataFactory = lineModuleDataFactory;
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory = dimSpecProviderFactory;

    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        // Each DC link gets a new strategy that holds that link, while the observer, project and
        // factories are shared by all strategies.
        var strategy = new ValidateDcLinkCapacitanceBrokerStrategy(
            _changeObserver,
            _project,
            sizerDevice,
            _lineModuleDataFactory,
            _dimSpecProviderFactory);
        // The state machine is typed on the service, input and result so it can pass the
        // strategy's input to the service and hand the result back to the strategy.
        return new BrokerStateMachine<IServiceBase<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult>,
                ValidateDcLinkCapacitanceInput,
                ValidateDcLinkCapacitanceResult>
            (_validationService, strategy, Logger);
    }

    protected override void RegisterForEvents()
    {
        // The broker registers once on the project group id and only for DCLink.ConverterChange,
        // so notifications about individual links come through each strategy's own registrations
        // instead.
        _changeObserver.Register(this, _project.GetProjectGroupId(), [DomainObjectType.DCLink.ConverterChange]);
    }

    protected override void UnRegisterFromEvents()
    {
        // Removes every registration this broker made, including the one on the project group.
        _changeObserver.UnRegisterAll(this);
    }

    protected override IDCLink? GetDevice(string changedObjectId)
    {
        return _project.GetDCLinkById(changedObjectId);
    }

    protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

    #region IChangeListener

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only entries of the ConverterChange type are collected, and the base class decides from
        // them which links were created or removed.
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(DomainObjectType.DCLink.ConverterChange);
        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(objectExistenceEntries));
    }
    #endregion
}
