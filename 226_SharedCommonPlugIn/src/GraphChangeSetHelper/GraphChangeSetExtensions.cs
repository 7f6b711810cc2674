/*
 * Answers yes/no questions about a GraphChangeSet by filtering one of its change collections with
 * LINQ. The questions cover devices, groups and extensible groups, article containers, logical
 * connections and articles, each created, removed or changed, and can be narrowed by type, id,
 * property name or order-number string. Each method reads the change set and keeps no state
 * between calls, so calls can come in any order and be repeated. Most device-type queries take the
 * type as a Guid and turn it into a string before comparing it with DeviceTypeId. Most methods
 * reject a null change set with ArgumentNullException before reading it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.GraphChangeSetHelper
{
    public static class GraphChangeSetExtensions
    {
        /// <summary>
        /// Reports whether any change on a device of the given type names one of propertyNames.
        /// Names are compared by exact, case-sensitive string equality, and an empty propertyNames
        /// array always yields false because Contains never succeeds.
        /// </summary>
        public static bool AreDevicePropertiesChanged(this GraphChangeSet changeSet, Guid sizerDeviceType, params string[] propertyNames)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (propertyNames is null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }

            // Guid.ToString() gives the 36-character lowercase hyphenated form, so a DeviceTypeId
            // matches only when it is stored in that same form. Computing it once here keeps the
            // formatting out of the per-change lambda.
            string deviceTypeId = sizerDeviceType.ToString();

            return changeSet.DeviceChanges
                            .Where(dc => dc.Device.DeviceType.DeviceTypeId == deviceTypeId)
                            .Any(dc => propertyNames.Contains(dc.PropertyName));
        }

        /// <summary>
        /// True when at least one removed-device entry belongs to a device of the given type, using
        /// the same Guid-to-string comparison as above.
        /// </summary>
        public static bool IsDeviceRemoved(this GraphChangeSet changeSet, Guid sizerDeviceType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            string deviceTypeId = sizerDeviceType.ToString();

            return changeSet.RemovedDevices.Any(rd => rd.Device.DeviceType.DeviceTypeId == deviceTypeId);
        }

        /// <summary>
        /// Finds a removed device by its own Id rather than by its type. ThrowIfNull lets an empty
        /// deviceId through, and that only matches a device whose Id is empty. The string overload
        /// of IsDeviceChanged rejects empty ids instead.
        /// </summary>
        public static bool IsDeviceRemoved(this GraphChangeSet changeSet, string deviceId)
        {
            ArgumentNullException.ThrowIfNull(changeSet);
            ArgumentNullException.ThrowIfNull(deviceId);

            return changeSet.RemovedDevices.Any(rd => rd.Device.Id == deviceId);
        }

        /// <summary>
        /// The query is deferred, so nothing is filtered until the caller enumerates the result,
        /// and each enumeration runs the filter over RemovedDevices again. Call ToList to keep a
        /// fixed snapshot of the ids.
        /// </summary>
        public static IEnumerable<string> GetRemovedDeviceIds(this GraphChangeSet changeSet, Guid sizerDeviceType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            string deviceTypeId = sizerDeviceType.ToString();

            return changeSet.RemovedDevices.Where(rd => rd.Device.DeviceType.DeviceTypeId == deviceTypeId).Select(rd => rd.Device.Id);
        }

        /// <summary>
        /// Unlike the device variant, there is no type filter here: a change to a listed property
        /// on any group, extensible or not, makes this true.
        /// </summary>
        public static bool AreGroupPropertiesChanged(this GraphChangeSet changeSet, params string[] propertyNames)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (propertyNames is null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }

            return changeSet.GroupChanges.Any(dc => propertyNames.Contains(dc.PropertyName));
        }

        /// <summary>
        /// CreatedDevices holds the devices themselves, so the type is read straight from cd rather
        /// than through a Device property as in the change and removal lists.
        /// </summary>
        public static bool IsDeviceCreated(this GraphChangeSet changeSet, Guid sizerDeviceType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            string deviceTypeId = sizerDeviceType.ToString();

            return changeSet.CreatedDevices.Any(cd => cd.DeviceType.DeviceTypeId == deviceTypeId);
        }

        /// <summary>
        /// True for a change to any property of a device of the given type. Use
        /// AreDevicePropertiesChanged to narrow the check to particular properties.
        /// </summary>
        public static bool IsDeviceChanged(this GraphChangeSet changeSet, Guid sizerDeviceType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            string deviceTypeId = sizerDeviceType.ToString();
            
            return changeSet.DeviceChanges.Any(cd => cd.Device.DeviceType.DeviceTypeId == deviceTypeId);
        }

        /// <summary>
        /// Both null and empty deviceId raise ArgumentNullException. The device changes are then
        /// searched by Id, regardless of which property changed.
        /// </summary>
        public static bool IsDeviceChanged(this GraphChangeSet changeSet, string deviceId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            return changeSet.DeviceChanges.Any(change => change.Device.Id == deviceId);
        }

        /// <summary>
        /// OfType drops created groups that are not extensible groups, and "is T" then accepts T or
        /// any subclass of it, so asking for a base group type also reports groups of derived
        /// types.
        /// </summary>
        public static bool IsExtensibleGroupCreated<T>(this GraphChangeSet changeSet) where T : ExtensibleGroupType
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                            .Any(eg => eg.Type is T) ;
        }

        /// <summary>
        /// RemovedGroups entries wrap the group, so Select unwraps it before the same
        /// extensible-group and type filter that is used for created groups.
        /// </summary>
        public static bool IsExtensibleGroupRemoved<T>(this GraphChangeSet changeSet) where T : ExtensibleGroupType
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.RemovedGroups.Select(gc => gc.Group).OfType<IReadOnlyExtensibleGroup>()
                            .Any(eg => eg.Type is T) ;
        }

        /// <summary>
        /// Any property change on an extensible group whose Type is T, or a subclass of T, makes
        /// this true.
        /// </summary>
        public static bool IsExtensibleGroupChanged<T>(this GraphChangeSet changeSet) where T : ExtensibleGroupType
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.GroupChanges.Select(gc => gc.Group).OfType<IReadOnlyExtensibleGroup>()
                            .Any(eg => eg.Type is T) ;
        }

        /// <summary>
        /// Both conditions must hold on the same change entry. For example, a change to an unlisted
        /// property on a T group plus a change to a listed property on some other group together
        /// still give false.
        /// </summary>
        public static bool AreExtensibleGroupPropertiesChanged<T>(this GraphChangeSet changeSet, params string[] properties) where T : ExtensibleGroupType
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (properties is null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            return changeSet.GroupChanges.Where(gc => properties.Contains(gc.PropertyName))
                            .Select(gc => gc.Group).OfType<IReadOnlyExtensibleGroup>()
                            .Any(eg => eg.Type is T) ;
        }

        /// <summary>
        /// Matches by group Id only, without checking that the group is extensible. Property names
        /// are compared exactly here, not as prefixes as in the article-container methods below.
        /// </summary>
        public static bool AreExtensibleGroupPropertiesChanged(this GraphChangeSet changeSet, string id, params string[] properties)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (properties is null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            return changeSet.GroupChanges.Where(change => properties.Contains(change.PropertyName))
                            .Any(gc => gc.Group.Id == id) ;
        }


        /// <summary>
        /// Checks if any article container changes were made for the container of the specified device type, container type,
        /// and properties. Returns set of device IDs with changes
        /// </summary>
        /// <param name="sizerDeviceType">Sizer device type, which contains property changes in this change set</param>
        /// <param name="changeSet">Object to check for changes</param>
        /// <param name="containerType">containerType, that contains a property in the changeSet</param>
        /// <param name="propertyNames">Can be arbitrary string to check changes in grouped CPU properties:
        /// - "OrderData[" check the body properties
        /// - "InterfaceModuleInfoContainer/OrderData" check the interface module properties
        /// - "PowerModuleInfoContainer/OrderData" check the power module properties
        /// - null is as string means no properties
        /// - "" is as string means empty properties
        /// - "OrderData[{0}].Property" empty index is checked with PropertyName.StartWith
        /// </param>
        /// <returns>A set of device IDs where property changes for the given containerType were found</returns>
        public static SortedSet<string> AreArticleContainerPropertiesChangedInDevice(
            string sizerDeviceType, GraphChangeSet changeSet, string containerType, params string[] propertyNames)
        {
            // The change set is the second parameter, so this is not an extension method and must
            // be called through the class name. The device type arrives as a raw string and is
            // compared as given, with no Guid conversion.
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(sizerDeviceType))
            {
                throw new ArgumentNullException(nameof(sizerDeviceType));
            }

            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException(nameof(containerType));
            }

            if (propertyNames is null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }
        
            // A change counts when its container has the given type, sits on a device of the given
            // type, and one propertyNames entry is a prefix of its PropertyName. Each hit yields
            // that device's Id. A change with no container, or a container with no device,
            // compares null with the non-empty type and drops out before the select dereferences
            // it. The SortedSet removes repeats and orders the ids, so two changes on device "d1"
            // that both start with "OrderData[" give one "d1". An empty string is a prefix of
            // every name, so it matches every change that passes the other filters.
            SortedSet<string> result =
            [
                .. (from change in changeSet.ArticleContainerChanges
                        where change.ArticleContainer?.GetDevice()?.DeviceType.DeviceTypeId == sizerDeviceType
                        where change.ArticleContainer?.ContainerType == containerType
                        from property in propertyNames
                        where change.PropertyName.StartsWith(property)
                        select change.ArticleContainer.GetDevice().Id) 
            ];

            return result;
        }

        /// <summary>
        /// Checks if any article container changes were made for the container of the specified device, container type,
        /// and properties
        /// </summary>
        /// <param name="changeSet">Object to check for changes</param>
        /// <param name="deviceId">Sizer unique Id for the device to check</param>
        /// <param name="containerType">containerType, that contains a property in the changeSet</param>
        /// <param name="propertyNames">Can be arbitrary string to check changes in grouped CPU properties:
        /// - "OrderData[" check the body properties
        /// - "InterfaceModuleInfoContainer/OrderData" check the interface module properties
        /// - "PowerModuleInfoContainer/OrderData" check the power module properties
        /// - null is as string means no properties
        /// - "" is as string means empty properties
        /// - "OrderData[{0}].Property" empty index is checked with PropertyName.StartWith
        /// </param>
        /// <returns>Whether or not the property changed</returns>
        public static bool AreArticleContainerPropertiesChangedInDevice(
            this GraphChangeSet changeSet, string deviceId, string containerType, params string[] propertyNames)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException(nameof(containerType));
            }

            if (propertyNames is null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }
        
            // Uses the same filters as the method above, scoped to one device. The container type
            // is tested first, then GetDevice's Id is compared with deviceId. A container without
            // a device yields null and can never equal the non-empty deviceId. Any stops at the
            // first prefix hit.
            bool result = (from change in changeSet.ArticleContainerChanges
                        where change.ArticleContainer?.ContainerType == containerType
                        where change.ArticleContainer?.GetDevice()?.Id == deviceId
                        from property in propertyNames
                        where change.PropertyName.StartsWith(property)
                        select change.ArticleContainer.GetDevice().Id).Any();

            return result;
        }
        
        /// <summary>
        /// Checks if any article container changes were made for the container of the specified group, container type,
        /// and properties
        /// </summary>
        /// <param name="changeSet">Object to check for changes</param>
        /// <param name="groupId">Sizer unique Id for the group to check</param>
        /// <param name="containerType">containerType, that contains a property in the changeSet</param>
        /// <param name="propertyNames">Can be arbitrary string to check changes in grouped CPU properties:
        /// - "OrderData[" check the body properties
        /// - "InterfaceModuleInfoContainer/OrderData" check the interface module properties
        /// - "PowerModuleInfoContainer/OrderData" check the power module properties
        /// - null is as string means no properties
        /// - "" is as string means empty properties
        /// - "OrderData[{0}].Property" empty index is checked with PropertyName.StartWith
        /// </param>
        /// <returns>Whether or not the property changed</returns>
        public static bool AreArticleContainerPropertiesChangedInGroup(
            this GraphChangeSet changeSet, string groupId, string containerType, params string[] propertyNames)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(groupId))
            {
                throw new ArgumentNullException(nameof(groupId));
            }

            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException(nameof(containerType));
            }

            if (propertyNames is null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }
        
            // Group counterpart of the device check: the container must belong, through GetGroup,
            // to the group with groupId. A container without a group gives null, which never
            // equals the non-empty groupId. The change itself is selected, since only its
            // existence matters.
            bool result = (from change in changeSet.ArticleContainerChanges
                        where change.ArticleContainer?.ContainerType == containerType
                        where change.ArticleContainer?.GetGroup()?.Id == groupId
                        from property in propertyNames
                        where change.PropertyName.StartsWith(property)
                        select change).Any();

            return result;
        }

        /// <summary>
        /// Each changed-connection entry wraps the connection, so ConnectionTypeId is reached
        /// through LogicalConnection and compared as a Guid, with no string formatting.
        /// </summary>
        public static bool IsLogicalConnectionChanged(this GraphChangeSet changeSet, Guid connectionTypeId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.ChangedLogicalConnections.Any(lcc => lcc.LogicalConnection.ConnectionTypeId == connectionTypeId);
        }

        /// <summary>
        /// True when a changed connection's type is any of connectionTypeIds. Contains runs once
        /// for each change entry.
        /// </summary>
        public static bool IsLogicalConnectionChanged(this GraphChangeSet changeSet, IEnumerable<Guid> connectionTypeIds)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.ChangedLogicalConnections.Any(lcc => connectionTypeIds.Contains(lcc.LogicalConnection.ConnectionTypeId));
        }

        /// <summary>
        /// Matches on the Id of the connection's source end, whatever the connection type and
        /// whichever property changed.
        /// </summary>
        public static bool IsLogicalConnectionChanged(this GraphChangeSet changeSet, string sourceId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.ChangedLogicalConnections.Any(lcc => lcc.LogicalConnection.Source.Id == sourceId);
        }

        /// <summary>
        /// Both conditions must hold on the same entry: its source matches and its PropertyName
        /// equals one of properties exactly.
        /// </summary>
        public static bool IsLogicalConnectionChanged(this GraphChangeSet changeSet, string sourceId, params string[] properties)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.ChangedLogicalConnections.Any(lcc => lcc.LogicalConnection.Source.Id == sourceId && properties.Contains(lcc.PropertyName));
        }

        /// <summary>
        /// Removed connections are stored directly, not wrapped, so ConnectionTypeId is read from
        /// lc itself.
        /// </summary>
        public static bool IsLogicalConnectionRemoved(this GraphChangeSet changeSet, Guid connectionTypeId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.RemovedLogicalConnections.Any(lc => lc.ConnectionTypeId == connectionTypeId);
        }

        public static bool IsLogicalConnectionRemoved(this GraphChangeSet changeSet, IEnumerable<Guid> connectionTypeIds)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.RemovedLogicalConnections.Any(lc => connectionTypeIds.Contains(lc.ConnectionTypeId));
        }

        public static bool IsLogicalConnectionRemoved(this GraphChangeSet changeSet, string sourceId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.RemovedLogicalConnections.Any(lc => lc.Source.Id == sourceId);
        }

        /// <summary>
        /// One removed connection must match both the type and the source. Two removals that each
        /// match only one of them give false.
        /// </summary>
        public static bool IsLogicalConnectionRemoved(this GraphChangeSet changeSet, string sourceId, Guid connectionTypeId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.RemovedLogicalConnections.Any(lc => lc.ConnectionTypeId == connectionTypeId && lc.Source.Id == sourceId);
        }

        /// <summary>
        /// Created-connection counterparts of the removal checks, reading fields straight from lc
        /// in the same way.
        /// </summary>
        public static bool IsLogicalConnectionCreated(this GraphChangeSet changeSet, Guid connectionTypeId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.CreatedLogicalConnections.Any(lc => lc.ConnectionTypeId == connectionTypeId);
        }

        public static bool IsLogicalConnectionCreated(this GraphChangeSet changeSet, IEnumerable<Guid> connectionTypeIds)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.CreatedLogicalConnections.Any(lc => connectionTypeIds.Contains(lc.ConnectionTypeId));
        }

        public static bool IsLogicalConnectionCreated(this GraphChangeSet changeSet, string sourceId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.CreatedLogicalConnections.Any(lc => lc.Source.Id == sourceId);
        }

        public static bool IsLogicalConnectionCreated(this GraphChangeSet changeSet, string sourceId, Guid connectionTypeId)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            return changeSet.CreatedLogicalConnections.Any(lc => lc.ConnectionTypeId == connectionTypeId && lc.Source.Id == sourceId);
        }

        /// <summary>
        /// Created containers are stored directly, whereas removed ones in the next method are
        /// wrapped and reached through ArticleContainer.
        /// </summary>
        public static bool AreArticleContainersCreated(this GraphChangeSet changeSet, string containerType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException(nameof(containerType));
            }

            return changeSet.CreatedArticleContainers.Any(ac => ac.ContainerType == containerType);
        }

        public static bool AreArticleContainersRemoved(this GraphChangeSet changeSet, string containerType)
        {
            if (changeSet is null)
            {
                throw new ArgumentNullException(nameof(changeSet));
            }

            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException(nameof(containerType));
            }

            return changeSet.RemovedArticleContainers.Any(acr => acr.ArticleContainer.ContainerType == containerType);
        }

        /// <summary>
        /// ThrowIfNullOrWhiteSpace throws ArgumentNullException for null and ArgumentException for
        /// empty or whitespace input. propertyName must equal the change's PropertyName exactly,
        /// unlike the prefix matching in the AreArticleContainerProperties methods.
        /// </summary>
        public static bool AreArticleContainersChanged(this GraphChangeSet changeSet, string containerType, string propertyName)
        {
            ArgumentNullException.ThrowIfNull(changeSet);
            ArgumentException.ThrowIfNullOrWhiteSpace(containerType);

            return changeSet.ArticleContainerChanges.Where(x => x.ArticleContainer.ContainerType == containerType)
                .Any(x => x.PropertyName == propertyName);
        }

        /// <summary>
        /// Mlfb is compared as given, so hyphens count: "AB-12" matches only an article whose Mlfb
        /// is "AB-12".
        /// </summary>
        public static bool IsArticleCreated(this GraphChangeSet changeSet, string mlfb)
        {
            ArgumentNullException.ThrowIfNull(changeSet);

            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return changeSet.CreatedArticles.Any(a => a.Mlfb == mlfb);
        }

        /// <summary>
        /// Hyphens are stripped from each created article's Mlfb before the lookup, so entries in
        /// mlfbs must be written without them. An article "AB-12" matches "AB12" but not "AB-12".
        /// </summary>
        public static bool IsArticleCreated(this GraphChangeSet changeSet, IEnumerable<string> mlfbs)
        {
            return changeSet.CreatedArticles.Any(a => mlfbs.Contains(a.Mlfb.Replace("-", "")));
        }

        /// <summary>
        /// Removed-article entries wrap the article, so Mlfb is read through Article and matched
        /// exactly, as in IsArticleCreated(string).
        /// </summary>
        public static bool IsArticleRemoved(this GraphChangeSet changeSet, string mlfb)
        {
            ArgumentNullException.ThrowIfNull(changeSet);

            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return changeSet.RemovedArticles.Any(a => a.Article.Mlfb == mlfb);
        }

        /// <summary>
        /// Applies the same hyphen stripping as IsArticleCreated(IEnumerable&lt;string&gt;), so
        /// mlfbs entries must also be written without hyphens.
        /// </summary>
        public static bool IsArticleRemoved(this GraphChangeSet changeSet, IEnumerable<string> mlfbs)
        {
            return changeSet.RemovedArticles.Any(a => mlfbs.Contains(a.Article.Mlfb.Replace("-", "")));
        }

        /// <summary>
        /// Checks whether a project is loaded. Note that this method may return false positives.
        /// </summary>
        /// <param name="changeSet">Object to check for changes</param>
        /// <returns>Whether or not a project ist just loading</returns>
        public static bool IsProjectLoading(this GraphChangeSet changeSet)
        {
            // Any() guards the index, so an empty CreatedGroups gives false rather than an index
            // exception. Only the first created group is inspected: if it has no parent, the
            // method returns true, whatever the other created groups are.
            return changeSet.CreatedGroups.Any() && changeSet.CreatedGroups[0]?.GetParent() == null;
        }

        public static IEnumerable<IReadOnlyExtensibleGroup> GetChangedExtensibleGroups<TExtensibleGroupType>(this GraphChangeSet changeSet)
            where TExtensibleGroupType : ExtensibleGroupType
        {
            // The property pattern matches only non-null extensible groups whose Type is
            // TExtensibleGroupType or a subclass, so the later Cast cannot fail. Every matching
            // GroupChanges entry is yielded, so a group named in several entries appears once per
            // entry.
            return changeSet.GroupChanges.Where(g => g.Group is IReadOnlyExtensibleGroup { Type: TExtensibleGroupType })
                .Select(g => g.Group).Cast<IReadOnlyExtensibleGroup>();
        }

        public static IEnumerable<IReadOnlyExtensibleGroup> GetCreatedExtensibleGroups<TExtensibleGroupType>(this GraphChangeSet changeSet)
            where TExtensibleGroupType : ExtensibleGroupType
        {
            // Applies the same pattern straight to CreatedGroups, which hold groups rather than
            // change entries, so no unwrapping is needed.
            return changeSet.CreatedGroups.Where(g => g is IReadOnlyExtensibleGroup { Type: TExtensibleGroupType }).Cast<IReadOnlyExtensibleGroup>();
        }
    }
}
