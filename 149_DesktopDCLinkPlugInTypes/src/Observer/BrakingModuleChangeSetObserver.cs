/*
 * Turns graph change sets into notifications for braking module article containers. Only changes
 * to a braking module's BrakingResistorId or Name count. The affected container IDs, each with one
 * fixed notification type, are passed to the inherited AddNotifications. Persistent storage
 * changes never produce notifications.
 */
using Desktop.DCLink.Infrastructure.Adapter;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.PlugIn.Types.Observer
{
    public class BrakingModuleChangeSetObserver : ChangeSetObserver, IBrakingModuleChangeSetObserver
    {
        /// <summary>
        /// A fresh set is built on each call, so results from separate change sets are never
        /// merged.
        /// </summary>
        public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
        {
            HashSet<OccurredNotifications> changeNotifications = new HashSet<OccurredNotifications>();

            HandleChanges(changeSet, changeNotifications);

            return changeNotifications;
        }

        private void HandleChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            HashSet<int> notificationTypes = new HashSet<int> { 81000 };
            // Being a set, a container that changes both Name and BrakingResistorId contributes
            // its ID only once.
            HashSet<string> affectedElementIds = new HashSet<string>();

            //consider only braking module article containers
            affectedElementIds.UnionWith(changeSet.ArticleContainerChanges.Where(x => x.ArticleContainer.ContainerType == "BrakingModule" &&
                                                                                     (x.PropertyName.Equals("BrakingResistorId") || x.PropertyName.Equals("Name"))).Select(x => x.ArticleContainer.Id));

            AddNotifications(changeNotifications, affectedElementIds, notificationTypes);
        }

        /// <summary>
        /// Always empty, because storage changes are not observed for braking modules.
        /// </summary>
        public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
        {
            return new HashSet<OccurredNotifications>();
        }
    }
}
