using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;


/// <summary>
/// If single LM or dual LM, which supplies the 24V, are deleted, remove the connections from the terminal adapters to ctrl1p / ctrl2p
/// and remove the article containers for the terminal adapters.
/// </summary>
public sealed class RemoveTerminalAdaptersOnLineModuleDeletion : IGraphManipulationRule
{
    public string Name => nameof(RemoveTerminalAdaptersOnLineModuleDeletion);

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        return changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>() is false
            && changeSet.IsDeviceRemoved(Guids4Plugin.LineModuleDeviceTypeId);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        // Only the first DC link that lost a line module is handled in this pass.
        IExtensibleGroup? dcLink = GetDcLinkIdsFromDeletedLineModules(changeSet)
            .Distinct()
            .Select(x => graph.GetExtensibleGroup(x))
            .FirstOrDefault();

        if (dcLink is null)
        {
            return;
        }

        /*💬 The connection between dcLink and article container that has to be dealt with*/
        foreach (ILogicalConnection connectionToBeHandled in GetAffectedConnections(changeSet, dcLink).ToArray())
        {
            //Get article container of the current connection
            IArticleContainer consumerGroup = graph.GetWriter(connectionToBeHandled.Source as IReadOnlyArticleContainer);

            //💋 The corresponding consumer group can die if it's empty
            if (consumerGroup.ContainerType == "DcLink24VConsumerGroup")
            {
                // Checked before the port is removed, so a group that still holds a connection
                // here stays.
                DeleteConsumerGroupIfItsEmpty(consumerGroup);
            }

            //A port is removed if it is an adapter.
            TerminalAdapter? adapter = connectionToBeHandled.GetTerminalAdapter();
            if (adapter is not null)
            {
                // Only adapters outside the line module hold an orderable article, so only those
                // lower its count.
                if (!adapter.BelongsToLineModule)
                {
                    RemoveOrderableTerminalAdapter(dcLink);
                }

                RemovePort(consumerGroup);
            }
        }

        // Runs after the loop so that adapters which belonged to the removed line module turn into
        // orderable ones and each add one article.
        MakeLineModuleTerminalAdaptersOrderable(dcLink);
    }

    private static IEnumerable<string> GetDcLinkIdsFromDeletedLineModules(GraphChangeSet changeSet)
    {
        return changeSet.RemovedDevices
            .Where(x => x.Device.IsLineModule())
            .Where(x => x.Group is not null)
            .Select(x => x.Group.Id);
    }

    private static IEnumerable<ILogicalConnection> GetAffectedConnections(GraphChangeSet changeSet, IExtensibleGroup dcLink)
    {
        // First throws if no removed line module belongs to this DC link; the caller found the
        // link through such a removal, so one exists.
        IReadOnlyDevice lineModule = changeSet.RemovedDevices
            .Where(dr => dr.Group?.Id == dcLink.Id)
            .Select(dr => dr.Device)
            .Where(device => device.IsLineModule())
            .First();

        HashSet<string> articleContainerIds = changeSet.RemovedArticleContainers
            .Where(ac => ac.Device?.Id == lineModule.Id)
            .Where(ac => ac.ArticleContainer.ContainerType.IsPrimaryContainer())
            .Select(ac => ac.ArticleContainer.Id)
            .ToHashSet();


        // For a parallel line module every terminal adapter connection of the DC link is handled,
        // not just those aimed at its removed primary containers.
        // A parallel line module is one with more than one primary container (140 ParallelLineModuleArticleHelper).
        if (articleContainerIds.Count > 1)
        {
            return dcLink.GetConnectionsOfTerminalAdapters();
        }
        else
        {
            return changeSet.RemovedLogicalConnections
                .Where(x => articleContainerIds.Contains(x.Target.Id));
        }
    }

    private static void DeleteConsumerGroupIfItsEmpty(IArticleContainer consumerGroup)
    {
        // Empty means no 24 V terminal adapter connection is left on the group.
        if (consumerGroup.GetLogicalConnections(Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.DcLink24VTerminalAdapters).Count() == 0)
        {
            consumerGroup.GetDevice().Remove(consumerGroup);
        }
    }

    private static void RemoveOrderableTerminalAdapter(IExtensibleGroup dcLink)
    {
        // Single throws unless the DC link holds exactly one orderable terminal adapter container.
        IArticleContainer orderableTerminalAdapter = dcLink.GetContainers().Single(x => x.ContainerType == "DcLink24VOrderableTerminalAdapter");

        IArticle[] articles = orderableTerminalAdapter.GetArticles().ToArray();
        orderableTerminalAdapter.Remove(articles);

        //if there are more articles, than 1, add remaining articles one fewer than what was before
        int remainingArticles = articles.Length - 1;
        if (remainingArticles > 0)
        {
            orderableTerminalAdapter.CreateArticles(articles[0].Mlfb, remainingArticles);
        }
    }

    private static void RemovePort(IArticleContainer consumerGroup)
    {
        IArticle[] articles = consumerGroup.GetArticles().ToArray();
        consumerGroup.Remove(articles);

        //if there are more articles, than 1, add remaining articles one fewer than what was before
        int remainingArticles = articles.Length - 1;
        if (remainingArticles > 0)
        {
            consumerGroup.CreateArticles(articles[0].Mlfb, remainingArticles);
        }
    }

    /// <summary>
    /// The terminal adapters that belonged to the line module no longer belong to it
    /// and get an orderable article each.
    /// </summary>
    private static void MakeLineModuleTerminalAdaptersOrderable(IExtensibleGroup dcLink)
    {
        var connectionsOfTerminalAdapters = dcLink.GetConnectionsOfLineModuleTerminalAdapters();

        foreach (var connection in connectionsOfTerminalAdapters)
        {
            TerminalAdapter? terminalAdapter = connection.GetTerminalAdapter();
            if (terminalAdapter is not null && terminalAdapter.BelongsToLineModule)
            {
                connection.SetTerminalAdapter(terminalAdapter with { BelongsToLineModule = false });

                dcLink.CreateOrderableArticle();
            }
        }
    }
}
