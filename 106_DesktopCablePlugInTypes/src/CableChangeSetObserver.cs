/*
 * Turns graph and storage change sets into cable notification flags. CheckGraphChanges collects
 * the ids of groups (axes) whose signal, temperature or machine-encoder containers changed, and
 * separately those whose power or brake containers changed. Every axis in the first set raises
 * both AxisCableConnection and CableConsumerConnection, and the second set raises
 * CableConsumerConnection only. CheckStorageChanges raises StorageCableConnection for changes to
 * the stored cable connection key. The actual flag recording goes through the inherited
 * AddNotifications.
 */
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.Infrastructure.PropertyNames.Cable;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.PlugIn.Types;

public class CableChangeSetObserver : ChangeSetObserver, ICableChangeSetObserver
{
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var ret = new HashSet<OccurredNotifications>();

        // Container type names are matched by exact string comparison against each container's
        // ContainerType.
        IEnumerable<string> axisRelevantContainerTypes = new List<string>
        {
            "SignalConnection",
            "TemperatureConnection",
            "FirstMachineEncoderConnection",
            "SecondMachineEncoderConnection"
        };

        IEnumerable<string> consumerRelevantContainerTypes = new List<string>
        {
            "PowerConnection",
            "BrakeConnection",
        };

        var axesWithCableConnectionChanges = CollectAxesWithCableConnectionChanges(changeSet, axisRelevantContainerTypes);
        AddNotifications(ret, axesWithCableConnectionChanges, OccurredNotifications.AxisCableConnection);

        // 24VEndConsumption ArticleContainerChange (Brake)
        var consumerWithCableConnectionChanges = CollectAxesWithCableConnectionChanges(changeSet, consumerRelevantContainerTypes);
        // The axis-relevant set is passed again here, so a signal, temperature or encoder change
        // also counts as a consumer connection change.
        AddNotifications(ret, axesWithCableConnectionChanges, OccurredNotifications.CableConsumerConnection);
        AddNotifications(ret, consumerWithCableConnectionChanges, OccurredNotifications.CableConsumerConnection);
        return ret;
    }

    /// <summary>
    /// Unions group ids from six change lists: created and removed containers, article changes,
    /// created and removed articles, and container property changes. Property changes count only
    /// when the property name starts with one of the cable article property names. A null change
    /// set gives an empty set.
    /// </summary>
    private static HashSet<string> CollectAxesWithCableConnectionChanges(GraphChangeSet changeSet, IEnumerable<string> relevantContainerTypes)
    {
        var axesWithRelevantChanges = new HashSet<string>();
        if (changeSet == null)
        {
            return axesWithRelevantChanges;
        }

        //ArticleContainer
        axesWithRelevantChanges.UnionWith(changeSet.CreatedArticleContainers.Where(x => relevantContainerTypes.Contains(x.ContainerType)).Select(x => x.GetGroup()?.Id).ToHashSet());
        axesWithRelevantChanges.UnionWith(changeSet.RemovedArticleContainers.Where(x => relevantContainerTypes.Contains(x.ArticleContainer.ContainerType)).Select(x => x.ExtensibleGroup?.Id).ToHashSet());
        // The null-conditional chain lets a change with no article, parent container or group
        // yield a null id instead of throwing; such ids are removed at the end.
        axesWithRelevantChanges.UnionWith(changeSet.ArticleChanges.Where(x => relevantContainerTypes.Contains(x?.Article?.GetParentContainer()?.ContainerType)).Select(x => x?.Article?.GetParentContainer()?.GetGroup()?.Id).ToHashSet());

        // Article
        axesWithRelevantChanges.UnionWith(changeSet.CreatedArticles.Where(x => relevantContainerTypes.Contains(x.GetParentContainer()?.ContainerType)).Select(x => x.GetParentContainer()?.GetGroup()?.Id).ToHashSet());
        // Removed articles are matched through the container they were held in, since they may no
        // longer report a parent.
        axesWithRelevantChanges.UnionWith(changeSet.RemovedArticles.Where(x => relevantContainerTypes.Contains(x.ArticleContainer?.ContainerType)).Select(x => x.ArticleContainer?.GetGroup()?.Id).ToHashSet());

        // collects the property names of the cable articles
        var cableConnectionPropertyNames = CableGraphPropertyNames.GetCableArticlePropertyNames();

        // Container changes of properties that belong to cable articles
        axesWithRelevantChanges.UnionWith(changeSet.ArticleContainerChanges
            .Where(x => relevantContainerTypes.Contains(x.ArticleContainer?.ContainerType))
            .Where(x => cableConnectionPropertyNames.Any(name => x.PropertyName.StartsWith(name)))
            .Select(x => x.ArticleContainer?.GetGroup()?.Id)
            .ToHashSet());

        // Drops the null and empty ids collected above, so callers receive only real group ids.
        axesWithRelevantChanges.RemoveWhere(string.IsNullOrEmpty);

        return axesWithRelevantChanges;
    }

    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var ret = new HashSet<OccurredNotifications>();
        // Only this one storage key counts as relevant for cable connections.
        var relevantPropertyNames = new HashSet<string>
        {
            "CableConnections_VS"
        };
        // The changed keys the helper reports become the values passed to AddNotifications; no
        // relevant change means nothing is added.
        var changedKeys = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantPropertyNames);
        AddNotifications(ret, changedKeys, OccurredNotifications.StorageCableConnection);
        return ret;
    }
}
