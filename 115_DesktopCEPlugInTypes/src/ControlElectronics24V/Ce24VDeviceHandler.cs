/*
 * Manages consumer groups of a 24 V device. Each group is an article in the device's "24v"
 * container, and its consumers are logical connections of the consumer connection kind from that
 * article, each carrying a "ConsumerType" enum. Public methods find the device and container, read
 * the consumers into a Ce24VConsumer list with GetConsumers, change that list, and write it back
 * with StoreConsumers. Creating a group fails once the container holds 25 articles. Deleting or
 * moving needs at least two groups, and ResetConsumerGroups rebuilds all groups, one per control
 * unit id.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.PlugIn;
using Shared.CE.DomainModel.ControlElectronics24V;
using ConsumerType = Shared.CE.DomainModel.ControlElectronics24V.ConsumerType;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V;

/// <summary>
/// The graph resolves consumer ids when connections are created and, during a reset, finds the
/// container of a consumer.
/// </summary>
public sealed class Ce24VDeviceHandler(IGraph graph)
{
    /// <summary>
    /// CreateConsumerGroup refuses when the container already has this many articles: with 24
    /// present the 25th is created, and the next call returns null.
    /// </summary>
    private const int MaxConsumerGroupCount = 25;

    private readonly IGraph _graph = graph;

    /// <summary>
    /// Uses the first device of the 24 V device type in the group and drops the returned article; a
    /// null group or a missing device does nothing.
    /// </summary>
    public void AddConsumerToNewConsumerGroup(IGroup group, string id, ConsumerType consumerType)
    {
        if (group is null)
        {
            return;
        }

        var device = group
                     .GetDevices()
                     .FirstOrDefault(d => d.DeviceType.Equals(Ce24VDeviceType.GetInstance()));
        if (device is null)
        {
            return;
        }

        AddConsumerToNewConsumerGroup(device, id, consumerType);
    }

    /// <summary>
    /// Wraps the single consumer in a one-element list; the result is null when no group could be
    /// created, such as when the container is full.
    /// </summary>
    public IArticle AddConsumerToNewConsumerGroup(IDevice device, string id, ConsumerType consumerType)
    {
        return StoreConsumersToNewConsumerGroup(
                                                device,
                                                [
                                                    new(){
                                                             Id = id,
                                                             ConsumerType = consumerType,
                                                         },
                                                ]);
    }

    /// <summary>
    /// If the group cannot be created, the consumers are stored nowhere and null is returned.
    /// </summary>
    public IArticle? StoreConsumersToNewConsumerGroup(IDevice device, IList<Ce24VConsumer> consumers)
    {
        var consumerGroup = CreateConsumerGroup(device);
        if (consumerGroup is not null)
        {
            StoreConsumers(consumerGroup, consumers);
        }

        return consumerGroup;
    }

    public static void UpdateAdditionalConsumption(
        IPropertyContainer? article,
        NumericInputValue additionalConsumption)
    {
        if (article is null)
        {
            return;
        }

        // Stored under the same key that GetAdditionalConsumption reads back.
        article.StoreNumericInputValue("AdditionalConsumption", additionalConsumption);
    }

    public static SZDouble GetAdditionalConsumption(IReadOnlyPropertyContainer? consumerGroup)
    {
        if (consumerGroup is null)
        {
            return default;
        }

        // Yields the default value when nothing is stored under the key, and also for a null
        // container.
        return consumerGroup
                   .RestoreNumericInputValue("AdditionalConsumption", UnitGroupId.Current, 0d, 40d)
                   ?.DomainValue
               ?? default;
    }

    /// <summary>
    /// Returns null for a null device, a missing "24v" container or a full container; otherwise
    /// creates a new "CU-Group" article stamped with the current UTC time.
    /// </summary>
    public static IArticle? CreateConsumerGroup(IDevice? device)
    {
        if (device is null)
        {
            return null;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType.Equals("24v"));
        if (container is null)
        {
            return null;
        }

        if (container.GetArticles().Count() >= MaxConsumerGroupCount)
        {
            return null;
        }

        return ArticleSerializationHelper.Create24VPortArticle(
                                                               container,
                                                               "CU-Group",
                                                               TimeProvider.System.GetUtcNow().UtcDateTime);
    }

    /// <summary>
    /// Adds the ids to the group that already holds the control unit cuId; a missing group, device
    /// or container makes this a no-op.
    /// </summary>
    public void AddConsumersToExistingConsumerGroup(
        IGroup group,
        IList<string> consumerIds,
        string cuId,
        ConsumerType consumerType)
    {
        if (group is null)
        {
            return;
        }

        // Each axis/device is available only ones in each group.
        var device = group
                     .GetDevices()
                     .FirstOrDefault(d => d.DeviceType.Equals(Ce24VDeviceType.GetInstance()));
        if (device is null)
        {
            return;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType.Equals("24v"));
        if (container is null)
        {
            return;
        }

        StoreConsumerInArticleByCuId(container, cuId, consumerIds, consumerType);
    }

    /// <summary>
    /// Articles are scanned in container order, and only the first one with a ControlUnit consumer
    /// whose id is cuId receives the new consumers. If no article matches, nothing is stored.
    /// </summary>
    private void StoreConsumerInArticleByCuId(
        IArticleContainer container,
        string cuId,
        IList<string> consumerIds,
        ConsumerType consumerType)
    {
        foreach (var article in container.GetArticles())
        {
            var consumers = GetConsumers(article).ToList();

            if (consumers.Exists(c => c.ConsumerType == ConsumerType.ControlUnit && c.Id == cuId))
            {
                foreach (var consumerId in consumerIds)
                {
                    consumers.Add(
                                  new Ce24VConsumer
                                  {
                                      Id = consumerId,
                                      ConsumerType = consumerType,
                                      ControlUnitId = cuId,
                                  });
                }

                // The ControlUnitId set above is not persisted, because StoreConsumers keeps only
                // the id and type, and GetConsumers derives it again on read.
                StoreConsumers(article, consumers);

                break;
            }
        }
    }

    /// <summary>
    /// Removes every group and rebuilds one group per ControlUnitId. For example, consumers with
    /// ids A, A and B become two groups, {A, A} and {B}.
    /// </summary>
    public void ResetConsumerGroups(IDevice device)
    {
        if (device is null)
        {
            return;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType == "24v");
        if (container is null)
        {
            return;
        }

        // Collecting must come before RemoveArticles, because the consumers are read from the
        // articles that are about to be removed.
        var consumers = CollectConsumers(_graph, device, container);

        RemoveArticles(container);

        foreach (var consumerGroup in consumers.GroupBy(c => c.ControlUnitId)
                                               .ToDictionary(
                                                             c => c.Key,
                                                             c => c.ToArray()))
        {
            // Once 25 groups exist, further groups are not created, and their consumers are not
            // stored.
            StoreConsumersToNewConsumerGroup(device, consumerGroup.Value);
        }
    }

    /// <summary>
    /// Consumers with an empty ControlUnitId are resolved through the graph and the map below;
    /// those that cannot be resolved are left out of the result and so disappear after a reset.
    /// </summary>
    private static List<Ce24VConsumer> CollectConsumers(IGraph graph, IDevice device, IArticleContainer container)
    {
        // Maps the target id to the source id of each control-unit axis connection of the
        // control-unit devices in this device's group; a target id that occurs twice makes
        // ToDictionary throw.
        var cuAxisDictionary = device.GetGroup()
                                     .GetDevices()
                                     .Where(x => x.IsControlUnit())
                                     .SelectMany(d => d.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection))
                                     .ToDictionary(lc => lc.Target.Id, lc => lc.Source.Id);

        var result = new List<Ce24VConsumer>();
        foreach (var consumer in container.GetArticles()
                                          .SelectMany(GetConsumers)
                                          .ToArray())
        {
            if (string.IsNullOrEmpty(consumer.ControlUnitId))
            {
                // The id of the group that owns the consumer's container is used as a key among
                // the connection target ids, and the matching source id becomes ControlUnitId.
                var cuId = graph.GetArticleContainer(consumer.Id)
                                ?.GetGroup()
                                ?.Id;
                if (string.IsNullOrEmpty(cuId))
                {
                    continue;
                }

                var axisId = cuAxisDictionary.GetValueOrDefault(cuId);
                if (string.IsNullOrEmpty(axisId))
                {
                    continue;
                }

                consumer.ControlUnitId = axisId;
            }

            result.Add(consumer);
        }

        return result;
    }

    /// <summary>
    /// Deletes one group and merges its consumers into a neighbour. Nothing happens when the
    /// container has zero or one article, so at least one group always remains.
    /// </summary>
    public void DeleteConsumerGroup(IDevice device, string articleId)
    {
        if (device is null)
        {
            return;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType.Equals("24v"));

        if (container is null)
        {
            return;
        }

        var consumerGroups = container.GetArticles().ToArray();
        if (consumerGroups.Length <= 1)
        {
            return;
        }

        for (var index = 0; index < consumerGroups.Length; index++)
        {
            if (consumerGroups[index].Id == articleId)
            {
                // The neighbour is the previous group, or the next one when the first is deleted:
                // with groups [G0, G1, G2], deleting G0 or G2 merges into G1.
                var fromArticleIndex = index - 1;
                if (index == 0)
                {
                    fromArticleIndex = index + 1;
                }

                CopyConsumersFromOtherArticle(consumerGroups[index], consumerGroups[fromArticleIndex]);
                container.Remove(consumerGroups[index]);

                break;
            }
        }
    }

    /// <summary>
    /// Moves one consumer into the group articleId, and needs at least two groups.
    /// </summary>
    public void MoveConsumerToConsumerGroup(IDevice device, string articleId, string consumerId)
    {
        if (device is null)
        {
            return;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType.Equals("24v"));
        if (container is null)
        {
            return;
        }

        var consumerGroups = container.GetArticles().ToArray();
        if (consumerGroups.Length <= 1)
        {
            return;
        }

        IArticle? targetArticle = null;
        Ce24VConsumer? consumer = null;
        foreach (var consumerGroup in consumerGroups)
        {
            // With ??=, only the first group that holds the consumer loses it, and that removal is
            // stored at once; later groups are only checked for the target.
            consumer ??= RemoveConsumer(consumerId, consumerGroup);
            if (consumerGroup.Id == articleId)
            {
                targetArticle = consumerGroup;
            }

            if (consumer is not null && targetArticle is not null)
            {
                break;
            }
        }

        if (consumer is null || targetArticle is null)
        {
            return;
        }

        // A consumer that was already in the target group is removed and then appended again, so
        // it ends up last.
        var consumers = GetConsumers(targetArticle).ToList();
        consumers.Add(consumer);
        StoreConsumers(targetArticle, consumers);
    }

    /// <summary>
    /// Throws on a null or empty id; an unknown device, container or group is a no-op, and a
    /// consumer that is already connected is not added again.
    /// </summary>
    public void AddConsumerToConsumerGroup(
        IDevice device,
        string consumerGroupId,
        string consumerId,
        ConsumerType consumerType)
    {
        ArgumentException.ThrowIfNullOrEmpty(consumerGroupId);
        ArgumentException.ThrowIfNullOrEmpty(consumerId);

        var consumerGroup = GetConsumerGroup(device, consumerGroupId);
        if (consumerGroup is null)
        {
            return;
        }

        StoreConsumerIfNeeded(_graph, consumerGroup, consumerId, consumerType);
    }

    /// <summary>
    /// Throws on a null device or an empty id, and stops after the first group from which the
    /// consumer was removed.
    /// </summary>
    public void RemoveConsumer(IDevice device, string consumerId)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentException.ThrowIfNullOrEmpty(consumerId);

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType == "24v");
        if (container is null)
        {
            return;
        }

        foreach (var reference in container.GetArticles().ToArray())
        {
            if (RemoveConsumer(consumerId, reference) is not null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Removes only the first entry with that id and rewrites the article only when such an entry
    /// was found; it returns the removed consumer, or null.
    /// </summary>
    private Ce24VConsumer? RemoveConsumer(string consumerId, IReadOnlyLogicalConnectable article)
    {
        var consumers = GetConsumers(article).ToList();
        var device = consumers.FirstOrDefault(c => c.Id == consumerId);
        if (device is not null)
        {
            consumers.Remove(device);
            StoreConsumers(article, consumers);
        }

        return device;
    }

    /// <summary>
    /// Returns null for a null device, a missing container or an unknown group id.
    /// </summary>
    private static IReadOnlyArticle? GetConsumerGroup(IDevice device, string consumerGroupId)
    {
        if (device is null)
        {
            return null;
        }

        var container = device.GetContainers()
                              .FirstOrDefault(c => c.ContainerType == "24v");
        if (container is null)
        {
            return null;
        }

        return container
               .GetArticles()
               .FirstOrDefault(x => x.Id == consumerGroupId);
    }

    /// <summary>
    /// Appends the consumers of fromArticle to those of toArticle and rewrites toArticle;
    /// fromArticle is left unchanged for the caller to remove.
    /// </summary>
    private void CopyConsumersFromOtherArticle(
        IReadOnlyLogicalConnectable fromArticle,
        IReadOnlyLogicalConnectable toArticle)
    {
        var consumersOfDeleteArticle = GetConsumers(fromArticle);
        var consumersOfTargetArticle = GetConsumers(toArticle).ToList();

        foreach (var consumerOfDeleteArticle in consumersOfDeleteArticle)
        {
            consumersOfTargetArticle.Add(consumerOfDeleteArticle);
        }

        StoreConsumers(toArticle, consumersOfTargetArticle);
    }

    private static void RemoveArticles(IArticleContainer container)
    {
        foreach (var article in container.GetArticles())
        {
            container.Remove(article);
        }
    }

    /// <summary>
    /// Returns an empty list for a null article. A connection without a stored type gets the enum's
    /// default value, and an unresolvable control unit becomes an empty string.
    /// </summary>
    public static IReadOnlyList<Ce24VConsumer> GetConsumers(IReadOnlyLogicalConnectable? article)
    {
        var result = new List<Ce24VConsumer>();

        if (article is null)
        {
            return [];
        }

        foreach (var connection in new LogicalConnectionWrapper(article, LogicalConnectionGuids.Ce24VConsumerConnection)
                                  .GetConnections()
                                  .ToArray())
        {
            var id = connection.Target.Id;
            var type = connection.RestoreEnum<ConsumerType>("ConsumerType") ?? default;

            result.Add(
                       new Ce24VConsumer
                       {
                           Id = id,
                           ConsumerType = type,
                           ControlUnitId = GetControlUnitId(connection.Target, type) ?? string.Empty,
                       });
        }

        return result;
    }

    /// <summary>
    /// Control units are their own control unit; terminal modules and DRIVE-CLiQ hubs use the control-unit device
    /// owning their container; other types yield null.
    /// </summary>
    public static string? GetControlUnitId(IReadOnlyAccessor consumer, ConsumerType consumerType)
    {
        ArgumentNullException.ThrowIfNull(consumer);

        switch (consumerType)
        {
            case ConsumerType.ControlUnit:
                return consumer.Id;
            case ConsumerType.TerminalModule:
            case ConsumerType.DriveCliqHub:
                // The as cast yields null when the consumer is not an article container, and
                // GetControlUnitIdByArticleContainer then returns null.
                return GetControlUnitIdByArticleContainer(consumer as IReadOnlyArticleContainer);
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the owning device's id only when that device is a control unit.
    /// </summary>
    private static string? GetControlUnitIdByArticleContainer(IReadOnlyArticleContainer? container)
    {
        var device = container?.GetDevice();
        if (device is not null && device.IsControlUnit())
        {
            return device.Id;
        }

        return null;
    }

    /// <summary>
    /// Disconnecting everything first makes the list replace the previous set completely; duplicate
    /// ids collapse into one connection, because StoreConsumerIfNeeded skips ids that are already
    /// connected.
    /// </summary>
    private void StoreConsumers(IReadOnlyLogicalConnectable? article, IEnumerable<Ce24VConsumer> consumers)
    {
        if (article is null)
        {
            return;
        }

        new LogicalConnectionWrapper(article, LogicalConnectionGuids.Ce24VConsumerConnection).DisconnectAll();

        foreach (var consumer in consumers)
        {
            StoreConsumerIfNeeded(_graph, article, consumer.Id, consumer.ConsumerType);
        }
    }

    /// <summary>
    /// Connects only when no connection to consumerId exists yet, so the stored type of a consumer
    /// that is already present stays unchanged.
    /// </summary>
    private static void StoreConsumerIfNeeded(
        IGraph graph,
        IReadOnlyLogicalConnectable article,
        string consumerId,
        ConsumerType consumerType)
    {
        var cw = new LogicalConnectionWrapper(
                                              article,
                                              LogicalConnectionGuids.Ce24VConsumerConnection);
        if (!cw.GetConnections()
               .Any(x => x.Target.Id == consumerId))
        {
            cw.Connect(
                       graph,
                       consumerId,
                       connection => connection.StoreEnum("ConsumerType", consumerType));
        }
    }
}
