/*
 * Validates DC-link power suitability for every DC link in the project. Its structure matches the
 * capacitance broker: for each link it builds a strategy and a state machine around the shared
 * IVS_ValidateDcLinkPowerSuitability service. The broker itself listens on the project group only
 * for DC-link converter changes. Notify passes the collected object-existence entries to the base
 * class. GetDevice looks up one link by id, and GetDevices lists every link in the project.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkPowerSuitabilityBroker;

public class ValidateDcLinkPowerSuitabilityBroker(
    IChangeObserver changeObserver,
    IVS_ValidateDcLinkPowerSuitability validateDcLinkPowerSuitability,
    IConverterForDcLinkFactory converterDataForDcLinkFactory,
    IProject project,
    ISizerLogging logging)
    : GenericBrokerBase<IDCLink>(project, logging), IValidateDcLinkPowerSuitabilityBroker, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IVS_ValidateDcLinkPowerSuitability _validateDcLinkPowerSuitability = validateDcLinkPowerSuitability;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory = converterDataForDcLinkFactory;

    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        // Each link gets its own strategy carrying the converter data factory, which the strategy
        // uses to build input from converter data connected to that link.
        var strategy = new ValidateDcLinkPowerSuitabilityBrokerStrategy(_changeObserver, _project, sizerDevice,_converterDataForDcLinkFactory);
        return new BrokerStateMachine<IVS_ValidateDcLinkPowerSuitability,
                ValidateDcLinkPowerSuitabilityInput,
                ValidateDcLinkPowerSuitabilityResult>
            (_validateDcLinkPowerSuitability, strategy, Logger);
    }
    protected override void RegisterForEvents()
    {
        // Registering on the project group id catches converter changes across all links; per-link
        // input changes are watched by each strategy.
        _changeObserver.Register(this, _project.GetProjectGroupId(), [DomainObjectType.DCLink.ConverterChange]);
    }
    protected override void UnRegisterFromEvents()
    {
        // Removes every registration held by this broker.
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
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(DomainObjectType.DCLink.ConverterChange);
        // Only ConverterChange entries are collected before they are passed to the base class
        // handler.
        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(objectExistenceEntries));
    }
    #endregion
}
