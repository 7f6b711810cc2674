/*
 * Extends the single-axis arrangement strategy so that a multi-axis DC link also follows changes
 * on its line modules, its braking modules and the project's control units. RegisterForEvents
 * subscribes this instance to each such object's id with a fixed set of notification numbers, on
 * top of what the base registers. Notify first keeps those subscriptions in step with objects
 * being created or deleted, reading the existence changes from notifications 80022, 80021 and
 * 15002. It then hands the same set to the base. GetInputData gathers the item inputs, arrangement
 * order, DC link data, validation flag and power-component switch into one input record.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement;

public sealed class GetMultiAxisArrangementControllerStrategy : GetSingleAxisArrangementControllerStrategy
{
    /// <summary>
    /// Notification numbers used when subscribing to each line module id; the braking module,
    /// control electronics and control unit sets below are used the same way for their own ids.
    /// </summary>
    private readonly HashSet<int> _lineModuleNotifications = [40002, 40003, 40005];

    private readonly HashSet<int> _brakingModuleNotifications = [81000];

    private readonly HashSet<int> _controlElectronicsNotifications = [15002, 15001, 15003];

    private readonly HashSet<int> _controlUnitNotifications = [90102];

    public GetMultiAxisArrangementControllerStrategy(IChangeObserver changeObserver, IProject project, string dcLinkId, IArrangementInputCollector inputCollector) : base(changeObserver, project, dcLinkId, inputCollector)
    {
        // Replaces the base set of DC link notifications; it includes 80022 and 80021, whose
        // existence changes drive the line and braking module handlers in Notify.
        NotificationsForDcLink = new HashSet<int> { 80002, 80022, 80021, 80016, 80029, 80017, 80036, 80037, 80039 };
    }

    public override void RegisterForEvents()
    {
        base.RegisterForEvents();

        // Only modules present at this moment are subscribed here; modules added later are picked
        // up by the handlers that Notify calls.
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            RegisterForLineModule(lineModule.Id);
        }

        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            RegisterForBrakingModule(brakingModule.Id);
        }

        // Control electronics notifications are registered once, on the project group id; 15002 in
        // that set is what OnControlUnitCreatedOrRemoved reads to track control units.
        _changeObserver.Register(this, _project.GetProjectGroupId(), _controlElectronicsNotifications);

        foreach (var controlUnitAdapter in _project.ControlElectronics.GetControlUnits())
        {
            RegisterForControlUnit(controlUnitAdapter.Id);
        }
    }

    /// <summary>
    /// The validation flag is true only when the DC link result is exactly Ok; any other
    /// result yields false.
    /// </summary>
    public override GetDcLinkArrangementInput GetInputData()
    {
        var itemInputs = _inputCollector.GetItemInputs(_dcLink).ToArray();

        // The arrangement order stays null when the DC link returns none, rather than becoming an
        // empty array.
        var arrangementOrder = _dcLink.GetArrangementOrderData()?.ToArray();

        var dataForDcLink = _inputCollector.GetDataForDcLink(_dcLink.Id);

        var validation = _dcLink.GetValidationResult() == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok;

        var showPowerComponents = _dcLink.GetShowPowerComponents();

        return new GetDcLinkArrangementInput(itemInputs, arrangementOrder, dataForDcLink, validation, showPowerComponents);
    }

    private void RegisterForLineModule(string lineModuleId)
    {
        _changeObserver.Register(this, lineModuleId, _lineModuleNotifications);
    }

    private void RegisterForControlUnit(string cuId)
    {
        _changeObserver.Register(this, cuId, _controlUnitNotifications);
    }

    private void RegisterForBrakingModule(string brakingModuleId)
    {
        _changeObserver.Register(this, brakingModuleId, _brakingModuleNotifications);
    }

    private void UnRegisterFromBrakingModule(string brakingModuleId)
    {
        _changeObserver.UnRegister(this, brakingModuleId);
    }

    private void UnRegisterFromControlUnit(string cuId)
    {
        _changeObserver.UnRegister(this, cuId);
    }

    private void UnRegisterFromLineModule(string lineModuleId)
    {
        _changeObserver.UnRegister(this, lineModuleId);
    }

    public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Subscriptions are adjusted before the base sees the notifications, so ids of objects
        // created in this batch are already registered when base.Notify runs.
        OnLineModuleCreatedOrRemoved(notifications);
        OnBrakingModuleCreatedOrRemoved(notifications);
        OnControlUnitCreatedOrRemoved(notifications);
        base.Notify(notifications);
    }

    private void OnLineModuleCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Collects the additional info of every 80022 notification in the batch and drops entries
        // without any; an empty result means no line module was added or removed.
        var notificationsFromDcLink = notifications
                .SelectMany(x => x.GetNotifications())
                .Where(x => x.NotificationId == 80022)
                .Select(x => x.AdditionalInfo)
                .Where(x => x is not null)
                .ToArray();

        if (notificationsFromDcLink.Length == 0)
        {
            return;
        }

        // A notification counts as a deletion if any of its changes is Deleted, and then every
        // changed id in it is unregistered, not only the deleted ones. Removal runs before
        // creation, so an id handled by both loops ends up registered.
        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Deleted))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            UnRegisterFromLineModule(changedObject.ChangedObjectId);
        }

        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Created))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            RegisterForLineModule(changedObject.ChangedObjectId);
        }
    }

    private void OnBrakingModuleCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Same steps as the line module handler, keyed on 80021 and using the braking module
        // notification set.
        var notificationsFromDcLink = notifications
                .SelectMany(x => x.GetNotifications())
                .Where(x => x.NotificationId == 80021)
                .Select(x => x.AdditionalInfo)
                .Where(x => x is not null)
                .ToArray();

        if (notificationsFromDcLink.Length == 0)
        {
            return;
        }

        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Deleted))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            UnRegisterFromBrakingModule(changedObject.ChangedObjectId);
        }

        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Created))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            RegisterForBrakingModule(changedObject.ChangedObjectId);
        }
    }

    private void OnControlUnitCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Same steps again, keyed on 15002 and applied to each control unit id; 15002 is
        // subscribed on the project group id in RegisterForEvents, not in the DC link set.
        var notificationsFromDcLink = notifications
            .SelectMany(x => x.GetNotifications())
            .Where(x => x.NotificationId == 15002)
            .Select(x => x.AdditionalInfo)
            .Where(x => x is not null)
            .ToArray();

        if (notificationsFromDcLink.Length == 0)
        {
            return;
        }

        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Deleted))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            UnRegisterFromControlUnit(changedObject.ChangedObjectId);
        }

        foreach (var changedObject in notificationsFromDcLink
                     .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Created))
                     .SelectMany(x => x.ObjectExistenceChanges))
        {
            RegisterForControlUnit(changedObject.ChangedObjectId);
        }
    }
}
