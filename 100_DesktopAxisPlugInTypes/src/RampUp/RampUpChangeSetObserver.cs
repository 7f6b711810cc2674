/*
 * Turns a graph change set into ramp-up notifications for axes. It gathers the ids of groups whose
 * "RampUp" container, or an article inside one, was created, removed or changed, and when any id
 * is found adds UserInputRampUpChanged through the base class. Storage changes never produce a
 * notification here.
 */
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Desktop.Common.Infrastructure.Adapter.Interfaces.RampUp;

namespace Desktop.Axis.PlugIn.Types.RampUp;

public class RampUpChangeSetObserver: ChangeSetObserver, IRampUpChangeSetObserver
{
    /// <inheritdoc />
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var set = new HashSet<OccurredNotifications>();

        // Only the exact type "RampUp" matches, so edits to "RampUpUiSettings" containers raise no
        // notification.
        var axesRampUpChanged = CollectAxesWithRampUpChanges(
            changeSet,
            "RampUp"
        );
        AddNotifications(set, axesRampUpChanged, OccurredNotifications.UserInputRampUpChanged);

        return set;
    }

    /// <summary>
    /// Merges group ids from six kinds of change into one set, so an axis touched several ways
    /// appears once.
    /// </summary>
    private static HashSet<string> CollectAxesWithRampUpChanges(GraphChangeSet? changeSet, string relevantContainerType)
    {
        var axesIdsContainerRelevant = new HashSet<string>();
        // A null change set yields an empty id set rather than an exception.
        if (changeSet == null)
        {
            return axesIdsContainerRelevant;
        }

        axesIdsContainerRelevant.UnionWith(
            changeSet.CreatedArticleContainers
                .Where(x => relevantContainerType == x.ContainerType)
                .Select(x => x.GetGroup().Id)
                .ToHashSet()
        );
        // For removed containers the group comes from the change record itself, since the removed
        // container may no longer resolve to its group.
        axesIdsContainerRelevant.UnionWith(
            changeSet.RemovedArticleContainers
                .Where(x => relevantContainerType == x.ArticleContainer.ContainerType)
                .Select(x => x.ExtensibleGroup?.Id)
                .ToHashSet()
        );
        // Null-conditional chains let changes without an article, parent container or group pass
        // through as null ids instead of failing.
        axesIdsContainerRelevant.UnionWith(
            changeSet.ArticleChanges
                .Where(x => relevantContainerType == x?.Article?.GetParentContainer()?.ContainerType)
                .Select(x => x?.Article?.GetParentContainer()?.GetGroup()?.Id)
                .ToHashSet()
        );
        axesIdsContainerRelevant.UnionWith(
            changeSet.CreatedArticles
                .Where(x => relevantContainerType == x.GetParentContainer()?.ContainerType)
                .Select(x => x.GetParentContainer()?.GetGroup()?.Id)
                .ToHashSet()
        );
        axesIdsContainerRelevant.UnionWith(
            changeSet.RemovedArticles
                .Where(x => relevantContainerType == x.ArticleContainer?.ContainerType)
                .Select(x => x.ArticleContainer?.GetGroup()?.Id)
                .ToHashSet()
        );
        axesIdsContainerRelevant.UnionWith(
            changeSet.ArticleContainerChanges
                .Where(x => relevantContainerType == x.ArticleContainer?.ContainerType)
                .Select(x => x.ArticleContainer?.GetGroup()?.Id)
                .ToHashSet()
        );
        // Drops the null or empty ids produced by the null-conditional selects above, so only real
        // axis ids reach AddNotifications.
        axesIdsContainerRelevant.RemoveWhere(string.IsNullOrEmpty);

        return axesIdsContainerRelevant;
    }

    /// <inheritdoc />
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        // Always an empty set: storage changes are not tracked for ramp-up.
        return new HashSet<OccurredNotifications>();
    }
}
