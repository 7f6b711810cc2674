/*
 * Stores a DriveCliq connection's properties into article containers and restores them into
 * property objects, building on the ArticleConfig base. Each override calls the base step first
 * and then handles the DQ-prefixed keys, CreationTime, IsGenerated and the article-level type and
 * length. Last, it uses DriveCliqLogicalConnectionWrapper to read, connect or disconnect the
 * module and motor endpoints. Connecting needs the graph, so StoreChanges(device, graph) keeps it
 * in _graph before handing over to the base store path.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.DQ.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.PlugIn.Article;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;

/// <summary>
/// ArticleConfig for storing and restoring a DriveCliq connection
/// </summary>
public class DriveCliqConnectionConfig : ArticleConfig
{
    /// <summary>
    /// Holds the graph from the last StoreChanges(device, graph) call and is read only by
    /// StoreArticleContainerProperties. Before that call it holds null, so storing should go
    /// through that overload rather than the base StoreChanges(device).
    /// </summary>
    private IGraph _graph = null!;

    public DriveCliqConnectionConfig() : base(null, new List<string> { "DriveCliqConnection" })
    {
        // no implementation specific action needed
    }

    public void StoreChanges(IDevice device, IGraph graph)
    {
        // Set before base.StoreChanges runs, so it is in place for any store override reached from
        // there, ConnectEndpoints among them.
        _graph = graph;
        base.StoreChanges(device);
    }

    protected override ArticleProperties CreateArticleProperties()
    {
        return new DriveCliqConnectionArticleProperties();
    }

    /// <summary>
    /// The containerType argument is ignored; every container type gets a
    /// DriveCliqConnectionProperties store.
    /// </summary>
    protected override ArticleStoreProperties CreateArticleStoreProperties(string containerType)
    {
        return new DriveCliqConnectionProperties();
    }

    /// <summary>
    /// Yields the base names first and then eight DQ keys; these are the same keys that the restore
    /// and store overrides below read and write.
    /// </summary>
    protected override IEnumerable<string> GetArticleStorePropertyNames(string containerType)
    {
        foreach (string propName in base.GetArticleStorePropertyNames(containerType))
        {
            yield return propName;
        }

        yield return "DQComment";
        yield return "DQConfigurationOption";
        yield return "DQCabinetWallCrossingConnector";
        yield return "DQFirstExtensionConnector";
        yield return "DQSecondExtensionConnector";
        yield return "DQBasicBundledCableOrderNumber";
        yield return "DQBasicBundledCableLength";
        yield return "DQBasicBundledCableProviderEndpointId";
    }

    /// <summary>
    /// After the base cleanup, removes the comment and detaches the connection from its endpoints
    /// through the wrapper.
    /// </summary>
    protected override void DeleteArticleContainerProperties(IArticleContainer container)
    {
        base.DeleteArticleContainerProperties(container);

        container.DeleteString("DQComment");

        DriveCliqLogicalConnectionWrapper wrapper = new DriveCliqLogicalConnectionWrapper(container);
        wrapper.DisconnectEndpoints();
    }

    protected override void RestoreArticleContainerProperties(IReadOnlyArticleContainer container, ArticleStoreProperties store)
    {
        base.RestoreArticleContainerProperties(container, store);

        // Stores of any other type keep only what the base filled in.
        if (store is DriveCliqConnectionProperties prop)
        {
            // CreationTime and IsGenerated are read with .Value and no fallback, so the container
            // must hold both. The configuration option falls back to the enum's default value, and
            // the other values are taken as returned, so they may be null.
            prop.CreationTime = container.RestoreDateTime("CreationTime")!.Value;
            prop.IsGenerated = container.RestoreBool("IsGenerated")!.Value;
            prop.CableConfigurationOption = container.RestoreEnum<CableConfigurationOptions>("DQConfigurationOption").GetValueOrDefault();
            prop.CabinetWallCrossingConnector = container.RestoreEnum<DriveCliqAccessoryType>("DQCabinetWallCrossingConnector");
            prop.FirstExtensionConnector = container.RestoreEnum<DriveCliqExtensionConnectorType>("DQFirstExtensionConnector");
            prop.SecondExtensionConnector = container.RestoreEnum<DriveCliqExtensionConnectorType>("DQSecondExtensionConnector");
            prop.BasicBundledCableOrderNumber = container.RestoreString("DQBasicBundledCableOrderNumber");
            prop.BasicBundledCableLength = container.RestoreSZDouble("DQBasicBundledCableLength");
            prop.BasicBundledCableProviderEndpointId = container.RestoreString("DQBasicBundledCableProviderEndpointId");
            prop.Comment = container.RestoreString("DQComment");

            DriveCliqLogicalConnectionWrapper wrapper = new DriveCliqLogicalConnectionWrapper(container);
            // A missing end gives a null container id, while the ports are copied as the wrapper
            // reports them.
            prop.ModuleEndContainerId = wrapper.ModuleEnd?.Id;
            prop.ModuleEndPort = wrapper.ModuleEndPort;
            prop.MotorEndContainerId = wrapper.MotorEnd?.Id;
            prop.MotorEndPort = wrapper.MotorEndPort;
        }
    }

    protected override void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties store)
    {
        base.StoreArticleContainerProperties(container, store);

        if (store is DriveCliqConnectionProperties prop)
        {
            // CreationTime, IsGenerated and the configuration option are always written. Each
            // other value is written only when set and its key is deleted otherwise, so a cleared
            // value leaves no old one behind.
            container.StoreDateTime("CreationTime", prop.CreationTime);
            container.StoreBool("IsGenerated", prop.IsGenerated);
            container.StoreEnum("DQConfigurationOption", prop.CableConfigurationOption);
            if (prop.CabinetWallCrossingConnector.HasValue)
            {
                container.StoreEnum("DQCabinetWallCrossingConnector", prop.CabinetWallCrossingConnector.Value);
            }
            else
            {
                container.DeleteEnum("DQCabinetWallCrossingConnector");
            }

            if (prop.FirstExtensionConnector.HasValue)
            {
                container.StoreEnum("DQFirstExtensionConnector", prop.FirstExtensionConnector.Value);
            }
            else
            {
                container.DeleteEnum("DQFirstExtensionConnector");
            }

            if (prop.SecondExtensionConnector.HasValue)
            {
                container.StoreEnum("DQSecondExtensionConnector", prop.SecondExtensionConnector.Value);
            }
            else
            {
                container.DeleteEnum("DQSecondExtensionConnector");
            }

            // An empty comment counts as none, so storing "" removes DQComment instead of saving
            // an empty string.
            if (!string.IsNullOrEmpty(prop.Comment))
            {
                container.StoreString("DQComment", prop.Comment);
            }
            else
            {
                container.DeleteString("DQComment");
            }

            if (!string.IsNullOrEmpty(prop.BasicBundledCableOrderNumber))
            {
                container.StoreString("DQBasicBundledCableOrderNumber", prop.BasicBundledCableOrderNumber);
            }
            else
            {
                container.DeleteString("DQBasicBundledCableOrderNumber");
            }

            if (prop.BasicBundledCableLength.HasValue)
            {
                container.StoreSZDouble("DQBasicBundledCableLength", prop.BasicBundledCableLength.Value);
            }
            else
            {
                container.DeleteSZDouble("DQBasicBundledCableLength");
            }

            if (!string.IsNullOrEmpty(prop.BasicBundledCableProviderEndpointId))
            {
                container.StoreString("DQBasicBundledCableProviderEndpointId", prop.BasicBundledCableProviderEndpointId);
            }
            else
            {
                container.DeleteString("DQBasicBundledCableProviderEndpointId");
            }

            // Connects the container to the module and motor endpoints named by the stored ids and
            // ports, using the graph kept by StoreChanges.
            DriveCliqLogicalConnectionWrapper wrapper = new DriveCliqLogicalConnectionWrapper(container);
            wrapper.ConnectEndpoints(_graph,
                                     prop.ModuleEndContainerId,
                                     prop.ModuleEndPort,
                                     prop.MotorEndContainerId,
                                     prop.MotorEndPort);
        }
    }

    protected override void RestoreArticleProperties(IReadOnlyArticle article, ArticleProperties properties)
    {
        base.RestoreArticleProperties(article, properties);

        if (properties is DriveCliqConnectionArticleProperties prop)
        {
            // A missing ArticleAtConnectionType falls back to the enum's default value, while
            // DQLength is taken as returned and may be null.
            prop.Type = article.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType>("ArticleAtConnectionType").GetValueOrDefault();
            prop.Length = article.RestoreSZDouble("DQLength");
        }
    }

    protected override void StoreArticleProperties(IArticle article, ArticleProperties properties)
    {
        base.StoreArticleProperties(article, properties);

        if (properties is DriveCliqConnectionArticleProperties prop)
        {
            article.StoreEnum("ArticleAtConnectionType", prop.Type);
            // Type is always written, while a null Length deletes DQLength, matching the optional
            // read in the restore above.
            if (prop.Length.HasValue)
            {
                article.StoreSZDouble("DQLength", prop.Length.Value);
            }
            else
            {
                article.DeleteSZDouble("DQLength");
            }
        }
    }
}
