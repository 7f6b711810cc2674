/*
 * Turns article changes in a graph change set into notifications for product devices, while
 * storage changes produce none. CheckGraphChanges creates an empty notification set and passes it
 * to HandleSelectedProductsChanges. That method gathers device ids from created, modified and
 * removed articles, each tagged with its change type. It then hands them, with a fixed set of
 * selected product ids, to the inherited AddNotifications.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.Common.PlugIn.Types.Observer;

public class ProductChangeSetObserver : ChangeSetObserver, IProductChangeSetObserver
{
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        HashSet<OccurredNotifications> changeNotifications = [];
        HandleSelectedProductsChanges(changeSet, changeNotifications);
        return changeNotifications;
    }

    /// <summary>
    /// The changes array is never read, so every call returns a new empty set, even for an empty or
    /// null array.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        return new HashSet<OccurredNotifications>();
    }

    private static void HandleSelectedProductsChanges(
        GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        // Tuple equality compares its items, but HashSet does not override Equals. Each tuple is
        // therefore distinct, and one device id can appear several times, for example once as
        // Created and once as Change.
        HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> changes = [];
        HashSet<int> selectedProductIds =
        [
            10020
        ];

        // create
        changes.UnionWith(changeSet.CreatedArticles
            .Where(article => article.GetDevice()?.Id != null)
            .Select(article =>
                new Tuple<string, HashSet<ObjectExistenceEntry>>(
                    article.GetDevice().Id,
                    [new ObjectExistenceEntry(article.GetDevice().Id, ObjectChangeType.Created)]))
            .ToHashSet());

        // modify
        changes.UnionWith(changeSet.ArticleChanges
            .Where(articleChange => articleChange.Article.GetDevice()?.Id != null)
            .Select(articleChange =>
                new Tuple<string, HashSet<ObjectExistenceEntry>>(
                    articleChange.Article.GetDevice().Id,
                    [new ObjectExistenceEntry(articleChange.Article.GetDevice().Id, ObjectChangeType.Change)]))
            .ToHashSet());

        // delete
        changes.UnionWith(changeSet.RemovedArticles
            .Where(articleRemoval => articleRemoval.ArticleContainer?.GetDevice()?.Id != null)
            .Select(articleRemoval =>
                new Tuple<string, HashSet<ObjectExistenceEntry>>(
                    articleRemoval.ArticleContainer.GetDevice().Id,
                    [
                        new ObjectExistenceEntry(articleRemoval.ArticleContainer.GetDevice().Id,
                            ObjectChangeType.Deleted)
                    ]))
            .ToHashSet());
        // A removal is checked a second time through its own Device. A removal carrying both a
        // container device and a Device therefore adds two Deleted entries.
        changes.UnionWith(changeSet.RemovedArticles
            .Where(articleRemoval => articleRemoval.Device?.Id != null)
            .Select(articleRemoval =>
                new Tuple<string, HashSet<ObjectExistenceEntry>>(
                    articleRemoval.Device?.Id,
                    [new ObjectExistenceEntry(articleRemoval.Device?.Id, ObjectChangeType.Deleted)]))
            .ToHashSet());

        // changeNotifications is the set that CheckGraphChanges returns, so anything added here
        // reaches the caller.
        AddNotifications(changeNotifications, changes, selectedProductIds);
    }
}
