/*
 * Runs the power-data calculation for every DC link in the project. Each link gets its own broker
 * state machine, and all of those machines share one power-data service. CreateVSController builds
 * a per-link strategy from the shared factories and wraps it with that service. The broker listens
 * for project-level DCLINKS changes and hands them to the inherited OnSizerDeviceCreatedOrRemoved
 * handler. GetDevice and GetDevices look links up on the project by id or as a whole.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_CalculatePowerData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker;

public class CalculatePowerDataBroker : GenericBrokerBase<IDCLink>, ICalculatePowerDataBroker,
    IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// This one service instance is handed to every state machine the broker creates, so it is
    /// shared by all DC links.
    /// </summary>
    private readonly IVS_CalculatePowerData _calculatePowerData;
    private readonly IMechanicalSystemDataForDcLinkFactory _mechanicalSystemDataForDcLinkFactory;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
    private readonly IConverterDimensioningCalculatorForDcLinkFactory _converterDimensioningCalculatorForDcLinkFactory;
    private readonly IMotorData4DCLinkFactory _motorDataForDcLinkFactory;

    public CalculatePowerDataBroker(IChangeObserver changeObserver,
        IVS_CalculatePowerData calculatePowerCurves, IProject project,
        IConverterForDcLinkFactory converterDataForDcLinkFactory,
        IConverterDimensioningCalculatorForDcLinkFactory converterDimensioningCalculatorForDcLinkFactory,
        IMechanicalSystemDataForDcLinkFactory mechanicalSystemDataForDcLinkFactory,
        IMotorData4DCLinkFactory motorDataForDcLinkFactory,
        ISizerLogging logging) : base(project, logging)
    {
        _changeObserver = changeObserver;
        _calculatePowerData = calculatePowerCurves;
        _mechanicalSystemDataForDcLinkFactory = mechanicalSystemDataForDcLinkFactory;
        _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
        _converterDimensioningCalculatorForDcLinkFactory = converterDimensioningCalculatorForDcLinkFactory;
        _motorDataForDcLinkFactory = motorDataForDcLinkFactory;
    }

    /// <summary>
    /// A new strategy is built for each DC link, so per-link state such as event registrations
    /// lives in the strategy. The factories and the service are the same instances for every link.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
    {
        var brokerStrategy = new CalculatePowerDataBrokerStrategy(
            _changeObserver, _project, sizerDevice, _converterDataForDcLinkFactory, _converterDimensioningCalculatorForDcLinkFactory, _mechanicalSystemDataForDcLinkFactory, _motorDataForDcLinkFactory);

        return new BrokerStateMachine<IVS_CalculatePowerData, CalculatePowerDataInput, CalculatePowerDataResult>(_calculatePowerData, brokerStrategy, Logger);
    }

    /// <summary>
    /// The broker registers once, on the project group id, and only for the DCLINKS category.
    /// Changes inside a single link are watched by each strategy, not here.
    /// </summary>
    protected override void RegisterForEvents() =>
        _changeObserver.Register(this, _project.GetProjectGroupId(), [(int)ProjectChangedEvents.DCLINKS]);

    protected override void UnRegisterFromEvents() => _changeObserver.UnRegisterAll(this);

    protected override IDCLink? GetDevice(string changedObjectId) => _project.GetDCLinkById(changedObjectId);

    protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

    /// <summary>
    /// The DCLINKS existence entries are collected and passed on as one event-args object. This
    /// call happens on every notification, even when none of the entries concern DC links.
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
