/*
 * Removes DQ articles that are left without a DriveCliq external-article connection after graph
 * changes. When reports true, outside project loading, if the change set created supported
 * external DQ article containers or removed control-unit or frequency-converter devices. Then
 * handles the same two cases in order. For created containers, it deletes their DQ articles that
 * have no such connection. For removed masters, it looks at the external-article connections
 * removed from each master's removed central container. It deletes the target articles that still
 * exist, grouped by parent container so that each container's writer is called once.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DQ.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DQ.Infrastructure.Rules;

public sealed class RemoveOutdatedExternalDQArticles : IGraphManipulationRule
{
    public string Name => "RemoveOutdatedExternalDQArticles";

    public bool When(GraphChangeSet changeSet)
    {
        // Returning false during project loading keeps a freshly loaded project from being pruned
        // as if its containers had just been created.
        if (changeSet == null || changeSet.IsProjectLoading())
        {
            return false;
        }

        return GetCreatedExternalDQArticleContainers(changeSet).Any() || GetRemovedDQMasters(changeSet).Any();
    }

    public void Then(IGraph? graph, GraphChangeSet? changeSet)
    {
        if (graph == null || changeSet == null)
        {
            return;
        }

        HandleExternalDQArticleContainerCreation(graph, changeSet);
        HandleDQMasterRemoval(graph, changeSet);
    }

    private static IEnumerable<IReadOnlyArticleContainer> GetCreatedExternalDQArticleContainers(
        GraphChangeSet changeSet) =>
        changeSet.CreatedArticleContainers.Where(x => DQArticleHelper.IsSupportedExternalDQArticleContainer(x));

    private static void HandleExternalDQArticleContainerCreation(IGraph graph, GraphChangeSet changeSet)
    {
        // ToArray takes a snapshot before any writes, so removals made through the graph writer
        // cannot disturb the sequence being walked.
        foreach (var container in GetCreatedExternalDQArticleContainers(changeSet).ToArray())
        {
            var articlesToRemove = GetDQArticlesToRemove(container).ToArray();

            if (articlesToRemove.Length > 0)
            {
                // A container with no writer is skipped silently, and its unconnected articles
                // stay in place.
                graph.GetWriter(container)?.Remove(articlesToRemove);
            }
        }
    }

    private static IEnumerable<IReadOnlyArticle> GetDQArticlesToRemove(IReadOnlyArticleContainer container)
    {
        // The article list is materialized first so the connection checks run over a fixed set.
        var dqArticles = DQArticleHelper.GetDQArticles(container).ToArray();

        foreach (var dqArticle in dqArticles)
        {
            // An article is removed only if it has no connection of the external-article type;
            // connections of other types do not keep it.
            if (!new LogicalConnectionWrapper(dqArticle, LogicalConnectionGuids.DriveCliqExternalArticleConnection)
                    .HasConnections())
            {
                yield return dqArticle;
            }
        }
    }

    /// <summary>
    /// Device type ids are strings, so each GUID is turned into a string with ToString and compared
    /// by exact string equality.
    /// </summary>
    private static IEnumerable<IReadOnlyDevice> GetRemovedDQMasters(GraphChangeSet changeSet) =>
        changeSet.RemovedDevices.Where(x => x.Device.DeviceType.DeviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString()
                                            || x.Device.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString())
            .Select(x => x.Device);

    private static void HandleDQMasterRemoval(IGraph graph, GraphChangeSet changeSet)
    {
        foreach (var dqMaster in GetRemovedDQMasters(changeSet).ToArray())
        {
            // Only removed containers that belonged to this master and count as central are
            // processed.
            foreach (var centralContainer in changeSet.RemovedArticleContainers
                         .Where(x => x.Device?.Id == dqMaster.Id)
                         .Select(x => x.ArticleContainer)
                         .Where(x => DQArticleHelper.IsCentralContainer(x)).ToArray())
            {
                HandleCentralContainerRemoval(centralContainer, graph, changeSet);
            }
        }
    }

    private static void HandleCentralContainerRemoval(IReadOnlyAccessor centralContainer, IGraph graph, GraphChangeSet changeSet)
    {
        // For example, suppose central container C lost connections to A1 and A2 in container X
        // and to A3 in container Y, and A2 was itself removed. The dictionary is then X to [A1]
        // and Y to [A3]. Articles already removed are excluded so they are not removed a second
        // time.
        foreach (var kvp in changeSet.RemovedLogicalConnections
                     .Where(
                         x => x.ConnectionTypeId == LogicalConnectionGuids.DriveCliqExternalArticleConnection)
                     .Where(x => x.Source?.Id == centralContainer.Id)
                     .Select(x => x.Target)
                     .OfType<IReadOnlyArticle>()
                     .Where(x => !changeSet.RemovedArticles.Any(y => x.Id == y.Article.Id))
                     .GroupBy(x => x.GetParentContainer())
                     .ToDictionary(x => x.Key, x => x.ToArray()))
        {
            graph.GetWriter(kvp.Key)?.Remove(kvp.Value);
        }
    }
}
