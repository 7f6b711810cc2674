/*
 * Connects the project's control electronics groups to the control electronics validation service,
 * and creates one state machine per group. Each state machine pairs the shared service with a
 * strategy bound to that group. The broker registers for change code 15000 on the project group.
 * Notify turns the object-existence entries for that code into a created-or-removed event for the
 * base broker.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.ControlElectronicsValidation;

public class ValidateControlElectronicsBroker(
    IChangeObserver changeObserver,
    IProject project,
    IServiceBase<ControlElectronicsValidationInput, ControlElectronicsValidationResult> validationService,
    ISizerLogging logging) : GenericBrokerBase<IControlElectronicsGroup>(project, logging), IValidateControlElectronicsBroker, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IServiceBase<ControlElectronicsValidationInput, ControlElectronicsValidationResult> _validationService = validationService;

    /// <summary>
    /// Read fresh on each access from the project's control electronics, so groups added later are
    /// included.
    /// </summary>
    protected override IEnumerable<IControlElectronicsGroup> GetDevices => _project.ControlElectronics.GetControlElectronicsGroups();

    protected override IBrokerStateMachine CreateVSController(IControlElectronicsGroup sizerDevice)
    {
        // Each group gets its own strategy, which registers its own change listeners separately
        // from this broker.
        var strategy = new ValidateControlElectronicsBrokerStrategy(_changeObserver, sizerDevice, _project);
        return new BrokerStateMachine<IServiceBase<ControlElectronicsValidationInput, ControlElectronicsValidationResult>, ControlElectronicsValidationInput, ControlElectronicsValidationResult>(_validationService, strategy, Logger);
    }

    protected override IControlElectronicsGroup GetDevice(string changedObjectId)
    {
        // The lookup uses GetControlElectronics with the changed object's id and returns the
        // matching group.
        return _project.ControlElectronics.GetControlElectronics(changedObjectId);
    }

    protected override void RegisterForEvents()
    {
        // Only code 15000 on the project group is watched here; group-level input changes are
        // handled by each strategy's own registrations.
        _changeObserver.Register(this, _project.GetProjectGroupId(), [15000]);
    }

    protected override void UnRegisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Uses the same code as RegisterForEvents; the two must stay in step or no existence
        // entries are collected.
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(15000);
        this.OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(objectExistenceEntries));
    }

    /// <summary>
    /// Explicit interface member that reports the runtime type through base.GetType().
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return base.GetType();
    }
}
