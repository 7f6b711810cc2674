/*
 * Filters a GraphChangeSet down to the objects a plugin cares about: devices, extensible groups,
 * axes and networks whose articles, containers, properties or existence changed. Each public
 * method reads only the change lists it needs (created, removed or changed articles, containers,
 * devices, groups and networks), matches them by device type id, container type or the group's
 * GroupTypeId property, and collects the ids of the affected owners. Results come as id sets, as a
 * bool that stops at the first hit, as ObjectExistenceEventArgs that is null when nothing matched,
 * or as tuples that pair a parent or project id with one created or deleted entry. The class holds
 * no state, so the methods can be called in any order and any number of times on the same change
 * set.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.PlugIn.GraphChangeSetHelper;

public static class GraphChangeSetHelper
{
    /// <summary>
    /// Key of the group property that holds a group's type id. Callers compare its value to a Guid
    /// turned to text with ToString(), which gives the lowercase hyphenated form, and the compare
    /// is an ordinal, case-sensitive string equality.
    /// </summary>
    private const string GroupTypeIdPropertyName = "GroupTypeId";

    /// <summary>
    /// Returns ids of devices of the given type that gained or lost an article directly in a
    /// container of the given type. Created articles are traced through their own device; removed
    /// articles through the container recorded in the removal. Removed containers are not looked at
    /// here, and the set removes duplicates, so a device with three new articles yields its id
    /// once.
    /// </summary>
    public static HashSet<string> WereArticlesCreatedOrRemovedInContainerUnderDevice(string sizerDeviceType, string containerType, GraphChangeSet changeSet)
    {
        var ids = new HashSet<string>();

        // The device-type check uses ?. so articles with no device drop out before the later
        // GetDevice().Id, which therefore always finds a device.
        ids.UnionWith(changeSet.CreatedArticles.Where(article => article.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(article => article.GetParentContainer()?.ContainerType == containerType).Select(article => article.GetDevice().Id).ToHashSet());

        // The container-type check runs first and drops removals with no recorded container, so
        // the following GetDevice() is never called on null.
        ids.UnionWith(changeSet.RemovedArticles.Where(articleRemoval => articleRemoval.ArticleContainer?.ContainerType == containerType)
            .Where(articleRemoval => articleRemoval.ArticleContainer.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Select(articleRemoval => articleRemoval.ArticleContainer.GetDevice().Id).ToHashSet());

        return ids;
    }
    
    /// <summary>
    /// Same question as the device version, but the owner is the extensible group that holds the
    /// container, and every argument is checked up front: a null or empty type string or a null
    /// change set throws.
    /// </summary>
    public static HashSet<string> WereArticlesCreatedOrRemovedInContainerUnderGroup(string sizerExtGroupType, string containerType, GraphChangeSet changeSet)
    {
        ArgumentException.ThrowIfNullOrEmpty(sizerExtGroupType);
        ArgumentException.ThrowIfNullOrEmpty(containerType);
        ArgumentNullException.ThrowIfNull(changeSet);
        
        var ids = new HashSet<string>();
        
        // Created and removed articles are both reduced to their container, then kept only when
        // the container type and its group's GroupTypeId both match; the group's Id goes into the
        // set.
        ids.UnionWith(changeSet.CreatedArticles
            .Select(article => article.GetParentContainer())
            .Where(container => container?.ContainerType == containerType && container.GetGroup()?.Type.GroupTypeId == sizerExtGroupType)
            .Select(x => x.GetGroup().Id));
        ids.UnionWith(changeSet.RemovedArticles
            .Select(articleRemoval => articleRemoval.ArticleContainer)
            .Where(container => container?.ContainerType == containerType && container.GetGroup()?.Type.GroupTypeId == sizerExtGroupType)
            .Select(x => x.GetGroup().Id));
        // Removed containers count by their recorded group alone; their container type is not
        // compared here, so removing a container of any type under a matching group reports that
        // group.
        ids.UnionWith(changeSet.RemovedArticleContainers
            .Where(containerRemoval => containerRemoval.ExtensibleGroup?.Type.GroupTypeId == sizerExtGroupType)
            .Select(x => x.ExtensibleGroup.Id));
        
        return ids;
    }

    /// <summary>
    /// Shortcut that excludes no container types, so every container under a matching device
    /// counts.
    /// </summary>
    public static HashSet<string> WereArticlesCreatedOrRemovedInContainerUnderDevice(string sizerDeviceType, GraphChangeSet changeSet)
    {
        return WereArticlesCreatedOrRemovedInContainerUnderDevice(sizerDeviceType, changeSet, new List<string>());
    }

    /// <summary>
    /// Reports devices of the given type that had articles created or removed, or containers
    /// removed, in any container whose type is not in excludedContainerTypes. An article without a
    /// parent container has a null type, which passes unless the exclusion list holds null.
    /// </summary>
    public static HashSet<string> WereArticlesCreatedOrRemovedInContainerUnderDevice(string sizerDeviceType, GraphChangeSet changeSet, ICollection<string> excludedContainerTypes)
    {
        var ids = new HashSet<string>();

        // Filters by device type first, which ensures GetDevice() is not null when the id is
        // selected.
        ids.UnionWith(changeSet.CreatedArticles.Where(article => article.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(article => excludedContainerTypes.Contains(article.GetParentContainer()?.ContainerType) == false).Select(article => article.GetDevice().Id).ToHashSet());

        ids.UnionWith(changeSet.RemovedArticles.Where(articleRemoval => articleRemoval.ArticleContainer?.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(articleRemoval => excludedContainerTypes.Contains(articleRemoval.ArticleContainer?.ContainerType) == false).Select(articleRemoval => articleRemoval.ArticleContainer.GetDevice().Id).ToHashSet());

        // Removed containers are matched through the device stored on the removal record, not by
        // looking up the container's device.
        ids.UnionWith(changeSet.RemovedArticleContainers.Where(articleRemoval => articleRemoval.Device?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(articleRemoval => excludedContainerTypes.Contains(articleRemoval.ArticleContainer?.ContainerType) == false).Select(articleRemoval => articleRemoval.Device?.Id).ToHashSet());
        
        return ids;
    }

    /// <summary>
    /// Yes/no form for one specific device: true as soon as a created or removed article in a
    /// container of the given type belongs to the device with relevantParentDeviceId. Created
    /// articles are scanned before removed ones; with no match in either list the result is false.
    /// </summary>
    public static bool WereArticlesCreatedOrRemovedInContainerUnderDevice(GraphChangeSet changes, string containerType, string relevantParentDeviceId)
    {
        foreach (var createdArticled in changes.CreatedArticles.Where(x => x.GetParentContainer()?.ContainerType == containerType))
        {
            var device = createdArticled.GetDevice();
            if (device != null && device.Id == relevantParentDeviceId)
            {
                return true;
            }
        }

        foreach (var removedArticle in changes.RemovedArticles.Where(x => x.ArticleContainer?.ContainerType == containerType))
        {
            // The device is read from the container recorded in the removal; a removal without a
            // container yields null and is skipped.
            var device = removedArticle.ArticleContainer?.GetDevice();
            if (device != null && device.Id == relevantParentDeviceId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Like the created-or-removed version but reads only ArticleChanges, so it reports devices
    /// whose existing articles had property changes in a container of the given type.
    /// </summary>
    public static HashSet<string> WereArticlesChangedInContainerUnderDevice(string sizerDeviceType, string containerType, GraphChangeSet changes)
    {
        var ids = new HashSet<string>();

        ids.UnionWith(changes.ArticleChanges.Where(article => article.Article.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(article => article.Article.GetParentContainer()?.ContainerType == containerType).Select(article => article.Article.GetDevice().Id).ToHashSet());

        return ids;
    }

    /// <summary>
    /// Single-device yes/no check over ArticleChanges. Unlike the set version it tolerates null
    /// entries and null articles through ?. and only throws when the change set itself is null.
    /// </summary>
    public static bool WereArticlesChangedInContainerUnderDevice(GraphChangeSet changes, string containerType, string relevantParentDeviceId)
    {
        ArgumentNullException.ThrowIfNull(changes);
        foreach (var articleChange in changes.ArticleChanges.Where(x => x?.Article?.GetParentContainer()?.ContainerType == containerType))
        {
            var device = articleChange?.Article?.GetDevice();
            if (device != null && device.Id == relevantParentDeviceId)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Shortcut that excludes no container types.
    /// </summary>
    public static HashSet<string> WereArticlesChangedAtDevice(string sizerDeviceType, IEnumerable<ArticleChange> articleChanges)
    {
        return WereArticlesChangedAtDevice(sizerDeviceType, articleChanges, new List<string>());
    }
    
    /// <summary>
    /// Works on any sequence of ArticleChange, not a whole change set, and returns ids of devices
    /// of the given type whose articles changed outside the excluded container types. Example:
    /// excluded {"Buffer"}, a change in a "Buffer" container is dropped, a change in an "Output"
    /// container adds its device's id.
    /// </summary>
    public static HashSet<string> WereArticlesChangedAtDevice(string sizerDeviceType, IEnumerable<ArticleChange> articleChanges, ICollection<string> excludedContainerTypes)
    {
        var ids = new HashSet<string>();

        ids.UnionWith(articleChanges
            .Where(articleChange => articleChange?.Article?.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(articleChange => excludedContainerTypes.Contains(articleChange?.Article?.GetParentContainer()?.ContainerType) == false)
            .Select(articleChange => articleChange?.Article?.GetDevice()?.Id).ToHashSet());

        return ids;
    }

    /// <summary>
    /// Returns ids of devices of the given type where a container of the given type was created or
    /// removed. Created containers find their device with GetDevice(); removals use the Device
    /// stored on the removal record.
    /// </summary>
    public static HashSet<string> WereArticleContainersCreatedOrRemovedInDevice(string sizerDeviceType, string containerType, GraphChangeSet changes)
    {
        var ids = new HashSet<string>();
        ids.UnionWith(changes.CreatedArticleContainers
            .Where(articleContainer => articleContainer.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(articleContainer => articleContainer.ContainerType == containerType)
            .Select(articleContainer => articleContainer.GetDevice().Id).ToHashSet());

        ids.UnionWith(changes.RemovedArticleContainers.Where(articleRemoval => articleRemoval.Device?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Where(articleRemoval => articleRemoval.ArticleContainer?.ContainerType == containerType)
            .Select(articleRemoval => articleRemoval.Device.Id).ToHashSet());

        return ids;
    }

    /// <summary>
    /// Yes/no form for one device id: true on the first created or removed container of the given
    /// type under it, checking created containers first.
    /// </summary>
    public static bool WereArticleContainersCreatedOrRemovedInDevice(GraphChangeSet changes, string relevantContainerType, string relevantDeviceId)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        foreach (var createdArticleContainer in changes.CreatedArticleContainers)
        {
            if (createdArticleContainer.ContainerType == relevantContainerType)
            {
                if (createdArticleContainer.GetDevice()?.Id == relevantDeviceId)
                {
                    return true;
                }
            }
        }

        foreach (var removedArticleContainer in changes.RemovedArticleContainers)
        {
            // The type is read straight from the removal's ArticleContainer, so each removal
            // record here is expected to carry a container.
            if (removedArticleContainer.ArticleContainer.ContainerType == relevantContainerType)
            {
                if (removedArticleContainer.Device?.Id == relevantDeviceId)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Collects created and removed devices as existence entries, filtered by device type and by
    /// parent group id. Guid.Empty turns off the type filter and a null or empty parent id turns
    /// off the group filter, so (Guid.Empty, "") reports every created and removed device. Returns
    /// null rather than an empty args object when nothing matched.
    /// </summary>
    public static ObjectExistenceEventArgs WereDevicesCreatedOrRemoved(GraphChangeSet changes, Guid relevantDeviceTypeId, string relevantParentId)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        List<ObjectExistenceEntry> objectExisternceEntries = new();

        foreach (var createdDevice in changes.CreatedDevices)
        {
            // The Guid is compared as text against DeviceTypeId, so both sides must use the same
            // formatting and letter case.
            if (createdDevice.DeviceType.DeviceTypeId == relevantDeviceTypeId.ToString() || relevantDeviceTypeId == Guid.Empty)
            {
                if (createdDevice.GetGroup()?.Id == relevantParentId || string.IsNullOrEmpty(relevantParentId))
                {
                    objectExisternceEntries.Add(new ObjectExistenceEntry(createdDevice.Id, ObjectChangeType.Created));
                }
            }
        }

        foreach (var removedDeviceRemoval in changes.RemovedDevices)
        {
            if (removedDeviceRemoval.Device.DeviceType.DeviceTypeId == relevantDeviceTypeId.ToString() || relevantDeviceTypeId == Guid.Empty)
            {
                // For removed devices the parent is taken from the group stored on the removal
                // record, not from the device.
                if (removedDeviceRemoval.Group?.Id == relevantParentId || string.IsNullOrEmpty(relevantParentId))
                {
                    objectExisternceEntries.Add(new ObjectExistenceEntry(removedDeviceRemoval.Device.Id, ObjectChangeType.Deleted));
                }
            }
        }
        
        // Callers must handle null, which stands for nothing to report.
        return objectExisternceEntries.Count > 0 ? new ObjectExistenceEventArgs(objectExisternceEntries) : null;
    }

    /// <summary>
    /// Builds one tuple per created device of the given type, pairing its parent group id (null
    /// when it has no group) with a set holding a single Created entry. A Tuple compares its items
    /// with Equals, and a HashSet keeps reference equality, so two devices under the same group
    /// give two separate tuples rather than one merged entry.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetGroupIdsWithCreatedDeviceIds(GraphChangeSet changes, Guid relevantDeviceTypeId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        var sizerDeviceType = relevantDeviceTypeId.ToString();
        ids.UnionWith(changes.CreatedDevices
            .Where(device => device?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Select(device => new Tuple<string, HashSet<ObjectExistenceEntry>>(device?.GetGroup()?.Id, new HashSet<ObjectExistenceEntry>
            {
                new(device?.Id, ObjectChangeType.Created)
            }))
            .ToHashSet());

        return ids;
    }

    /// <summary>
    /// One tuple per created extensible group of the given type, each keyed by the same projectId
    /// and holding that group's Created entry. Groups that are not extensible groups are skipped by
    /// the pattern match.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetCreatedGroupIdsWithProjectId(GraphChangeSet changes, ExtensibleGroupType groupType, string projectId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.CreatedGroups
            .Where(group => group is IReadOnlyExtensibleGroup extGroup && extGroup.Type == groupType)
            .Select(group => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(group.Id, ObjectChangeType.Created)
            })).ToHashSet());
        return ids;
    }
    
    /// <summary>
    /// One tuple per created motion control network, all keyed by projectId. Distinct removes
    /// repeated networks under the network type's default equality before the tuples are built.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetCreatedNetworkIdsWithProjectId(GraphChangeSet changes, string projectId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.CreatedNetworks
            .Where(x => x.Type is MotionControlNetworkType)
            .Distinct()
            .Select(network => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(network.Id, ObjectChangeType.Created)
            })).ToHashSet());
        return ids;
    }
    
    /// <summary>
    /// Mirror of the created-network version over RemovedNetworks, marking each entry Deleted.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetRemovedNetworkIdsWithProjectId(GraphChangeSet changes, string projectId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.RemovedNetworks
            .Where(x => x.Type is MotionControlNetworkType)
            .Distinct()
            .Select(network => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(network.Id, ObjectChangeType.Deleted)
            })).ToHashSet());
        return ids;
    }

    /// <summary>
    /// One tuple per created device whose DeviceTypeId equals the Guid's text form, keyed by
    /// projectId rather than by the device's group.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetCreatedDeviceIdsWithProjectId(GraphChangeSet changes, Guid deviceTypeId, string projectId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.CreatedDevices.Where(device => device.DeviceType.DeviceTypeId == deviceTypeId.ToString())
            .Select(device => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(device.Id, ObjectChangeType.Created)
            }))
            .ToHashSet());
        return ids;
    }

    /// <summary>
    /// Removal counterpart of GetGroupIdsWithCreatedDeviceIds. A missing group or device id becomes
    /// an empty string here, whereas the created version keeps a null group id.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetGroupIdsWithRemovedDeviceIds(GraphChangeSet changes, Guid relevantDeviceTypeId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        var sizerDeviceType = relevantDeviceTypeId.ToString();
        ids.UnionWith(changes.RemovedDevices.Where(deviceRemoval => deviceRemoval?.Device?.DeviceType.DeviceTypeId == sizerDeviceType)
            .Select(deviceRemoval => new Tuple<string, HashSet<ObjectExistenceEntry>>(deviceRemoval?.Group?.Id ?? string.Empty, new HashSet<ObjectExistenceEntry>
            {
                new(deviceRemoval?.Device?.Id ?? string.Empty, ObjectChangeType.Deleted)
            }))
            .ToHashSet());

        return ids;
    }

    /// <summary>
    /// One tuple per removed extensible group of the given type, keyed by projectId and marked
    /// Deleted; the group comes from the removal record.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetRemovedGroupIdsWithProjectId(GraphChangeSet changes, ExtensibleGroupType groupType, string projectId)
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.RemovedGroups.Where(groupRemoval => groupRemoval.Group is IReadOnlyExtensibleGroup extGroup && extGroup.Type == groupType)
            .Select(groupRemoval => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(groupRemoval.Group.Id, ObjectChangeType.Deleted)
            })).ToHashSet());
        return ids;
    }

    /// <summary>
    /// One tuple per removed device of the given type, keyed by projectId. Each removal is expected
    /// to carry its Device, since it is read without ?.
    /// </summary>
    public static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetRemovedDeviceIdsWithProjectId(GraphChangeSet changes, Guid deviceTypeId, string projectId )
    {
        var ids = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        ids.UnionWith(changes.RemovedDevices.Where(deviceRemoval => deviceRemoval.Device.DeviceType.DeviceTypeId == deviceTypeId.ToString())
            .Select(deviceRemoval => new Tuple<string, HashSet<ObjectExistenceEntry>>(projectId, new HashSet<ObjectExistenceEntry>()
            {
                new(deviceRemoval.Device.Id, ObjectChangeType.Deleted)
            }))
            .ToHashSet());
        return ids;
    }

    /// <summary>
    /// Collects created and removed extensible groups whose Type equals relevantType, marking them
    /// Created or Deleted. There is no wildcard value here, unlike the device version, and null is
    /// returned when no group matched.
    /// </summary>
    public static ObjectExistenceEventArgs WereExtensibleGroupsCreatedOrRemoved(GraphChangeSet changes, ExtensibleGroupType relevantType)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        List<ObjectExistenceEntry> objectExisternceEntries = new();

        foreach (var createdGroup in changes.CreatedGroups)
        {
            if (createdGroup is IReadOnlyExtensibleGroup extGroup && extGroup.Type == relevantType)
            {
                objectExisternceEntries.Add(new ObjectExistenceEntry(extGroup.Id, ObjectChangeType.Created));
            }
        }

        foreach (var deleteGroupRemoval in changes.RemovedGroups)
        {
            if (deleteGroupRemoval.Group is IReadOnlyExtensibleGroup extGroup && extGroup.Type == relevantType)
            {
                objectExisternceEntries.Add(new ObjectExistenceEntry(extGroup.Id, ObjectChangeType.Deleted));
            }
        }

        return objectExisternceEntries.Count > 0 ? new ObjectExistenceEventArgs(objectExisternceEntries) : null;
    }
    
    /// <summary>
    /// Collects every created and removed network whose Type is a MotionControlNetworkType, with no
    /// further filter; null when there are none.
    /// </summary>
    public static ObjectExistenceEventArgs WereNetworkCreatedOrRemoved(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        List<ObjectExistenceEntry> objectExistenceEntries = new();
        
        foreach (var createdNetwork in changes.CreatedNetworks.Where(x=>x.Type is MotionControlNetworkType))
        {
            objectExistenceEntries.Add(new ObjectExistenceEntry(createdNetwork.Id, ObjectChangeType.Created));
        }
        
        foreach (var removedNetwork in changes.RemovedNetworks.Where(x => x.Type is MotionControlNetworkType))
        {
            objectExistenceEntries.Add(new ObjectExistenceEntry(removedNetwork.Id, ObjectChangeType.Deleted));
        }
        
        return objectExistenceEntries.Count > 0 ? new ObjectExistenceEventArgs(objectExistenceEntries) : null;
    }
    
    /// <summary>
    /// Created groups are reported only when they are not extensible groups, but every removed
    /// group is reported whatever its kind. Returns null when both lists gave nothing.
    /// </summary>
    public static ObjectExistenceEventArgs WereGroupCreatedOrRemoved(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        List<ObjectExistenceEntry> objectExistenceEntries = [];

        foreach (var group in changes.CreatedGroups)
        {
            if (group is not IReadOnlyExtensibleGroup)
            {
                objectExistenceEntries.Add(new ObjectExistenceEntry(group.Id, ObjectChangeType.Created));
            }
        }

        // ToList copies the removals before they are enumerated.
        foreach (var deleteGroupRemoval in changes.RemovedGroups.ToList())
        {
            objectExistenceEntries.Add(new ObjectExistenceEntry(deleteGroupRemoval.Group.Id, ObjectChangeType.Deleted));
        }

        return objectExistenceEntries.Count > 0 ? new ObjectExistenceEventArgs(objectExistenceEntries) : null;
    }

    /// <summary>
    /// Returns ids of axis groups affected by gantry changes. A newly created gantry group
    /// contributes all of its direct child groups. A removed group counts when its recorded parent
    /// is a gantry and it is itself an axis; its id is added, plus the group named in the first
    /// IsLeadingAxis change on any other group, so the axis that took over the leading role is
    /// refreshed as well.
    /// </summary>
    public static IEnumerable<string> GantryAxesCreatedOrRemoved(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        HashSet<string> ids = new();

        foreach (var createdGroup in changes.CreatedGroups)
        {
            if (createdGroup.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.GantryGroupTypeId.ToString())
            {
                // Child groups are not filtered by type here; every direct child of a new gantry
                // is treated as an axis.
                var axisIds = createdGroup.GetGroups().Select(x => x.Id);
                ids.UnionWith(axisIds);
            }
        }

        foreach (var groupRemoval in changes.RemovedGroups.ToList())
        {
            // Removals without a recorded parent or group cannot be classified and are skipped.
            if (groupRemoval.ParentGroup != null && groupRemoval.Group != null)
            {
                if (groupRemoval.ParentGroup.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.GantryGroupTypeId.ToString()
                    && groupRemoval.Group.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.AxisGroupTypeId.ToString())
                {
                    ids.Add(groupRemoval.Group.Id);

                    // The search covers all GroupChanges in the set, not only those under the same
                    // gantry, and takes just the first match.
                    GroupChange newLeadingAxis = changes.GroupChanges.FirstOrDefault(x => x.PropertyName == "IsLeadingAxis" /* graph property names; IAxisGroup, INamed, INavigateable are declared nowhere */ && x.Group.Id != groupRemoval.Group.Id);
                    if (newLeadingAxis != null) { ids.Add(newLeadingAxis.Group.Id); }
                }
            }
        }

        return ids;
    }
    
    /// <summary>
    /// Same scheme as the gantry method for main/sub groups: child ids of created main/sub groups,
    /// each removed axis whose recorded parent is a main/sub group, and the group from the first
    /// IsMainAxis change on another group.
    /// </summary>
    public static IEnumerable<string> MainSubAxesCreatedOrRemoved(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        HashSet<string> ids = new();

        foreach (var createdGroup in changes.CreatedGroups)
        {
            if (createdGroup.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.MainSubGroupTypeId.ToString())
            {
                var axisIds = createdGroup.GetGroups().Select(x => x.Id);
                ids.UnionWith(axisIds);
            }
        }
        
        foreach (var groupRemoval in changes.RemovedGroups.ToList())
        {
            if (groupRemoval.ParentGroup != null && groupRemoval.Group != null)
            {
                if (groupRemoval.ParentGroup.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.MainSubGroupTypeId.ToString()
                    && groupRemoval.Group.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.AxisGroupTypeId.ToString())
                {
                    ids.Add(groupRemoval.Group.Id);

                    GroupChange newMainAxis = changes.GroupChanges.FirstOrDefault(x => x.PropertyName == "IsMainAxis" && x.Group.Id != groupRemoval.Group.Id);
                    if (newMainAxis != null) { ids.Add(newMainAxis.Group.Id); }
                }
            }
        }

        return ids;
    }
    
    /// <summary>
    /// Returns ids of axis groups connected to any created or removed motion control network. A
    /// group counts as an axis when its GroupTypeId property equals the axis type id text; other
    /// connected groups are ignored.
    /// </summary>
    public static HashSet<string> WereMotionControlCreatedOrRemoved(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        HashSet<string> ids = new();

        foreach (var createdNetwork in changes.CreatedNetworks.Where(x => x.Type is MotionControlNetworkType))
        {
            var axisIds = createdNetwork.GetConnectedExtensibleGroups()
                .Where(x => x.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.AxisGroupTypeId.ToString())
                .Select(x => x.Id);
            ids.UnionWith(axisIds);
        }

        foreach (var removedNetwork in changes.RemovedNetworks.Where(x => x.Type is MotionControlNetworkType))
        {
            var axisIds = removedNetwork.GetConnectedExtensibleGroups()
                .Where(x => x.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.AxisGroupTypeId.ToString())
                .Select(x => x.Id);
            ids.UnionWith(axisIds);
        }

        return ids;
    }

    /// <summary>
    /// True when at least one entry in NetworkChanges belongs to a motion control network; false
    /// for an empty list or only other network types.
    /// </summary>
    public static bool WereMotionControlNetworkChanged(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        if (changes.NetworkChanges.Count > 0)
        {
            return changes.NetworkChanges.Any(x => x.Network.Type is MotionControlNetworkType);
        }

        return false;
    }

    /// <summary>
    /// For every changed motion control network, gathers the axis groups connected to it; the set
    /// removes an axis reported by several networks.
    /// </summary>
    public static HashSet<string> WereMotionControlNetworkChangedWithAxisIds(GraphChangeSet changes)
    {
        if (changes == null)
        {
            throw new ArgumentNullException(nameof(changes));
        }

        var ids = new HashSet<string>();
        
        foreach (var changedNetwork in changes.NetworkChanges)
        {
            if (changedNetwork.Network.Type is MotionControlNetworkType)
            {
                var axisIds = changedNetwork.Network.GetConnectedExtensibleGroups()
                    .Where(group => group.GetProperty(GroupTypeIdPropertyName) == Guids4Plugin.AxisGroupTypeId.ToString())
                    .Select(axis => axis.Id);
                ids.UnionWith(axisIds);
            }
        }
        
        return ids;
    }
    
    /// <summary>
    /// Returns ids of devices of the given type with a change to any listed property. Matching is
    /// by prefix: with {"Position"}, a change named "Position.X" matches. The StartsWith(string)
    /// overload compares using the current culture.
    /// </summary>
    public static HashSet<string> HasAnyOfPropertiesChangedForDevice(string deviceTypeId, IReadOnlySet<string> properties2Check, IReadOnlyList<DeviceChange> deviceChanges)
    {
        return new HashSet<string>(deviceChanges
            .Where(x => x.Device.DeviceType.DeviceTypeId == deviceTypeId 
                        && properties2Check.Any(property => x.PropertyName.StartsWith(property)))
            .Select(x => x.Device.Id).ToHashSet());
    }
    
    /// <summary>
    /// Same prefix match for container property changes, reporting the device that holds a
    /// container of the given type. A change whose container has no device is dropped because its
    /// null type id differs from deviceTypeId.
    /// </summary>
    public static HashSet<string> HasAnyOfPropertiesChangedForArticleContainerOfDevice(string deviceTypeId, string containerType, IEnumerable<string> properties2Check, IEnumerable<ArticleContainerChange> articleContainerChanges)
    {
        return articleContainerChanges.Where(x => 
                x.ArticleContainer?.GetDevice()?.DeviceType.DeviceTypeId == deviceTypeId  && 
                x.ArticleContainer?.ContainerType == containerType &&
                properties2Check.Any(property => x.PropertyName.StartsWith(property)))
            .Select(x => x.ArticleContainer?.GetDevice()?.Id).ToHashSet();
    }

    /// <summary>
    /// Returns ids of changed groups of the given type whose property name contains any listed
    /// text. Example: "Speed" matches both "Speed" and "MaxSpeed". Empty changes, an empty type id
    /// or an empty property set return an empty set before any group is read.
    /// </summary>
    public static HashSet<string> HasAnyOfPropertiesChangedForGroupType(HashSet<string> properties2Check, string groupTypeId, IReadOnlyList<GroupChange> groupChanges)
    {
        var ids = new HashSet<string>();
        if (groupChanges.Count <= 0) { return ids; }
        if (string.IsNullOrEmpty(groupTypeId)) { return ids; }
        if (properties2Check.Count <= 0) {return ids;}

        var sub = groupChanges.Where(groupChange => groupChange.Group.GetProperty(GroupTypeIdPropertyName) == groupTypeId &&
                                                    properties2Check.Any(prop => groupChange.PropertyName.Contains(prop)))
            .Select(x => x.Group.Id);
        ids.UnionWith(sub);
        return ids;
    }
    
    /// <summary>
    /// Same filter as HasAnyOfPropertiesChangedForGroupType, but reports the direct child groups of
    /// each matching group instead of the group itself; deeper descendants are not included.
    /// </summary>
    public static HashSet<string> GetChildGroupsIfHasAnyOfPropertiesChangedForGroupType(HashSet<string> properties2Check, string groupTypeId, IReadOnlyList<GroupChange> groupChanges)
    {
        var ids = new HashSet<string>();
        if (groupChanges.Count <= 0) { return ids; }
        if (string.IsNullOrEmpty(groupTypeId)) { return ids; }
        if (properties2Check.Count <= 0) {return ids;}

        var sub = groupChanges.Where(groupChange => groupChange.Group.GetProperty(GroupTypeIdPropertyName) == groupTypeId &&
                                                    properties2Check.Any(prop => groupChange.PropertyName.Contains(prop)))
            .SelectMany(x => x.Group.GetGroups())
            .Select(x => x.Id);
        ids.UnionWith(sub);
        return ids;
    }

    /// <summary>
    /// Prefix-matching variant: "Speed" matches "SpeedLimit" but not "MaxSpeed".
    /// </summary>
    public static HashSet<string> HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(HashSet<string> properties2Check, string groupTypeId, IReadOnlyList<GroupChange> groupChanges)
    {
        var ids = new HashSet<string>();
        if (groupChanges.Count <= 0) { return ids; }
        if (string.IsNullOrEmpty(groupTypeId)) { return ids; }
        if (properties2Check.Count <= 0) {return ids;}

        var sub = groupChanges.Where(groupChange => groupChange.Group.GetProperty(GroupTypeIdPropertyName) == groupTypeId &&
                                                    properties2Check.Any(prop => groupChange.PropertyName.StartsWith(prop)))
            .Select(x => x.Group.Id);
        ids.UnionWith(sub);
        return ids;
    }
    
    /// <summary>
    /// Prefix match like the previous method but without its guard clauses; an empty property set
    /// still returns an empty set because Any finds nothing, while a null or empty groupTypeId is
    /// compared as given.
    /// </summary>
    public static HashSet<string> HasAnyOfPropertiesChangedForGroupTypeIdProperty(HashSet<string> properties2Check, string groupTypeId, IReadOnlyList<GroupChange> groupChanges)
    {
        return new HashSet<string>(groupChanges.Where(groupChange => groupChange.Group.GetProperty(GroupTypeIdPropertyName) == groupTypeId &&
                                                                 properties2Check.Any(propertyName => groupChange.PropertyName.StartsWith(propertyName)))
            .Select(x => x.Group.Id));
    }
    
    /// <summary>
    /// Finds groups of the given type whose path may have changed because a group's Name or
    /// NavigationSorting changed. For each such change the changed group and its subtree are
    /// searched.
    /// </summary>
    public static HashSet<string> WereGroupPathChanged(GraphChangeSet changeSet, string groupTypeId)
    {
        ArgumentNullException.ThrowIfNull(changeSet);
        
        HashSet<string> objectIds = new();
        foreach (var groupChange in changeSet.GroupChanges.Where(groupChange => groupChange.PropertyName == "Name" || groupChange.PropertyName == "NavigationSorting"))
        {
            GetSubExtensibleGroupIdsRecursive(groupChange.Group, groupTypeId, objectIds);
        }
        
        return objectIds;
    }
    
    /// <summary>
    /// Depth-first search that stops at the first matching extensible group on each branch: a match
    /// is added and its own subgroups are not visited, so matches nested below a match are not
    /// reported. Non-matching groups pass the search on to each direct child.
    /// </summary>
    private static void GetSubExtensibleGroupIdsRecursive(IReadOnlyGroup group, string groupTypeId, HashSet<string> objectIds)
    {
        if (group is IReadOnlyExtensibleGroup extensibleGroup && extensibleGroup.GetProperty(GroupTypeIdPropertyName) == groupTypeId) 
        {
            objectIds.Add(extensibleGroup.Id);
        }
        else
        {
            foreach (var subGroup in group.GetGroups())
            {
                GetSubExtensibleGroupIdsRecursive(subGroup, groupTypeId, objectIds);
            }
        }
    }
    
    /// <summary>
    /// Reports devices of the given type whose Name or NavigationSorting changed directly, plus
    /// every device of that type anywhere below a group whose Name or NavigationSorting changed,
    /// since renaming or reordering a group moves all paths beneath it.
    /// </summary>
    public static HashSet<string> WereDevicePathChanged(GraphChangeSet changeSet, string deviceTypeId)
    {
        ArgumentNullException.ThrowIfNull(changeSet);
        var properties = new HashSet<string>() { "Name", "NavigationSorting" };

        HashSet<string> objectIds = changeSet.DeviceChanges.Where(change => change.Device.DeviceType.DeviceTypeId == deviceTypeId && properties.Contains(change.PropertyName))
            .Select(change => change.Device.Id).ToHashSet();
        foreach (var groupChange in changeSet.GroupChanges.Where(change => properties.Contains(change.PropertyName)))
        {
            GetSubDeviceIdsRecursive(groupChange.Group, deviceTypeId, objectIds);
        }
        return objectIds;
    }
    
    /// <summary>
    /// Adds the matching devices held directly by this group, then recurses into every subgroup, so
    /// the whole subtree is covered; unlike the group search it never stops early.
    /// </summary>
    private static void GetSubDeviceIdsRecursive(IReadOnlyGroup group, string deviceTypeId, HashSet<string> objectIds)
    {
        var subdDeviceIds = group.GetDevices()
            .Where(device => device.DeviceType.DeviceTypeId == deviceTypeId)
            .Select(device => device.Id);
        objectIds.UnionWith(subdDeviceIds);
        
        foreach (var subGroup in group.GetGroups())
        {
            GetSubDeviceIdsRecursive(subGroup, deviceTypeId, objectIds);
        }
    }
}
