/*
 * Turns graph change sets into notifications for the 24V control electronics. CheckGraphChanges
 * runs two checks that add to one shared HashSet. The first covers articles created or removed in
 * the "24v" container under a device of the 24V type. The second covers consumer connections that
 * were added or removed. Storage changes never produce a notification.
 */
using Desktop.CE.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V
{
    public sealed class ControlElectronics24VChangeSetObserver
        : ChangeSetObserver,
            IControlElectronics24VChangeSetObserver
    {
        /// <summary>
        /// The device type id is turned into a string once, for the helper that matches device
        /// types.
        /// </summary>
        private readonly string _deviceTypeId = Ce24VDeviceType.SizerDeviceTypeId.ToString();

        public ControlElectronics24VChangeSetObserver()
        {
        }

        public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
        {
            // Using a HashSet means that a notification raised by both checks appears only once.
            var changeNotifications = new HashSet<OccurredNotifications>();

            HandleCe24VConsumerGroupChanges(changeSet, changeNotifications);
            HandleCe24VConsumerChanges(changeSet, changeNotifications);

            return changeNotifications;
        }

        private void HandleCe24VConsumerGroupChanges(
            GraphChangeSet changeSet,
            HashSet<OccurredNotifications> changeNotifications
        )
        {
            // This is the notification id used for consumer group changes.
            HashSet<int> ids = [
                90150
            ];

            // An article within the 24V Rail container under the 24V control electronic was created or deleted
            var changedConsumerGroups = GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(
                _deviceTypeId,
                "24v",
                changeSet
            );
            // The changed groups are passed on together with their notification id.
            AddNotifications(changeNotifications, changedConsumerGroups, ids);
        }

        private void HandleCe24VConsumerChanges(
            GraphChangeSet changeSet,
            HashSet<OccurredNotifications> changeNotifications
        )
        {
            // This is the notification id used for consumer changes.
            HashSet<int> ids = [
                90151
            ];

            // A consumer of a 24V container to the 24V control electronics was added/removed
            var changedConsumer = changeSet.CreatedLogicalConnections.Concat(changeSet.RemovedLogicalConnections)
                .Where(lc => lc.ConnectionTypeId == LogicalConnectionGuids.Ce24VConsumerConnection)
                .Select(lc => (lc.Source as IReadOnlyArticle)?.GetDevice()?.Id)
                .Where(deviceId => deviceId != null).ToHashSet();

            AddNotifications(changeNotifications, changedConsumer, ids);
        }

        public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
        {
            // A new empty set is returned on every call.
            return new HashSet<OccurredNotifications>();
        }
    }
}
