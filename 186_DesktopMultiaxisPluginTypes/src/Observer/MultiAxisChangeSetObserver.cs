/*
 * Turns graph change sets into notifications for renamed multi-axis groups. CheckGraphChanges
 * collects the ids of groups whose type id matches the multi-axis group type and whose "Name"
 * property changed. It then passes those ids, together with the name-changed notification id, to
 * the inherited AddNotifications. CheckStorageChanges always returns an empty set.
 */
using Desktop.Multiaxis.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Collections.Generic;

namespace Desktop.Multiaxis.Plugin.Types.Observer
{
    /// <summary>
    /// Observer to detect plugin specific changes of the graph or storage.
    /// </summary>
    public sealed class MultiAxisChangeSetObserver : ChangeSetObserver, IMultiAxisChangeSetObserver
    {
        private const string GroupTypeId = "GroupTypeId";
        /// <summary>
        /// Converted to a string once, so it can be compared directly with each group's
        /// "GroupTypeId" property value.
        /// </summary>
        private readonly string _multiAxisGroupTypeId = Guids4Plugin.MultiAxisGroupTypeId.ToString();

        /// <inheritdoc cref="IMultiAxisChangeSetObserver.CheckGraphChanges(GraphChangeSet)"/>
        public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
        {
            HashSet<OccurredNotifications> changeNotifications = new();

            HandleNameChanges(changeSet, changeNotifications);

            return changeNotifications;
        }

        /// <inheritdoc cref="IMultiAxisChangeSetObserver.CheckStorageChanges(PersistentStorageChange[])"/>
        public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
        {
            return new HashSet<OccurredNotifications>();
        }

        private void HandleNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            // Because this is a set, several name changes on the same group in one change set
            // yield that group's id only once.
            HashSet<string> objectIds = new();
            GetObjectIdsWhenNameChanges(changeSet, objectIds);

            HashSet<int> notifications = new()
            {
                // NotificationIdPool.NotifyNameChanged
                25001
            };

            AddNotifications(changeNotifications, objectIds, notifications);
        }

        private void GetObjectIdsWhenNameChanges(GraphChangeSet changeSet, HashSet<string> objectIds)
        {
            foreach (GroupChange groupChange in changeSet.GroupChanges)
            {
                // Changes to groups of any other type are skipped before the property name is
                // examined.
                if (groupChange.Group.GetProperty(GroupTypeId) != _multiAxisGroupTypeId)
                {
                    continue;
                }

                // Only the "Name" property counts; changes to other properties of a multi-axis
                // group produce no id.
                if (groupChange.PropertyName == "Name")
                {
                    objectIds.Add(groupChange.Group.Id);
                }
            }
        }
    }
}
