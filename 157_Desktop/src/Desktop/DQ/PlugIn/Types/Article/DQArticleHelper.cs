/*
 * Helpers for the articles of DriveCliq connections on a device. Containers typed
 * "DriveCliqConnection" are the central containers. Their articles count only when their stored
 * connection type is DriveCliq-relevant. When asked, articles held in external containers reached
 * through the logical connection are included too. Removing those external articles needs an
 * IGraph, because each one sits in another container that must be opened for writing.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.PlugIn.Types.Article;

public static class DQArticleHelper
{
    /// <summary>
    /// A null device gives false, and so does a device with no container of the central type.
    /// </summary>
    public static bool HasDQConnection(this IReadOnlyDevice? dqMaster) =>
        dqMaster?.GetContainers().Any(IsCentralContainer) ?? false;

    /// <summary>
    /// The IDevice and IReadOnlyDevice overloads return the same filtered set as writable or
    /// read-only containers; a null device gives an empty sequence.
    /// </summary>
    public static IEnumerable<IArticleContainer> GetCentralContainersOfDQConnections(this IDevice? dqMaster)
    {
        return dqMaster?.GetContainers().Where(IsCentralContainer) ?? [];
    }

    public static IEnumerable<IReadOnlyArticleContainer> GetCentralContainersOfDQConnections(this IReadOnlyDevice? dqMaster)
    {
        return dqMaster?.GetContainers().Where(IsCentralContainer) ?? [];
    }

    /// <summary>
    /// The type is compared by exact string, so a null container gives false instead of throwing.
    /// </summary>
    public static bool IsCentralContainer(this IReadOnlyArticleContainer? container) =>
        container?.ContainerType == "DriveCliqConnection";

    /// <summary>
    /// The container is created with the same type string that IsCentralContainer tests, so a new
    /// container is found by the lookups above at once; a null device gives null.
    /// </summary>
    public static IArticleContainer? CreateCentralContainerForDQConnection(this IDevice? dqMaster)
    {
        return dqMaster?.CreateContainer("DriveCliqConnection");
    }
    
    public static IEnumerable<IReadOnlyArticle> GetDQArticles(this IReadOnlyArticleContainer? container) => GetDQArticles(container, false);

    /// <summary>
    /// The list always holds the container's own relevant articles. External articles from the
    /// logical connection are added only when the flag is set and the container is central, so a
    /// non-central container ignores the flag.
    /// </summary>
    public static IEnumerable<IReadOnlyArticle> GetDQArticles(this IReadOnlyArticleContainer? container, bool includeExternalArticles)
    {
        var dqArticles = (container?.GetArticles().Where(IsDQRelevant) ?? []).ToList();

        if (!includeExternalArticles || !IsCentralContainer(container))
            return dqArticles;

        var logicalConnection = new DriveCliqLogicalConnectionWrapper(container);
        dqArticles.AddRange(logicalConnection.GetExternalDQArticles());

        return dqArticles;
    }

    public static void RemoveDQArticles(this IArticleContainer? container) => RemoveDQArticles(container, false, null);

    /// <summary>
    /// The container's own relevant articles are removed first. External articles are then grouped
    /// by their parent container, and each group is removed through that container's writer from
    /// the graph. A group is skipped when its parent is null, the graph is null or no writer comes
    /// back, so with a null graph only the central articles go.
    /// </summary>
    public static void RemoveDQArticles(this IArticleContainer? container, bool includeExternalArticles, IGraph? graph)
    {
        if (container == null) return;
        
        var dqArticles = GetDQArticles(container).ToArray();

        container.Remove(dqArticles);

        if (!includeExternalArticles || !IsCentralContainer(container))
            return;
        
        var externalDqArticles = new DriveCliqLogicalConnectionWrapper(container).GetExternalDQArticles();
        var containerToArticlesDictionary = externalDqArticles
            .GroupBy(x => x.GetParentContainer())
            .ToDictionary(x => x.Key, x => x.ToArray());

        foreach (var containerWithArticleToRemove in containerToArticlesDictionary)
        {
            var containerWriter = containerWithArticleToRemove.Key != null
                ? graph?.GetWriter(containerWithArticleToRemove.Key)
                : null;

            if (containerWriter == null)
                continue;

            containerWriter.Remove(containerWithArticleToRemove.Value);
        }
    }

    /// <summary>
    /// Articles without a stored connection type, or whose type is not DriveCliq-relevant, are
    /// excluded.
    /// </summary>
    public static bool IsDQRelevant(this IReadOnlyPropertyContainer? article)
    {
        if (article == null)
            return false;

        var articleAtConnectionType = SerializationHelperCommons.RestoreEnum<ArticleAtConnectionType>(article, "ArticleAtConnectionType");

        return articleAtConnectionType.HasValue && articleAtConnectionType.Value.IsDriveCliqRelevant();
    }

    /// <summary>
    /// This is null when no container resolves or no graph is given; otherwise it is the graph's
    /// writer for the resolved container, which can be the central container itself.
    /// </summary>
    public static IArticleContainer? ResolveDQArticleContainerAsWritable(this IReadOnlyArticleContainer? centralContainer, IGraph? graph)
    {
        var externalContainer = ResolveDQArticleContainer(centralContainer);
        if (externalContainer is null)
            return null;

        if (graph is null)
            return null;

        return graph.GetWriter(externalContainer);
    }

    /// <summary>
    /// The motor end is checked first, so it wins when both ends qualify. An end qualifies only
    /// when its port is an uplink and its container type is supported. For example, an uplink motor
    /// end of type "Motor" returns the motor end; when neither end qualifies, the central container
    /// is returned.
    /// </summary>
    public static IReadOnlyArticleContainer? ResolveDQArticleContainer(this IReadOnlyArticleContainer? centralContainer)
    {
        if (centralContainer is null)
            return null;

        var logicalConnectionWrapper = new DriveCliqLogicalConnectionWrapper(centralContainer);

        if (logicalConnectionWrapper.MotorEndPort.ToPort().IsUplinkPort()
            && IsSupportedExternalDQArticleContainer(logicalConnectionWrapper.MotorEnd))
        {
            return logicalConnectionWrapper.MotorEnd;
        }

        if (logicalConnectionWrapper.ModuleEndPort.ToPort().IsUplinkPort()
            && IsSupportedExternalDQArticleContainer(logicalConnectionWrapper.ModuleEnd))
        {
            return logicalConnectionWrapper.ModuleEnd;
        }

        return centralContainer;
    }

    /// <summary>
    /// Only these five exact container types can hold external DriveCliq articles; any other type
    /// or null gives false.
    /// </summary>
    public static bool IsSupportedExternalDQArticleContainer(this IReadOnlyArticleContainer? container)
    {
        if (container is null)
            return false;

        return container.ContainerType == "Motor"
               || container.ContainerType == "SignalConnection"
               || container.ContainerType == "FirstMachineEncoderConnection"
               || container.ContainerType == "SecondMachineEncoderConnection"
               || container.ContainerType == "TemperatureConnection";
    }
}
