/*
 * Watches project notifications and one project setting, and calls a refresh callback when the
 * drive overview may be out of date. Initialize subscribes to setting changes, registers two sets
 * of notification ids, and then refreshes once; Deinitialize undoes both subscriptions. Existence
 * notifications also keep per-object registrations in step with objects that are created or
 * deleted. Any change notification re-registers the fixed sets and refreshes.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.DriveOverview.UI.Backend;

public sealed class DriveOverviewRefreshController(IProject project, IChangeObserver changeObserver, Action refreshHandler) : IController, IChangeNotifiable
{
    private readonly IProject _project = project;
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly Action _refreshHandler = refreshHandler;
    /// <summary>
    /// These ids are handled by OnCreatedRemoved, which also registers each newly created object
    /// for the id that reported it.
    /// </summary>
    private readonly HashSet<int> _existanceNotifications =
            [
                15011,
                15013,
                15012,
            ];

    /// <summary>
    /// A notification with any id in this set causes a re-registration and a refresh.
    /// </summary>
    private readonly HashSet<int> _changeNotifications =
        new()
        {
            15024,
            15025,
            15020,
            15026,
            60001,
            60003,
            60002,
            20001,
            20013,
            20002,
            20003,
            20007,
            20010,
            20004,
            20102,
            20104,
            80001,
            30004,
            20105,
            40005,
        };

    private void _projectSettingHandler(object sender, string settingKey)
    {
        // Only the sorting-mode setting triggers a refresh; other setting keys are ignored.
        if (settingKey == "DriveOverviewToolbar_SelectedSortingMode")
        {
            _refreshHandler?.Invoke();
        }
    }

    public void Initialize()
    {
        _project.ProjectSettings.ProjectSettingChanged += _projectSettingHandler;
        _changeObserver.RegisterAll(this, _existanceNotifications);
        _changeObserver.RegisterAll(this, _changeNotifications);

        // Refreshes once at start so the overview has data before any notification arrives.
        _refreshHandler?.Invoke();
    }

    public void Deinitialize()
    {
        _project.ProjectSettings.ProjectSettingChanged -= _projectSettingHandler;
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        foreach (var item in notifications)
        {
            // Each existence id is passed on alone, so a created object is registered for exactly
            // that one id.
            item.GetNotifications()
                .InvokeWhen(15011, x => { OnCreatedRemoved(x, 15011); })
                .InvokeWhen(15013, x => { OnCreatedRemoved(x, 15013); })
                .InvokeWhen(15012, x => { OnCreatedRemoved(x, 15012); });

            // Checked for each notification set, so one batch can refresh several times, and a set
            // with both kinds of id can refresh twice.
            if (item.GetNotifications().Any(x => _changeNotifications.Contains(x.NotificationId)))
            {
                OnChangeNotification();
            }
        }
    }

    private void OnChangeNotification()
    {
        // Clearing all registrations first drops the per-object ones added by OnCreatedRemoved,
        // leaving only the two fixed sets.
        _changeObserver.UnRegisterAll(this);

        _changeObserver.RegisterAll(this, _existanceNotifications);
        _changeObserver.RegisterAll(this, _changeNotifications);
        _refreshHandler?.Invoke();
    }

    private void OnCreatedRemoved(ObjectExistenceInfo ojectExistance, params int[] notificationIds)
    {
        // Guards the params array; the calls in this class always pass exactly one id.
        if (notificationIds == null || notificationIds.Length == 0)
        {
            throw new ArgumentException("missing notification ids");
        }

        var removed = ojectExistance.ObjectExistenceChanges.Where(x => x.ChangeType == ObjectChangeType.Deleted);
        var created = ojectExistance.ObjectExistenceChanges.Where(x => x.ChangeType == ObjectChangeType.Created);

        // Deleted objects are unregistered before created ones are registered; the overview then
        // refreshes once for this existence info.
        foreach (var object4remove in removed)
        {
            _changeObserver.UnRegister(this, object4remove.ChangedObjectId);
        }

        foreach (var object4create in created)
        {
            _changeObserver.Register(this, object4create.ChangedObjectId, notificationIds.ToHashSet());
        }

        _refreshHandler?.Invoke();
    }

    #region IChangeNotifiable

    /// <summary>
    /// The explicit interface member forwards to object.GetType, so it returns the runtime type.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    #endregion
}
