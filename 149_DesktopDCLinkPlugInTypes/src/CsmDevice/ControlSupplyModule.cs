using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Cyravex.Shared.Units;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

/// <summary>
/// Resource object for the resource object model - DCLink 24V.
/// </summary>
public sealed class ControlSupplyModule : IControlSupplyModule
{
    private readonly IReadOnlyDevice _readOnlyCsm;
    private readonly ITechnicalDataProvider _technicalDataProvider;
    private readonly IReadOnlyGraph _graph;

    /// <summary>
    /// Provides the name of the csm.
    /// </summary>
    public string Name => _readOnlyCsm.GetName();

    /// <summary>
    /// Provides an id.
    /// </summary>
    public string Id => _readOnlyCsm.Id;

    /// <summary>
    /// Constructor to get a control-supply-module.
    /// </summary>
    /// <param name="readonlyCsm">The ReadOnlyDevice the control supply module represents.</param>
    /// <param name="tstServices">The ReadOnlyBackendServiceContainer to use.</param>
    public ControlSupplyModule(IReadOnlyDevice readonlyCsm, IBackendServiceContainer tstServices)
    {
        ArgumentNullException.ThrowIfNull(tstServices);

        _technicalDataProvider = tstServices.TechnicalDataProvider;
        _graph = tstServices.Graph;
        _readOnlyCsm = readonlyCsm;
    }

    /// <summary>
    /// Get equipment identifier infos for the control supply module.
    /// </summary>
    /// <returns>The identifier infos.</returns>
    public EquipmentIdentifierInfo GetEquipmentIdentifierInfo() => new(_readOnlyCsm);

    /// <summary>
    /// Getter for the device id.
    /// </summary>
    /// <returns>The device id</returns>
    public string GetDeviceId() => Id;

    /// <summary>
    /// Getter for the order number of the selected control supply module.
    /// </summary>
    /// <returns>The order number.</returns>
    public string? GetBaseTypeOrderNumber()
    {
        // Reads the stored article configuration back from the device; restore must run before
        // Config is read.
        var articleConfig = new ArticleConfig(ControlSupplyModuleConstants.ControlSupplyModuleContainerType);
        articleConfig.Restore(_readOnlyCsm);

        var csmArticles = articleConfig.Config
            .FirstOrDefault(x => x.ContainerType == ArticleContainerTypeIds.ControlSupplyModule);

        // A device without a control supply module article container yields null, not an
        // exception.
        if (csmArticles == null)
        {
            return null;
        }

        // Only the first article counts; with an empty article list the result is null.
        var csmArticle = csmArticles.Articles.FirstOrDefault();
        return csmArticle?.OrderNumber;
    }

    /// <summary>
    /// Gets the consumption from the 24V-network which is provided by this control supply module.
    /// Only one control supply module is allowed per csm group.
    /// </summary>
    /// <returns>The consumption in [A].</returns>
    public double GetConsumptionFrom24VNetwork()
    {
        // Single throws if the device has no "ControlSupplyModule" container or more than one;
        // CsmDeviceFactory creates exactly one.
        var controlSupplyModuleArticleContainer = _readOnlyCsm.GetContainers()
            .Single(x => x.ContainerType == "ControlSupplyModule");

        var csmArticle = controlSupplyModuleArticleContainer?.GetArticles().FirstOrDefault();
        if (csmArticle == null)
        {
            // NaN, not zero, marks a module with no article, so callers can tell "unknown" from
            // "no load".
            return double.NaN;
        }

        return GetConsumptionFrom24VNetwork(csmArticle);
    }

    private double GetConsumptionFrom24VNetwork(IReadOnlyArticle article)
    {
        // Sums the draw of every other 24 V interface on the same network; e.g. loads of 0.5 A and
        // 1.2 A give 1.7 A. With no interfaces the result is 0.
        double consumption = 0;
        var networkInterfaces = Get24VNetworkInterfaces(article);
        foreach (var networkInterface in networkInterfaces)
        {
            ValueWithUnit currentConsumption = _technicalDataProvider.GetCurrentConsumption(networkInterface);
            consumption += currentConsumption.AsDouble();
        }

        return consumption;
    }

    /// <summary>
    /// Finds the network holding this article's 24 V interface and returns that network's other 24
    /// V interfaces, i.e. the loads it supplies.
    /// </summary>
    private IReadOnlyNetworkInterface[] Get24VNetworkInterfaces(IReadOnlyArticle article)
    {
        var csmArticleInterface = article.GetNetworkInterfaces()
            .FirstOrDefault(x => x.NetworkType == NetworkType.Dc24Volt);

        // An article without a 24 V interface has no loads, so an empty array gives a consumption
        // of 0.
        if(csmArticleInterface == null)
        {
            return [];
        }

        // Searches all networks in the graph for one that includes this article's interface; an
        // unconnected interface matches none.
        var csmArticleNetwork = _graph.GetNetworks()
            .FirstOrDefault(x => x.GetConnectedNetworkInterfaces().Any(y => y.Id == csmArticleInterface.Id));

        if(csmArticleNetwork == null)
        {
            return [];
        }

        // This article's own interfaces are excluded so its supply side is not counted as a load;
        // every connected interface is assumed to have an article.
        return csmArticleNetwork.GetConnectedNetworkInterfaces()
            .Where(x => x.NetworkType == NetworkType.Dc24Volt && x.GetArticle()!.Id != article.Id).ToArray();
    }

    /// <summary>
    /// Getter for the consumer group (consuming from 24V) of loads connected to this control-supply-module.
    /// </summary>
    /// <returns>A consumer group</returns>
    public ConsumerGroup Get24VConsumerGroup()
    {
        //A consumer group can have one or more terminal adapters, each with a TA position and each with a list of loads
        var consumerGroupContainer = GetConsumerGroupArticleContainer();

        // The terminal adapter id list is empty when no adapters are connected; otherwise this
        // module's id comes first.
        return new ConsumerGroup(consumerGroupContainer.Id, GetTerminalAdapterIdsOfConsumerGroup(consumerGroupContainer));
    }

    /// <summary>
    /// Provides consumer groups. A csm may have multiple.
    /// </summary>
    /// <param name="withCsmId">If the csm id should be included in list</param>
    /// <returns>Return new consumer group</returns>
    public ConsumerGroup Get24VConsumerGroup(bool withCsmId)
    {
        //A consumer group can have one or more terminal adapters, each with a TA position and each with a list of loads
        var consumerGroupContainer = GetConsumerGroupArticleContainer();
        // Unlike the overload without a flag, this one returns just this module's id, not an empty
        // list, when withCsmId is set and no adapters exist.
        return new ConsumerGroup(consumerGroupContainer.Id, GetTerminalAdapterIdsOfConsumerGroup(consumerGroupContainer, withCsmId));
    }

    /// <summary>
    /// Getter for the position of the terminal-adapter, which is connected to this csm.
    /// </summary>
    /// <returns>The terminal adapter position (EnumOrder / zero-based).</returns>
    public TerminalAdapterPosition GetTerminalAdapterPosition()
    {
        // Falls back to the enum value 0 when no position is stored on the device.
        return _readOnlyCsm.RestoreEnum<TerminalAdapterPosition>("TerminalAdapterPosition") ?? 0;
    }

    /// <summary>
    /// Gets the consumer groups of the csm.
    /// </summary>
    /// <returns>The terminal adapter's device id and their terminal adapter positions, which are connected to this csm, sorted by the terminal adapter position.</returns>
    public IEnumerable<(string deviceId, TerminalAdapterPosition taPosition)> GetTerminalAdapters()
    {
        // Only connections that really carry a terminal adapter are listed; a missing adapter maps
        // to position 0.
        var containerId = GetConsumerGroupArticleContainer().GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters)
            .Where(x => x.HasTerminalAdapter())
            .Select(x =>
            {
                var ta = x.GetTerminalAdapter();
                return (x.Target.Id, ta?.Position ?? 0);
            });

        // This module's own id and position always come first, ahead of the connected adapters.
        return containerId.Prepend((Id, GetTerminalAdapterPosition()));
    }

    /// <summary>
    /// Removes all physically connected consumers in transaction, all connected TA and all TA configurations for this CSM
    /// </summary>
    /// <param name="graph">The graph to maintain the TA configurations in</param>
    /// <exception cref="ArgumentNullException"></exception>
    public void RemoveConsumersFromConsumerGroupInTransaction(IGraph graph)
    {
        // The graph is required because changes go through its writers, not the read-only device.
        ArgumentNullException.ThrowIfNull(graph);

        var consumerGroupContainer = GetConsumerGroupArticleContainer();
        var consumerGroupContainerWriter = graph.GetWriter(consumerGroupContainer);
        // The connections are copied to an array first, since disconnecting while enumerating the
        // live collection could change it.
        var terminalAdapters = consumerGroupContainerWriter.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters).ToArray();
        foreach (var terminalAdapter in terminalAdapters)
        {
            // Terminal adapters are disconnected before the consumer articles are removed from the
            // container.
            terminalAdapter.Disconnect();
        }

        var consumers = consumerGroupContainerWriter.GetArticles().ToArray();
        consumerGroupContainerWriter.Remove(consumers);
    }

    /// <summary>
    /// Single throws unless the device has exactly one consumer group container; CsmDeviceFactory
    /// creates it alongside the primary article.
    /// </summary>
    private IReadOnlyArticleContainer GetConsumerGroupArticleContainer() => _readOnlyCsm.GetContainers()
            .Single(x => x.ContainerType == "Csm24VConsumerGroup");

    /// <summary>
    /// Change terminal adapter of consumer group.
    /// </summary>
    /// <param name="itemId">Terminal adapter id.</param>
    /// <param name="newTaPosition">New position.</param>
    public void ExchangeTerminalAdapter(string itemId, TerminalAdapterPosition newTaPosition)
    {
        // Runs as a named command so the change can be undone; itemId is not used and the position
        // is stored on this module.
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_ExchangeTerminalAdapter", graph =>
        {
            graph.GetWriter(_readOnlyCsm).StoreEnum("TerminalAdapterPosition", newTaPosition);
        });
    }

    /// <summary>
    /// Delete a terminal adapter
    /// </summary>
    /// <param name="itemId"></param>
    public void DeleteTerminalAdapter(string itemId)
    {
        // Runs as a named command so the removal can be undone.
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_RemoveTerminalAdapter", graph =>
        {
            // Single throws if no connection, or more than one, targets itemId.
            var terminalAdapterConnection = GetConsumerGroupArticleContainer().GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters).Single(x=>x.Target.Id == itemId);
            terminalAdapterConnection.RemoveTerminalAdapterConfiguration(graph);
        });
    }

    private ImmutableArray<string> GetTerminalAdapterIdsOfConsumerGroup(IReadOnlyArticleContainer container)
    {
        var connections = container.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters);
        // Without connections the result is empty, and this module's id is left out too.
        if (!connections.Any())
        {
            return ImmutableArray<string>.Empty;
        }
        // With adapters present, this module's id leads, e.g. [csm, ta1, ta2].
        var ids = connections.Select(x => x.Target.Id).Prepend(Id).ToImmutableArray();
        return ids;
    }

    private ImmutableArray<string> GetTerminalAdapterIdsOfConsumerGroup(IReadOnlyArticleContainer container, bool withCsmId)
    {
        var connections = container.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters);
        if (!connections.Any())
        {
            // Collection expression builds a one-element array holding this module's id.
            return withCsmId ? [Id] : ImmutableArray<string>.Empty;
        }
        var ids = connections.Select(x => x.Target.Id);
        if (withCsmId)
            ids = ids.Prepend(Id);

        var idsAsArray = ids.ToArray();
        return idsAsArray.ToImmutableArray();
    }
}
