/*
 * Answers read-only questions about a project's object graph (project, groups, devices, article
 * containers, articles and logical connections) by querying one injected IReadOnlyGraph. It hands
 * back ids, or small Sizer value objects, rather than graph nodes. Most lookups report absence as
 * false, null, an empty string or an empty list. Article queries build on container queries: they
 * resolve container ids first, then read each container's articles. The class keeps no state
 * besides the graph reference, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.PlugIn.ObjectManager;

public sealed class ReadOnlyObjectManager : IReadOnlyObjectManager
{
    /// <summary>
    /// Graph that every query reads; it is assigned once in the constructor and never replaced.
    /// </summary>
    readonly IReadOnlyGraph _readOnlyGraph;
    
    public ReadOnlyObjectManager(IReadOnlyGraph readOnlyGraph)
    {
        _readOnlyGraph = readOnlyGraph;
    }
    
    /// <summary>
    /// Reads the project's Id directly; TryGetProjectId is the variant that returns false when the
    /// graph has no project.
    /// </summary>
    public string GetProjectId()
    {
        return _readOnlyGraph.GetProject().Id;
    }
    
    public bool TryGetProjectId([NotNullWhen(true)] out string? projectId)
    {
        var project = _readOnlyGraph.GetProject();
        if (project is not null)
        {
            projectId = project.Id;
            return true;
        }

        projectId = null;
        return false;
    }
    
    /// <summary>
    /// Scans every extensible group in the graph and takes the first one whose type id is in
    /// matchingGroupTypeIds and whose own device list holds childId (ordinal Equals). For example,
    /// child "d7" in a group of type "T1" with matching ids ["T1","T2"] yields that group's id.
    /// </summary>
    public bool TryGetParentGroupId(string childId, IEnumerable<string> matchingGroupTypeIds, [NotNullWhen(true)] out string? groupId)
    {
        var extensibleGroup =
            _readOnlyGraph.GetExtensibleGroups()
                .FirstOrDefault(g => matchingGroupTypeIds.Contains(g.Type.GroupTypeId) 
                                     && g.GetDevices().Any(d => d.Id.Equals(childId)));
        
        if (extensibleGroup is not null)
        {
            groupId = extensibleGroup.Id;
            return true;
        }

        groupId = null;
        return false;
    }

    /// <summary>
    /// Walks only the direct child groups of parentGroupId and keeps those that resolve to
    /// extensible groups of exactly sizerGroupTypeId. A missing parent gives an empty list, and a
    /// null sizerGroupTypeId matches nothing because Equals(null) is false.
    /// </summary>
    public IList<string> GetExtensibleGroupIds(string parentGroupId, string? sizerGroupTypeId)
    {
        return 
            _readOnlyGraph.GetGroup(parentGroupId)?
                .GetGroups().Select(group => _readOnlyGraph.GetExtensibleGroup(group.Id)).Where(x => x is not null)
                .Where(extensibleGroup => extensibleGroup.Type.GroupTypeId.Equals(sizerGroupTypeId))
                .Select(x => x.Id)
                .ToList() 
                ?? [];
    }
    /// <summary>
    /// First id from GetExtensibleGroupIds, in child order, or null when none match.
    /// </summary>
    public string? FindExtensibleGroupId(string parentGroupId, string sizerGroupTypeId)
    {
        return GetExtensibleGroupIds(parentGroupId, sizerGroupTypeId).FirstOrDefault();
    }
    /// <summary>
    /// True only if groupId is an extensible group directly under parentGroupId; a missing parent
    /// makes the chain null, so the result is false.
    /// </summary>
    public bool ExtensibleGroupExists(string parentGroupId, string groupId)
    {
        return _readOnlyGraph.GetGroup(parentGroupId)?
            .GetGroups().Select(group => _readOnlyGraph.GetExtensibleGroup(group.Id)).Where(x => x is not null)
            .FirstOrDefault(extensibleGroup => extensibleGroup.Id.Equals(groupId)) is not null;
    }

    /// <summary>
    /// Null or empty ids return false before the graph is queried.
    /// </summary>
    public bool ExtensibleGroupExists(string groupId)
    {
        if(string.IsNullOrEmpty(groupId))
            return false;

        return _readOnlyGraph.GetExtensibleGroup(groupId) is not null;
    }
    
    /// <summary>
    /// The parent's type id is compared as a string with groupTypeId.ToString(), the lowercase
    /// hyphenated Guid form, using ordinal inequality. A type id stored in another case or format
    /// therefore does not match. A missing group or parent, or a parent that is not an extensible
    /// group, returns false with sizerGroup null.
    /// </summary>
    public bool TryGetParentOfType(SizerGroup group, Guid groupTypeId, [NotNullWhen(true)] out SizerGroup? sizerGroup)
    {
        sizerGroup = null;
        var parent = _readOnlyGraph.GetExtensibleGroup(group.ObjectId)?.GetParent();
        if (parent is not IReadOnlyExtensibleGroup extensibleGroup
            || extensibleGroup.Type.GroupTypeId != groupTypeId.ToString())
            return false;

        sizerGroup = new SizerGroup(extensibleGroup.Id);
        return true;
    }

    /// <summary>
    /// Returns the id of the first device directly in the group whose device type id is in the
    /// list. It returns null when the group is missing or nothing matches.
    /// </summary>
    public string? FindChildDeviceIdByTypeMatch(string parentGroupId, IEnumerable<string> matchingDeviceTypeIds)
    {
        var group = _readOnlyGraph.GetGroup(parentGroupId);
        return group is null ? null : group.GetDevices().FirstOrDefault(d => matchingDeviceTypeIds.Contains(d.DeviceType.DeviceTypeId))?.Id;
    }

    /// <summary>
    /// Searches the group that holds knownDeviceId for a device of searchDeviceTypeId, ignoring
    /// case. The known device itself can be the result if its own type matches.
    /// </summary>
    public bool TryGetDeviceIdFromDeviceGroup(string knownDeviceId, string searchDeviceTypeId, [NotNullWhen(true)] out string? foundDeviceId)
    {
        foundDeviceId = _readOnlyGraph.GetDevice(knownDeviceId)
            .GetGroup()
            .GetDevices()
            .FirstOrDefault(x =>
                x.DeviceType.DeviceTypeId.Equals(searchDeviceTypeId,
                    StringComparison.InvariantCultureIgnoreCase))?.Id;
        return foundDeviceId is not null;
    }

    /// <summary>
    /// Same empty-id guard as the group check; the graph is only asked for non-empty ids.
    /// </summary>
    public bool DeviceExists(string deviceId)
    {
        if(string.IsNullOrEmpty(deviceId))
            return false;

        return _readOnlyGraph.GetDevice(deviceId) is not null;
    }

    public bool ArticleContainerExists(string articleContainerId)
    {
        if(string.IsNullOrEmpty(articleContainerId))
            return false;

        return _readOnlyGraph.GetArticleContainer(articleContainerId) is not null;
    }

    public bool ArticleExists(string articleId)
    {
        if(string.IsNullOrEmpty(articleId))
            return false;

        return _readOnlyGraph.GetArticle(articleId) is not null;
    }

    /// <summary>
    /// Ids of containers attached directly to the device; an unknown device gives an empty list.
    /// </summary>
    public IReadOnlyList<string> GetArticleContainersFromDevice(string sizerDevice)
    {
        var containers = _readOnlyGraph.GetDevice(sizerDevice)?.GetContainers().ToList() ??
                         [];
        return containers.Select(x => x.Id)
            .ToList();
    }
    
    /// <summary>
    /// Drops containers whose ContainerType is in excludedContainerTypes; matching follows that
    /// collection's own Contains.
    /// </summary>
    public IReadOnlyList<string> GetArticleContainersFromDevice(string sizerDevice, ICollection<string> excludedContainerTypes)
    {
        var containers = _readOnlyGraph.GetDevice(sizerDevice)?.GetContainers()
            .Where(x => !excludedContainerTypes.Contains(x.ContainerType)).ToList() ??
                         [];
        return containers.Select(x => x.Id)
            .ToList();
    }

    /// <summary>
    /// Group counterpart of the device lookup; only extensible groups are found, so a plain group
    /// id gives an empty list.
    /// </summary>
    public IReadOnlyList<string> GetArticleContainersFromGroup(string sizerGroup)
    {
        var containers = _readOnlyGraph.GetExtensibleGroup(sizerGroup)?.GetContainers().ToList() ??
                         [];
        return containers.Select(x => x.Id)
            .ToList();
    }
    
    public IReadOnlyList<string> GetArticleContainersFromGroup(string sizerGroup, ICollection<string> excludedContainerTypes)
    {
        var containers = _readOnlyGraph.GetExtensibleGroup(sizerGroup)?.GetContainers()
            .Where(x => !excludedContainerTypes.Contains(x.ContainerType)).ToList() ??
                         [];
        return containers.Select(x => x.Id)
            .ToList();
    }

    /// <summary>
    /// Echoes containerId back when the device holds a container with that id, otherwise an empty
    /// string. Callers test for that empty string to mean not found.
    /// </summary>
    public string GetArticleContainerFromDevice(string sizerDevice, string containerId)
    {
        return (_readOnlyGraph.GetDevice(sizerDevice)?.GetContainers()?.FirstOrDefault(x => x.Id == containerId) ??
               null)?.Id ?? string.Empty;
    }

    /// <summary>
    /// Id of the first container on the device with the given type, or an empty string.
    /// </summary>
    public string GetArticleContainerOfTypeFromDevice(string sizerDevice, string containerTypeId)
    {
        return (_readOnlyGraph.GetDevice(sizerDevice)?.GetContainers()?.FirstOrDefault(x => x.ContainerType == containerTypeId) ??
               null)?.Id ?? string.Empty;
    }

    public string GetArticleContainerFromGroup(string sizerGroup, string containerId)
    {
        return (_readOnlyGraph.GetExtensibleGroup(sizerGroup)?.GetContainers()?.FirstOrDefault(x => x.Id == containerId) ??
               null)?.Id ?? string.Empty;
    }

    public string GetArticleContainerOfTypeFromGroup(string sizerGroup, string containerTypeId)
    {
        return (_readOnlyGraph.GetExtensibleGroup(sizerGroup)?.GetContainers()?.FirstOrDefault(x => x.ContainerType == containerTypeId) ??
               null)?.Id ?? string.Empty;
    }

    /// <summary>
    /// Resolves the container through the device first, so a container id not owned by that device
    /// yields no articles.
    /// </summary>
    public IReadOnlyList<string> GetArticlesFromDevice(string sizerDevice, string containerId)
    {
        var container = GetArticleContainerFromDevice(sizerDevice, containerId);

        if (!string.IsNullOrEmpty(container))
        {
            return GetArticlesFromContainer(container);
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Articles attached directly to the device come first, then the articles of each of its
    /// containers in container order. Duplicates are kept: articles a1 on the device and a2, a3 in
    /// container c1 give [a1, a2, a3].
    /// </summary>
    public IReadOnlyList<string> GetArticlesFromDevice(string sizerDevice)
    {
        var articles = (_readOnlyGraph.GetDevice(sizerDevice)?.GetArticles()
                    .ToList() ?? [])
                .Select(x => x.Id)
                .ToList();
        var containers = GetArticleContainersFromDevice(sizerDevice);
        return articles.Concat(GetArticlesFromContainers(containers)).ToList();
    }
    
    /// <summary>
    /// Only articles inside the group's containers are gathered, unlike the device variant, which
    /// also includes directly attached articles.
    /// </summary>
    public IReadOnlyList<string> GetArticlesFromGroup(string sizerGroup)
    {
        var containers = GetArticleContainersFromGroup(sizerGroup);
        return GetArticlesFromContainers(containers).ToList();
    }
    
    public IReadOnlyList<string> GetArticlesFromGroup(string sizerGroup, string containerId)
    {
        var container = GetArticleContainerFromGroup(sizerGroup, containerId);

        if (!string.IsNullOrEmpty(container))
        {
            return GetArticlesFromContainer(container);
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Reads the container's articles by id without checking first that it belongs to any device or
    /// group.
    /// </summary>
    public IReadOnlyList<string> GetArticlesFromContainer(string container)
    {
        return _readOnlyGraph.GetArticleContainer(container).GetArticles().Select(x => x.Id).ToList();
    }

    /// <summary>
    /// Resolves source to its graph node by its Sizer subtype and filters that node's connections
    /// of connectionTypeId to those ending at target. The first match is rebuilt as a
    /// SizerLogicalConnection with an empty first argument. An unsupported source type or no match
    /// gives null.
    /// </summary>
    public SizerLogicalConnection? GetLogicalConnection(SizerObject source, SizerObject target, Guid connectionTypeId)
    {
        var connectable = GetLogicalConnectable(source);

        if (connectable is null)
            return null;
        
        return connectable.GetLogicalConnections(connectionTypeId).Where(x => x.Target.Id == target.ObjectId)
                .Select(logicalConnection => new SizerLogicalConnection(string.Empty,
                    new SizerLogicalConnectable(logicalConnection.Source.Id),
                    new SizerLogicalConnectable(logicalConnection.Target.Id), connectionTypeId))
                .FirstOrDefault();
    }

    /// <summary>
    /// Returns an empty list, never null, when the connectable cannot be resolved, so callers can
    /// iterate the result directly.
    /// </summary>
    public IReadOnlyList<SizerLogicalConnection> GetLogicalConnections(SizerLogicalConnectable connectable, Guid connectionTypeId)
    {
        var iReadOnlyConnectable = GetLogicalConnectable(connectable);
        if (iReadOnlyConnectable is null)
            return new List<SizerLogicalConnection>();

        return iReadOnlyConnectable.GetLogicalConnections(connectionTypeId)
            .Select(logicalConnection => new SizerLogicalConnection(string.Empty,
                new SizerLogicalConnectable(logicalConnection.Source.Id),
                new SizerLogicalConnectable(logicalConnection.Target.Id), connectionTypeId)).ToList();
    }

    /// <summary>
    /// Id of the parent of the extensible group with this id.
    /// </summary>
    public string? GetParentGroupId(string id)
    {
        return _readOnlyGraph.GetExtensibleGroup(id).GetParent().Id;
    }

    /// <summary>
    /// Collects articles container by container, preserving container order. Each pass builds a new
    /// list from the previous one plus the current container's articles.
    /// </summary>
    internal IReadOnlyList<string> GetArticlesFromContainers(IReadOnlyList<string> containers)
    {
        IReadOnlyList<IReadOnlyArticle> allArticles = new List<IReadOnlyArticle>();
        foreach (var container in containers)
        {
            var containerItem = _readOnlyGraph.GetArticleContainer(container);
            allArticles = allArticles.Concat(containerItem.GetArticles()).ToList();
        }
        return allArticles.Select(x => x.Id).ToList();
    }
    
    /// <summary>
    /// Maps the four supported Sizer subtypes to the matching graph lookup by ObjectId; any other
    /// subtype resolves to null, which the connection queries treat as having no connections.
    /// </summary>
    internal IReadOnlyLogicalConnectable? GetLogicalConnectable(SizerObject sizerObject) =>
        sizerObject switch
        {
            SizerGroup => _readOnlyGraph.GetExtensibleGroup(sizerObject.ObjectId),
            SizerDevice => _readOnlyGraph.GetDevice(sizerObject.ObjectId),
            SizerArticleContainer => _readOnlyGraph.GetArticleContainer(sizerObject.ObjectId),
            SizerArticle => _readOnlyGraph.GetArticle(sizerObject.ObjectId),
            _ => null
        };
}
