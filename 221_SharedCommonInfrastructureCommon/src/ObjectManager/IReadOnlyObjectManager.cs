/*
 * Declares read-only lookups over a project's object tree: the project id, parent and extensible
 * groups, devices, article containers, articles and logical connections. Every member returns a
 * value or an out result and none returns void. Most lookups take and return string ids. The
 * parent-of-type and logical-connection lookups instead work on SizerGroup, SizerObject or
 * SizerLogicalConnectable objects and take a System.Guid type id.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Common.Infrastructure.Commons.ObjectManager;

public interface IReadOnlyObjectManager
{
    string GetProjectId();
    /// <summary>
    /// NotNullWhen(true) tells nullable analysis that projectId is non-null only after a true
    /// return, so check the result before using the out value; the same holds for the other Try
    /// members.
    /// </summary>
    bool TryGetProjectId([NotNullWhen(true)] out string projectId);
    bool TryGetParentGroupId(string childId, IEnumerable<string> matchingGroupTypeIds, [NotNullWhen(true)] out string groupId);
    IList<string> GetExtensibleGroupIds(string parentGroupId, string sizerGroupTypeId);
    string FindExtensibleGroupId(string parentGroupId, string sizerGroupTypeId);
    /// <summary>
    /// The two ExtensibleGroupExists overloads differ only by whether a parent group id is also
    /// passed.
    /// </summary>
    bool ExtensibleGroupExists(string parentGroupId, string groupId);
    bool ExtensibleGroupExists(string groupId);
    bool TryGetParentOfType(SizerGroup group, System.Guid groupTypeId, [NotNullWhen(true)] out SizerGroup sizerGroup);
    string FindChildDeviceIdByTypeMatch(string parentGroupId, IEnumerable<string> matchingDeviceTypeIds);
    bool TryGetDeviceIdFromDeviceGroup(string knownDeviceId, string searchDeviceTypeId, [NotNullWhen(true)] out string foundDeviceId);
    bool DeviceExists(string deviceId);
    bool ArticleContainerExists(string articleContainerId);
    bool ArticleExists(string articleId);
    IReadOnlyList<string> GetArticleContainersFromDevice(string sizerDevice);
    /// <summary>
    /// Each container and article lookup has a plain overload and a second one taking an extra
    /// argument, here a collection of excluded container types.
    /// </summary>
    IReadOnlyList<string> GetArticleContainersFromDevice(string sizerDevice, ICollection<string> excludedContainerTypes);
    IReadOnlyList<string> GetArticleContainersFromGroup(string sizerGroup);
    IReadOnlyList<string> GetArticleContainersFromGroup(string sizerGroup, ICollection<string> excludedContainerTypes);
    string GetArticleContainerFromDevice(string sizerDevice, string containerId);
    string GetArticleContainerOfTypeFromDevice(string sizerDevice, string containerTypeId);
    string GetArticleContainerFromGroup(string sizerGroup, string containerId);
    string GetArticleContainerOfTypeFromGroup(string sizerGroup, string containerTypeId);
    IReadOnlyList<string> GetArticlesFromDevice(string sizerDevice);
    IReadOnlyList<string> GetArticlesFromDevice(string sizerDevice, string containerId);
    IReadOnlyList<string> GetArticlesFromGroup(string sizerGroup);
    IReadOnlyList<string> GetArticlesFromGroup(string sizerGroup, string containerId);
    IReadOnlyList<string> GetArticlesFromContainer(string container);
    /// <summary>
    /// The connection type is a System.Guid, while group and device types elsewhere in this
    /// interface are strings.
    /// </summary>
    SizerLogicalConnection GetLogicalConnection(SizerObject source, SizerObject target, System.Guid connectionTypeId);
    IReadOnlyList<SizerLogicalConnection> GetLogicalConnections(SizerLogicalConnectable connectable, System.Guid connectionTypeId);
    string GetParentGroupId(string id);
}
