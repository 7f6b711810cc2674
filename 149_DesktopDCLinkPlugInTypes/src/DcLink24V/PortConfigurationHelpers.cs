/*
 * Models 24V terminal adapters as logical connections that each hold a JSON-serialized
 * TerminalAdapter under the string key "TerminalAdapter". Each adapter has a matching port article
 * in a consumer group container, and line-module adapters have matching articles in the DC link's
 * orderable container. Creation connects items to a new or existing consumer group and then adds
 * one port. Removal settles the orderable article and the line-module flag first, then strips the
 * adapter and drops one port or the whole group. Article counts are changed by deleting every
 * article and recreating one fewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DCLink.DomainModel.DcLink24V;
using TimeProvider = System.TimeProvider;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

public static class PortConfigurationHelpers
{
    /// <summary>
    /// Order number given to port articles made by CreatePort and to the articles in the orderable
    /// container.
    /// </summary>
    public const string TerminalAdapterMlfb = "6SL3162-2AA00-0AA0";

    /// <summary>
    /// Returns a callback for the connect calls. A null adapter yields a callback that does
    /// nothing, so the connection carries no "TerminalAdapter" entry.
    /// </summary>
    public static Action<ILogicalConnection> SetConnectionParameters(TerminalAdapter terminalAdapter)
        => connection =>
        {
            if (terminalAdapter != null)
            {
                SetTerminalAdapter(connection, terminalAdapter);
            }
        };

    /// <summary>
    /// The adapter is read from the source connection when this method is called, not when the
    /// callback runs, so later changes to the source are not copied.
    /// </summary>
    public static Action<ILogicalConnection> CopyConnectionParameters(ILogicalConnection connection)
        => SetConnectionParameters(GetTerminalAdapter(connection));

    /// <summary>
    /// The wrapper ties new connections to the new container under the DcLink24VTerminalAdapters
    /// connection type.
    /// </summary>
    public static (IArticleContainer, LogicalConnectionWrapper) CreateConsumerGroup(this IDevice device)
    {
        var consumerGroup = device.CreateContainer("DcLink24VConsumerGroup");
        return (consumerGroup, new LogicalConnectionWrapper(consumerGroup, LogicalConnectionGuids.DcLink24VTerminalAdapters));
    }

    /// <summary>
    /// Adds one port article stamped with the current UTC time. Callers add one port per created
    /// configuration.
    /// </summary>
    public static void CreatePort(this IArticleContainer container)
    {
        container.Create24VPortArticle(TerminalAdapterMlfb, TimeProvider.System.GetUtcNow().UtcDateTime);
    }

    /// <summary>
    /// Lowers the article count by one by deleting all articles and recreating the rest from the
    /// first article's order number. For example, 3 articles are deleted and 2 are recreated. With
    /// no articles the count becomes -1, nothing is recreated and articles[0] is never read.
    /// </summary>
    public static void RemovePort(IArticleContainer consumerGroup)
    {
        var articles = consumerGroup.GetArticles().ToArray();

        var numberOfArticlesAfterDelete = articles.Length - 1;
        consumerGroup.Remove(articles);
        if (numberOfArticlesAfterDelete > 0)
        {
            consumerGroup.CreateArticles(articles[0].Mlfb, numberOfArticlesAfterDelete);
        }
    }

    /// <summary>
    /// Single throws unless the group has exactly one orderable adapter container.
    /// </summary>
    public static void CreateOrderableArticle(this IExtensibleGroup dcLink)
    {
        var orderableAdapterContainer = dcLink.GetContainers()
            .Single(x => x.ContainerType == "DcLink24VOrderableTerminalAdapter");
        orderableAdapterContainer.CreateArticle(TerminalAdapterMlfb);
    }

    /// <summary>
    /// Uses Single, so the group must hold exactly one DC Link 24V device. A new consumer group is
    /// created on every call.
    /// </summary>
    public static void CreateConfigurationForTst24VView(IGraph graph, IExtensibleGroup dcLink, string itemId,
        bool isAdditionalAdapter,
        TerminalAdapterPosition position)
    {
        var dcLink24V = dcLink.GetDevices()
            .Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());

        var (consumerGroup, wrapper) = CreateConsumerGroup(dcLink24V);
        wrapper.Connect(graph, itemId, SetConnectionParameters(new TerminalAdapter(position, isAdditionalAdapter)));
        CreatePort(consumerGroup);
    }

    /// <summary>
    /// Only the first item gets the adapter parameters. The rest are connected without them, and
    /// one port is added however many items there are. An empty sequence still creates the consumer
    /// group and its port.
    /// </summary>
    public static void CreateConfigurationForTst24VView(IGraph graph, IExtensibleGroup dcLink, IEnumerable<string> itemIds,
        bool isAdditionalAdapter,
        TerminalAdapterPosition position)
    {
        var dcLink24V = dcLink.GetDevices()
            .Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());

        var (consumerGroup, wrapper) = CreateConsumerGroup(dcLink24V);

        var isFirst = true;
        foreach (var itemId in itemIds)
        {
            if (isFirst)
            {
                wrapper.Connect(graph, itemId, SetConnectionParameters(new TerminalAdapter(position, isAdditionalAdapter)));
                isFirst = false;
            }
            else
            {
                wrapper.Connect(graph, itemId);
            }
        }
        CreatePort(consumerGroup);
    }

    /// <summary>
    /// Returns true when there is no line module or it has no "OrdNmb_Basetype" value. Otherwise it
    /// counts line-module adapters on the DC Link 24V consumer groups and the CSM consumer groups.
    /// It returns true only when that count equals the line module's parallel connection limit,
    /// which defaults to 1. For example, with a limit of 2, two flagged adapters give true and one
    /// gives false.
    /// </summary>
    public static bool IsAdditionalTerminalAdapter(string lineModuleId, IExtensibleGroup dcLink)
    {
        if (string.IsNullOrEmpty(lineModuleId))
        {
            return true;
        }

        // First throws if no device in the group has this id.
        var lm = dcLink.GetDevices().First(x => x.Id == lineModuleId);
        if (string.IsNullOrEmpty(lm.RestoreString("OrdNmb_Basetype")))
        {
            return true;
        }

        var existingAdapters = dcLink.GetGroups().Where(x => x.IsCsmGroup())
            .SelectMany(x => x.GetDevices())
            .Where(x => x.IsCsm())
            .SelectMany(x => x.GetContainers().Where(a => a.ContainerType == "Csm24VConsumerGroup"))
            .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters));

        var availableAdapters = dcLink
            .GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString())
            .GetContainers().Where(x => x.ContainerType == "DcLink24VConsumerGroup")
            .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters)).Concat(existingAdapters);

        var numberOfAdditionalAdaptersAvailable = availableAdapters.Count(IsAdditionalAdapter);

        var numberOfPossibleAdditionalAdapters = lm.RestoreInt("NumberOfParallelConnenctions") ?? 1;
        return numberOfAdditionalAdaptersAvailable == numberOfPossibleAdditionalAdapters;
    }

    /// <summary>
    /// The orderable article is handled before the connections are counted. With one or no
    /// connections on a group that is not on a CSM, the whole consumer group and its articles are
    /// removed. A CSM keeps its group and loses only the adapter data and one port.
    /// </summary>
    public static void RemoveTerminalAdapterConfiguration(this ILogicalConnection connection, IGraph graph)
    {
        var consumerGroup = graph.GetArticleContainer(connection.Source.Id);
        HandleOrderableTerminalAdapterRemoval(graph, consumerGroup, connection);

        var device = consumerGroup.GetDevice();
        var numberOfConnections = consumerGroup.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters).Count();
        if (numberOfConnections is 1 or 0)
        {
            if (device.IsCsm())
            {
                RemoveTerminalAdapter(connection);
                RemovePort(consumerGroup);
            }
            else
            {
                consumerGroup.Remove(consumerGroup.GetArticles().ToArray());
                device.Remove(consumerGroup);
            }
        }
        else
        {
            RemoveTerminalAdapter(connection);
            RemovePort(consumerGroup);
        }
    }

    /// <summary>
    /// Writes the adapter data into an existing connection, found by the connection's target,
    /// instead of creating a new consumer group, and then adds one port.
    /// </summary>
    public static void AddTerminalAdapterToExistingConsumerGroup(ILogicalConnection connection, IGraph graph, TerminalAdapterPosition position,
        bool isAdditionalAdapter)
    {
        var consumerGroup = graph.GetArticleContainer(connection.Source.Id);

        var wrapper = new LogicalConnectionWrapper(consumerGroup, LogicalConnectionGuids.DcLink24VTerminalAdapters);
        wrapper.WriteInto(connection.Target.Id, SetConnectionParameters(new TerminalAdapter(position, isAdditionalAdapter)));
        CreatePort(consumerGroup);
    }

    /// <summary>
    /// The DC link is looked up from the container's device group or that group's parent, and an
    /// exception is thrown if neither resolves. If the removed connection is not a line-module
    /// adapter, or holds no adapter, one orderable article is removed.
    /// </summary>
    private static void HandleOrderableTerminalAdapterRemoval(IGraph graph, IArticleContainer consumerGroup, ILogicalConnection connection)
    {
        var dcLink = consumerGroup.GetDcLinkFromConsumerGroup(x => x.GetDevice().GetGroup(), x => x.GetDevice().GetGroup().GetParent())
                     ?? throw new InvalidOperationException("Group not found.");

        var lm = graph.GetWriter(dcLink)
                 ?? throw new InvalidOperationException("Container group is not a DC Link");

        var orderableContainer = lm.GetContainers().Single(x => x.ContainerType == "DcLink24VOrderableTerminalAdapter");
        var adapter = GetTerminalAdapter(connection);
        if (adapter?.BelongsToLineModule != true)
        {
            RemoveOrderableArticle(orderableContainer);
            return;
        }

        // Only the DC Link 24V device's containers are searched for a replacement, not the CSM
        // groups.
        var otherAdapter = lm.GetDevices().Single(x => x.IsDcLink24V()).GetContainers()
            .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters))
            .FirstOrDefault(x => GetTerminalAdapter(x)?.BelongsToLineModule == false);

        // With no replacement found, the orderable article count stays as it is.
        if (otherAdapter == null)
        {
            return;
        }

        var newAdapter = GetTerminalAdapter(otherAdapter);
        if (newAdapter == null)
        {
            return;
        }
            
        // Promotes the other adapter to line-module status with a modified copy. The orderable
        // count then drops by one, so this adapter takes over the line-module slot of the removed
        // one.
        SetTerminalAdapter(otherAdapter, newAdapter with { BelongsToLineModule = true });
        RemoveOrderableArticle(orderableContainer);
    }

    /// <summary>
    /// Works like RemovePort, but recreates the articles with TerminalAdapterMlfb instead of the
    /// first article's order number.
    /// </summary>
    private static void RemoveOrderableArticle(IArticleContainer orderableContainer)
    {
        var articles = orderableContainer.GetArticles().ToArray();
        orderableContainer.Remove(articles);
            
        var numberOfArticlesAfterDelete = articles.Length - 1;
        if (numberOfArticlesAfterDelete > 0)
        {
            orderableContainer.CreateArticles(TerminalAdapterMlfb, numberOfArticlesAfterDelete);
        }
    }

    /// <summary>
    /// Removes the DC link's consumer groups and orderable articles, then disconnects every CSM
    /// terminal adapter connection.
    /// </summary>
    public static void RemoveAllTerminalAdapterConfigurations(this IExtensibleGroup dcLink)
    {
        RemoveTerminalAdapterConfigurationsFromDcLink(dcLink);
        RemoveTerminalAdapterConfigurationsFromCsm(dcLink);
    }

    private static void RemoveTerminalAdapterConfigurationsFromDcLink(IExtensibleGroup dcLink)
    {
        var dcLink24V = dcLink.GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());
        var consumerGroups = dcLink24V.GetContainers().Where(x => x.ContainerType == "DcLink24VConsumerGroup").ToArray();
        // Removing the containers removes their port articles with them. The orderable container
        // is cleared completely rather than reduced by one.
        dcLink24V.Remove(consumerGroups);

        var orderableContainer = dcLink.GetContainers().Single(x => x.ContainerType == "DcLink24VOrderableTerminalAdapter");
        var articles = orderableContainer.GetArticles().ToArray();
        orderableContainer.Remove(articles);
    }

    private static void RemoveTerminalAdapterConfigurationsFromCsm(IGroup dcLink)
    {
        // ToArray takes a snapshot first, so disconnecting does not change the sequence while it
        // is being walked.
        var consumerGroupConnections = dcLink.GetGroups().Where(x => x.IsCsmGroup())
            .SelectMany(x => x.GetDevices())
            .Where(x => x.IsCsm())
            .SelectMany(x => x.GetContainers().Where(a => a.ContainerType == "Csm24VConsumerGroup"))
            .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters)).ToArray();

        foreach (var connection in consumerGroupConnections)
        {
            connection.Disconnect();
        }
    }

    public static IEnumerable<ILogicalConnection> GetConnectionsOfTerminalAdapters(this IReadOnlyExtensibleGroup dcLink)
    {
        // Unlike the other lookups this uses Where, so zero or several DC Link 24V devices are
        // accepted, and all of their containers are included whatever their type. Only the CSM
        // side filters by "Csm24VConsumerGroup". The result is evaluated lazily on each
        // enumeration.
        var containers = dcLink
                             .GetDevices()
                             .Where(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString())
                             .SelectMany(x => x.GetContainers()) // Get the containers of the DC-Link 24V
                             .Concat(dcLink.GetGroups().Where(x => x.IsCsmGroup())
                                     .SelectMany(x => x.GetDevices().Where(d => d.IsCsm()))
                                     .SelectMany(x => x.GetContainers().Where(c => c.ContainerType == "Csm24VConsumerGroup"))
            );

        return containers.SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters));
    }

    public static IEnumerable<ILogicalConnection> GetConnectionsOfLineModuleTerminalAdapters(this IReadOnlyExtensibleGroup dcLink)
        => GetConnectionsOfTerminalAdapters(dcLink).Where(IsAdditionalAdapter);

    /// <summary>
    /// Despite its name, this tests the BelongsToLineModule flag. A connection without adapter data
    /// counts as false.
    /// </summary>
    private static bool IsAdditionalAdapter(ILogicalConnection connection)
        => GetTerminalAdapter(connection)?.BelongsToLineModule == true;

    /// <summary>
    /// Returns null when the key is missing or empty. Each call deserializes a new instance, so
    /// changes to the result are saved only through SetTerminalAdapter.
    /// </summary>
    public static TerminalAdapter? GetTerminalAdapter(this ILogicalConnection connection)
    {
        var serialized = connection.RestoreString("TerminalAdapter");
        if (string.IsNullOrEmpty(serialized))
        {
            return null;
        }

        return JsonConvert.DeserializeObject<TerminalAdapter>(serialized);
    }

    public static void SetTerminalAdapter(this ILogicalConnection connection, TerminalAdapter terminalAdapter)
    {
        var serialized = JsonConvert.SerializeObject(terminalAdapter);
        connection.StoreString("TerminalAdapter", serialized);
    }

    /// <summary>
    /// Deletes only the stored adapter data and leaves the connection itself in place.
    /// </summary>
    public static void RemoveTerminalAdapter(ILogicalConnection connection)
    {
        connection.DeleteString("TerminalAdapter");
    }

    /// <summary>
    /// Checks only that the string is present, not that it deserializes to an adapter.
    /// </summary>
    public static bool HasTerminalAdapter(this ILogicalConnection connection)
        => !string.IsNullOrEmpty(connection.RestoreString("TerminalAdapter"));
}
