/*
 * Keeps a notifiable object subscribed to change notifications for the project objects it depends
 * on: axes, their converters, motors, line modules and braking modules. Each OnXxx handler takes a
 * batch of occurred notifications, pulls out object-existence entries for one notification id, and
 * turns deletions into unregistrations and creations into registrations, always handling deletions
 * first. The registrations themselves go through the injected change observer. A private
 * dictionary records which axes are registered and which converter each one has. Converter
 * subscriptions can therefore be moved or dropped along with their axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Commons;

/// <summary>
/// The observer, project and notifiable are captured for the object's whole life; every
/// registration and unregistration is issued on behalf of the same notifiable.
/// </summary>
public sealed class DcLinkRegistrationHelper(IChangeObserver changeObserver, IReadOnlyProject project, IChangeNotifiable notifiable)
{
    /// <summary>
    /// Maps each registered axis id to its registered converter id, or to string.Empty while the
    /// axis has none; an axis is registered exactly when it is a key here.
    /// </summary>
    private readonly Dictionary<string, string> _axisAndConverterIds = new();
    /// <summary>
    /// One fixed notification set shared by every braking module registration, so callers of the
    /// braking module methods pass no set of their own.
    /// </summary>
    private readonly HashSet<int> _brakingModuleNotifications = [81000];

    public void Register(string deviceId, HashSet<int> notifications)
    {
        changeObserver.Register(notifiable, deviceId, notifications);
    }

    public void UnRegisterAll()
    {
        changeObserver.UnRegisterAll(notifiable);
    }

    public void OnDcLinkAssignmentChanged(
        IReadOnlySet<OccurredNotifications> notifications,
        HashSet<int> axisNotifications,
        HashSet<int> converterNotifications,
        HashSet<int> motorNotifications)
    {
        // Cheap early exit: when no notification in the batch carries id 80001, nothing is
        // projected or enumerated.
        if (!notifications.Any(x => x.GetNotificationIds().Contains(80001)))
            return;

        // ToList fixes the outer list, but each ExistenceChanges sequence stays deferred and is
        // read again by both loops below; null AdditionalInfo entries are skipped before
        // flattening.
        var existenceChanges = notifications
            .Where(n => n.GetNotificationIds().Any(notification => notification == 80001))
            .Select(n => new
            {
                n.ObjectId,
                ExistenceChanges = n.GetNotifications().Select(x => x.AdditionalInfo).Where(x => x != null)
                    .SelectMany(x => x!.ObjectExistenceChanges),
            })
            .ToList();

        // Deletions run before creations, so an id deleted and recreated in one batch ends up
        // registered.
        foreach (var change in existenceChanges.SelectMany(change => change.ExistenceChanges
                     .Where(c => c.ChangeType == ObjectChangeType.Deleted).Select(x => x.ChangedObjectId)))
        {
            // Only axes this helper tracks are unregistered; unknown deleted ids are ignored.
            if (_axisAndConverterIds.ContainsKey(change))
            {
                UnRegisterFromAxis(change);
                // The motor is found through the project's axis; if the project returns no axis or
                // no motor id, no motor is unregistered.
                var mId = project.GetAxis(change)?.GetMotorId();

                if (mId != null)
                    changeObserver.UnRegister(notifiable, mId);
            }
        }

        foreach (var change in existenceChanges.SelectMany(change => change.ExistenceChanges
                     .Where(c => c.ChangeType == ObjectChangeType.Created).Select(x => x.ChangedObjectId)))
        {
            // A created id counts only if the project resolves it to an axis; any other object id
            // is skipped.
            var axis = project.GetAxis(change);

            if (axis != null)
            {
                RegisterForAxis(change, axisNotifications, converterNotifications);
                var mId = project.GetAxis(axis.Id)?.GetMotorId();
                if (mId != null)
                    RegisterForMotor(mId, motorNotifications);
            }
        }
    }

    public void OnLineModuleCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications, HashSet<int> lineModuleNotifications)
    {
        // Materialized once because the list is read three times: by Any and by the two filtered
        // loops.
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(80022).ToList();
        if (!objectExistenceEntries.Any())
        {
            return;
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Deleted))
        {
            UnregisterFromLineModule(change.ChangedObjectId);
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Created))
        {
            RegisterForLineModule(change.ChangedObjectId, lineModuleNotifications);
        }
    }

    public void OnMotorCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications, HashSet<int> motorNotifications)
    {
        // Entries for three notification ids are merged, and Union drops entries that are equal
        // under the entry type's default equality; the query is not materialized and is
        // re-evaluated by Any and each loop.
        var objectExistenceChanges = notifications.CollectObjectExistenceEntries(20001)
            .Union(notifications.CollectObjectExistenceEntries(20013))
            .Union(notifications.CollectObjectExistenceEntries(20002));

        if (!objectExistenceChanges.Any())
        {
            return;
        }
        
        foreach (var change in objectExistenceChanges.Where(x => x.ChangeType == ObjectChangeType.Deleted))
        {
            // Motors are not tracked in the dictionary, so every deleted motor id is unregistered
            // without a check.
            changeObserver.UnRegister(notifiable, change.ChangedObjectId);
        }
        
        foreach (var change in objectExistenceChanges.Where(x => x.ChangeType == ObjectChangeType.Created))
        {
            RegisterForMotor(change.ChangedObjectId, motorNotifications);
        }
    }
    
    public void RegisterForLineModule(string lineModuleId, HashSet<int> lineModuleNotifications)
    {
        changeObserver.Register(notifiable, lineModuleId, lineModuleNotifications);
    }

    public void UnregisterFromLineModule(string lineModuleId)
    {
        changeObserver.UnRegister(notifiable, lineModuleId);
    }

    public void OnBrakingModuleCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
    {
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(80021).ToList();
        if (!objectExistenceEntries.Any())
        {
            return;
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Deleted))
        {
            UnregisterFromBrakingModule(change.ChangedObjectId);
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Created))
        {
            RegisterForBrakingModule(change.ChangedObjectId);
        }
    }

    public void RegisterForBrakingModule(string brakingModuleId)
    {
        changeObserver.Register(notifiable, brakingModuleId, _brakingModuleNotifications);
    }

    public void UnregisterFromBrakingModule(string brakingModuleId)
    {
        changeObserver.UnRegister(notifiable, brakingModuleId);
    }
    
    public void OnAxisCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications, HashSet<int> axisNotifications, HashSet<int> converterNotifications)
    {
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(15011).ToList();
        if (!objectExistenceEntries.Any())
        {
            return;
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Deleted))
        {
            // The dictionary guard avoids unregistering axes that were never registered here;
            // deleting a tracked axis also drops its converter subscription.
            if (_axisAndConverterIds.ContainsKey(change.ChangedObjectId))
            {
                UnRegisterFromAxis(change.ChangedObjectId);
            }
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Created))
        {
            // Skips axes already tracked, for example ones registered earlier through
            // OnDcLinkAssignmentChanged.
            if (!_axisAndConverterIds.ContainsKey(change.ChangedObjectId))
            {
                RegisterForAxis(change.ChangedObjectId, axisNotifications, converterNotifications);
            }
        }
    }

    public void RegisterForAxis(string axisId, HashSet<int> axisNotifications, HashSet<int> converterNotifications)
    {
        // Clears any earlier registration first, so a repeated call re-subscribes instead of
        // making Add throw on a duplicate key.
        UnRegisterFromAxis(axisId);
        changeObserver.Register(notifiable, axisId, axisNotifications);
        // The axis is recorded with an empty converter before any lookup, so it stays tracked even
        // when no converter is found.
        _axisAndConverterIds.Add(axisId, string.Empty);

        var convId = project.GetAxis(axisId)?.GetConverter()?.Id;
        // A missing axis, missing converter, or blank converter id leaves the axis registered
        // without a converter.
        if (string.IsNullOrWhiteSpace(convId))
        {
            return;
        }

        RegisterForConverter(axisId, convId, converterNotifications);
    }

    public void UnRegisterFromAxis(string axisId)
    {
        if (_axisAndConverterIds.TryGetValue(axisId, out var id))
        {
            UnRegisterFromConverter(id);
        }

        changeObserver.UnRegister(notifiable, axisId);
        // Remove on an untracked id does nothing, so this method can be called for any id.
        _axisAndConverterIds.Remove(axisId);
    }

    public void OnConverterCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications, HashSet<int> converterNotifications)
    {
        var objectExistenceEntries = notifications.CollectObjectExistenceEntries(20005).ToList();
        if (!objectExistenceEntries.Any())
        {
            return;
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Deleted))
        {
            // Only converters currently linked to some tracked axis are unregistered.
            if (_axisAndConverterIds.ContainsValue(change.ChangedObjectId))
            {
                UnRegisterFromConverter(change.ChangedObjectId);
            }
        }

        foreach (var change in objectExistenceEntries.Where(x => x.ChangeType == ObjectChangeType.Created))
        {
            if (!_axisAndConverterIds.ContainsValue(change.ChangedObjectId))
            {
                // A created converter is attached only when the project maps it to an axis and
                // that axis is already tracked; otherwise it is skipped.
                var axisId = project.GetAxisByDevice(change.ChangedObjectId)?.Id;
                if (axisId is null)
                    continue;

                if (!_axisAndConverterIds.TryGetValue(axisId, out _))
                    continue;
                    
                RegisterForConverter(axisId, change.ChangedObjectId, converterNotifications);
            }
        }
    }

    public void RegisterForConverter(string axisId, string converterId, HashSet<int> converterNotifications)
    {
        changeObserver.Register(notifiable, converterId, converterNotifications);
        // The indexer overwrites the axis's previous converter id; the earlier converter is not
        // unregistered here.
        _axisAndConverterIds[axisId] = converterId;
    }

    public void UnRegisterFromConverter(string converterId)
    {
        changeObserver.UnRegister(notifiable, converterId);
        // FirstOrDefault on the dictionary returns a default pair with a null Key when nothing
        // matches, which the check below relies on; only the first axis holding this converter id
        // is cleared.
        var keyPair = _axisAndConverterIds.FirstOrDefault(x => x.Value == converterId);
        var assignedAxisId = keyPair.Key;
        
        if (assignedAxisId == null)
        {
            return;
        }

        // The axis stays tracked with no converter, so a later creation of a converter for it can
        // attach again.
        _axisAndConverterIds[assignedAxisId] = string.Empty;
    }
    
    public void RegisterForMotor(string motorId, HashSet<int> motorNotifications)
    {
        // Motor registrations are not tracked, so nothing stops the same motor from being
        // registered more than once.
        changeObserver.Register(notifiable, motorId, motorNotifications);
    }
}
