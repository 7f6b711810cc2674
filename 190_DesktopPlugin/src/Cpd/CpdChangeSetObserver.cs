/*
 * Turns graph change sets into notifications for line-side device watchers. For each provider pair
 * of device type and notification id, it collects the devices whose logical connections were
 * created or removed and reports them as existence entries under the project group id. Storage
 * changes yield no notifications. SetProject has to run before CheckGraphChanges so the entries
 * carry the current project's group id.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Cpd;

/// <inheritdoc cref="Shared.Common.Infrastructure.Commons.ChangeListener.ChangeSetObserver" />
internal sealed class CpdChangeSetObserver : ChangeSetObserver, ICpdChangeSetObserver
{
    /// <summary>
    /// Each entry pairs a device type with the notification id raised for it; DriveSystemProvider
    /// listens for 5001 under the project group id.
    /// </summary>
    private readonly ProviderInfo[] _providers =
    [
        new ProviderInfo(Guids4Plugin.DriveSystemDeviceTypeId, 5001),
        new ProviderInfo(Guids4Plugin.FrequencyConverterDeviceTypeId, 5002),
        new ProviderInfo(Guids4Plugin.LineModuleDeviceTypeId, 5003),
    ];

    /// <summary>
    /// Set by SetProject and used as the object id of every notification this observer produces.
    /// </summary>
    private string _projectGroupId = string.Empty;

    public void SetProject(IReadOnlyProject project)
    {
        _projectGroupId = project.GetProjectGroupId();
    }

    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var notifications = new HashSet<OccurredNotifications>();

        foreach (var provider in _providers)
        {
            HandleConnectionChanges(changeSet, notifications, provider);
        }

        return notifications;
    }

    private void HandleConnectionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications, ProviderInfo provider)
    {
        var createdDeviceIds = changeSet.CreatedLogicalConnections
            .GetAffectedDeviceIds(provider.DeviceTypeId.ToString())
            .Select(id => new ObjectExistenceEntry(id, ObjectChangeType.Created));
        var removedDeviceIds = changeSet.RemovedLogicalConnections
            .GetAffectedDeviceIds(provider.DeviceTypeId.ToString())
            .Select(id => new ObjectExistenceEntry(id, ObjectChangeType.Deleted));

        // ToHashSet collapses entries that are equal under ObjectExistenceEntry's equality, so one
        // device and change type is reported once.
        var changeEntries = createdDeviceIds.Concat(removedDeviceIds).ToHashSet();
        // A provider with no affected devices adds nothing, so its notification id is not raised.
        if (changeEntries.Any())
        {
            // All entries of one provider go into a single tuple keyed by the project group id.
            var existenceChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> { new(_projectGroupId, changeEntries) };
            AddNotifications(changeNotifications, existenceChanges, provider.NotificationId);
        }
    }

    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        // Storage changes are ignored; the result is always a new empty set.
        return new HashSet<OccurredNotifications>();
    }

    private sealed record ProviderInfo(Guid DeviceTypeId, int NotificationId);
}
