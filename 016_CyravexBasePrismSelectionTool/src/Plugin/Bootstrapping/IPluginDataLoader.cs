namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    using System.Collections.Generic;
    using System.Globalization;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder2;
    using Cyravex.Plugin.TstEcad;
    using Cyravex.Shared.FeatureFlag;

    /// <summary>
    /// Plugin data loading and service registration. Per its own docs, it runs only after the
    /// plugin assemblies have been loaded and their instances created.
    /// </summary>
    public interface IPluginDataLoader
    {
        /// <summary>
        /// Load plugin data before all other data. Will be called after <see cref="IPluginAssembliesLoader"/> and <see cref="IPluginAssembliesLoader"/>.
        /// </summary>
        /// <returns>Data sources.</returns>
        IEnumerable<DataSource> LoadPluginDataPostConfigure(IIoCContainerWrapper container);

        /// <summary>
        /// Load plugin data after all other data. Will be called after <see cref="IPluginAssembliesLoader"/> and <see cref="IPluginAssembliesLoader"/>.
        /// </summary>
        /// <returns>Data sources.</returns>
        IEnumerable<DataSource> LoadPluginDataPreConfigure(IIoCContainerWrapper container, CultureInfo currentCulture);

        /// <summary>
        /// Data providers for <see cref="Business.SelectionTool.Model.Container"/>.
        /// </summary>
        IEnumerable<PluginArticleContainerDataProviderWrapper> ArticleContainerDataProviders { get; }

        /// <summary>
        /// Data providers for <see cref="Business.SelectionTool.Model.Article"/>.
        /// </summary>
        IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders { get; }

        /// <summary>
        /// Providers for network graphics.
        /// </summary>
        IEnumerable<PluginNetworkGraphicsProviderWrapper> NetworkGraphicsProviders { get; }

        /// <summary>
        /// List of all available device types from all plugins.
        /// </summary>
        IReadOnlyDictionary<string, PluginDeviceType> DeviceTypes { get; }

        /// <summary>
        /// List of all cloud device types from all plugins.
        /// </summary>
        IEnumerable<CloudPluginDeviceType> CloudDeviceTypes { get; }

        /// <summary>
        /// List of all QuadatoExportDataProviders from all plugins.
        /// </summary>
        IList<IQuadatoExportDataProvider> QuadatoExportDataProviders { get; }

        /// <summary>
        /// Configure Plugin data services.
        /// </summary>
        /// <param name="wrapper">The unity ioc container.</param>
        /// <param name="iocBridge">The IocBridge</param>
        void Configure(IIoCContainerWrapper wrapper, IIocBridge iocBridge);

        /// <summary>
        /// Register services at <see cref="IIoCContainerWrapper"/>.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="featureService"></param>
        void RegisterPluginServices(IIoCContainerWrapper container, IStaticFeatureService featureService);

        /// <summary>
        /// Load plugin command data sources.
        /// </summary>
        /// <returns><see cref="DataSource"/> for plugin commands.</returns>
        DataSource LoadPluginCatalogDataSources();

        /// <summary>
        /// Import menu items.
        /// </summary>
        /// <returns>import menu items or empty IEnumerable.</returns>
        IEnumerable<MenuItem> LoadImportMenuItems();

        /// <summary>
        /// Export menu items.
        /// </summary>
        /// <returns>Plugin menu items or empty IEnumerable.</returns>
        IEnumerable<MenuItem> LoadExportMenuItems();

        /// <summary>
        /// Register all MulticontrolAccessor to the PluginRepository.
        /// </summary>
        void RegisterMotionControlAccessors(IIoCContainerWrapper container);

        /// <summary>
        /// The provider list is optional and may be null.
        /// </summary>
        void AddExtensibleGroupsTo(IExtensibleGroupRepository extensibleGroupRepository, IEnumerable<IPluginExtensibleGroupTypeProvider> extensibleGroupTypeProviders = null);
    }
}
