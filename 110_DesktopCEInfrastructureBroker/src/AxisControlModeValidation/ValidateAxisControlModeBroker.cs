/*
 * Connects the axis control mode validation service to each control unit in the project. For each
 * unit, CreateVSController builds a ValidateAxisControlModeBrokerStrategy from the project, the
 * unit and the three axis factories. It wraps that strategy and the shared service in a
 * BrokerStateMachine. The broker listens project-wide for control units being created or removed
 * and passes those existence changes to the base broker through Notify. GetDevices and GetDevice
 * let the base class enumerate the units or look one up by id.
 */
using Shared.CE.Infrastructure.Interfaces.Notifications;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.ApplicationServices.VS_ControlModeValidation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.AxisControlModeValidation;

public class ValidateAxisControlModeBroker : GenericBrokerBase<IControlUnitAdapter>,
    IValidateAxisControlModeBroker, IChangeNotifiable
{
    private readonly IServiceBase<ValidateAxisControlModeInput, ValidateAxisControlModeResult> _validationService;
    private readonly IMotorControlModeProviderForAxisFactory _motorControlModeProviderForAxisFactory;
    private readonly IConverterForAxisFactory _converterForAxisFactory;
    private readonly ICuDataForAxisFactory _cuDataForAxisFactory;
    private readonly IChangeObserver _changeObserver;

    public ValidateAxisControlModeBroker(IProject project,
        IServiceBase<ValidateAxisControlModeInput, ValidateAxisControlModeResult> validationService,
        IMotorControlModeProviderForAxisFactory motorControlModeProviderForAxisFactory,
        IConverterForAxisFactory converterForAxisFactory,
        ICuDataForAxisFactory cuDataForAxisFactory,
        IChangeObserver changeObserver,
        ISizerLogging logging) : base(project, logging)
    {
        _validationService = validationService;
        _motorControlModeProviderForAxisFactory = motorControlModeProviderForAxisFactory;
        _converterForAxisFactory = converterForAxisFactory;
        _cuDataForAxisFactory = cuDataForAxisFactory;
        this._changeObserver = changeObserver;
    }

    /// <summary>
    /// A new strategy is built for each control unit, but the validation service, factories and
    /// change observer are shared by every state machine this broker creates.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IControlUnitAdapter sizerDevice)
    {
        var controller = new ValidateAxisControlModeBrokerStrategy(_project, sizerDevice, _motorControlModeProviderForAxisFactory, _converterForAxisFactory, _cuDataForAxisFactory, _changeObserver);
        return new BrokerStateMachine<
            IServiceBase<ValidateAxisControlModeInput, ValidateAxisControlModeResult>, ValidateAxisControlModeInput,
            ValidateAxisControlModeResult>(_validationService, controller, Logger);
    }

    protected override void RegisterForEvents()
    {
        // Registration is keyed by the project group id rather than by a single unit, so the
        // creation or removal of any control unit in the group reaches Notify.
        _changeObserver.Register(this, _project.GetProjectGroupId(),
            new HashSet<int> { ControlElectronicsNotifications.ControlUnitCreatedOrRemoved });
    }

    protected override void UnRegisterFromEvents()
    {
        // UnRegisterAll drops every registration this broker holds with the observer in one call.
        _changeObserver.UnRegisterAll(this);
    }

    protected override IEnumerable<IControlUnitAdapter>? GetDevices => _project.ControlElectronics.GetControlUnits();

    protected override IControlUnitAdapter? GetDevice(string changedObjectId)
    {
        return _project.ControlElectronics.GetControlUnit(changedObjectId);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Existence entries are collected for the created-or-removed notification only and handed
        // on as event args to OnSizerDeviceCreatedOrRemoved.
        var exist = notifications.CollectObjectExistenceEntries(ControlElectronicsNotifications.ControlUnitCreatedOrRemoved);

        OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(exist));
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type through base.GetType.
    /// </summary>
    Type IChangeNotifiable.GetType() => base.GetType();
}
