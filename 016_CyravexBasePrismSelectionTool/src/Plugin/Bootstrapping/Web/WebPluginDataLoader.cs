/*
 * Supplies plugin data to the web host from cloud plugins and dependency injection instead of
 * plugin files on disk. RegisterPluginServices creates the plugin instances and lets each cloud
 * plugin add its registrations to the IServiceCollection held by the container. Device types are
 * then read back from every registered IPluginDeviceTypeProvider in a new service scope on each
 * access to CloudDeviceTypes. Catalog entries come from the plugin data provider cache through the
 * static service locator and are reordered before they are wrapped. Article data providers are
 * always empty, and the export provider list starts empty for callers to fill.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.FeatureFlag;
using Microsoft.Extensions.DependencyInjection;
using ServiceLocator = Cyravex.ServiceLocation.ServiceLocator;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Web
{
    public class WebPluginDataLoader : IPluginDataLoader
    {
        private readonly IAppAssemblyService _appAssemblyService;
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IPluginAssembliesLoader _pluginModulesLoader;

        /// <summary>
        /// Starts empty and is exposed as a mutable list.
        /// WebPluginRepository.GetQuadatoExportDataProviders hands out this same instance.
        /// </summary>
        public IList<IQuadatoExportDataProvider> QuadatoExportDataProviders { get; } = new List<IQuadatoExportDataProvider>();

        public WebPluginDataLoader(IAppAssemblyService appAssemblyService, IServiceScopeFactory scopeFactory, IPluginAssembliesLoader pluginModulesLoader)
        {
            _appAssemblyService = appAssemblyService;
            _scopeFactory = scopeFactory;
            _pluginModulesLoader = pluginModulesLoader;
        }

        public IEnumerable<CloudPluginDeviceType> CloudDeviceTypes => GetPluginDeviceTypes();

        /// <summary>
        /// The web host offers no article data providers, so any lookup that loops over them finds
        /// nothing.
        /// </summary>
        public IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders => Enumerable.Empty<PluginArticleDataProviderWrapper>();

        public void RegisterPluginServices(IIoCContainerWrapper container, IStaticFeatureService featureService)
        {
            // Must run before PluginInstancesCloud is read in the loop below.
            // WebPluginRepository's constructor calls it too.
            _pluginModulesLoader.CreatePluginInstances();
            // The plugins' registrations go into this collection, which is resolved from the
            // wrapper instead of being injected.
            IServiceCollection services = container.Resolve<IServiceCollection>();
            foreach (TstPluginCloud plugin in _pluginModulesLoader.PluginInstancesCloud)
            {
                // Each plugin is configured in its own try, so one plugin that throws is logged as
                // an error and the remaining plugins are still configured.
                try
                {
                    string logMsg = $"Configure started for plugin {plugin.GetType().AssemblyQualifiedName}.";
                    GLog.Info(this, logMsg);
                    plugin.Configure(services);
                }
                catch (Exception ex)
                {
                    GLog.Error(ex, "Failed to configure " + plugin.GetType().AssemblyQualifiedName);
                }
            }
        }

        public DataSource LoadPluginCatalogDataSources()
        {
            // Resolved through ServiceLocator.Current, so the locator must already be set up when
            // the catalog is loaded.
            List<PluginCatalogEntry> entries = ServiceLocator.Current.GetInstance<IPluginDataProviderCache>().GetPluginCatalogEntries();
            // Its return value is unused, so the new order is applied to the entries list itself,
            // which then goes into the data source.
            CatalogHelper.ReorderCatalogEntries(entries);
            return new PluginCatalogDataSource(entries, _appAssemblyService);
        }

        public void AddExtensibleGroupsTo(IExtensibleGroupRepository extensibleGroupRepository, IEnumerable<IPluginExtensibleGroupTypeProvider> extensibleGroupTypeProviders = null)
        {
            // A null provider list counts as empty, and the repository is left unchanged.
            foreach (IPluginExtensibleGroupTypeProvider extensibleGroupTypeProvider in extensibleGroupTypeProviders ?? Enumerable.Empty<IPluginExtensibleGroupTypeProvider>())
            {
                foreach (ExtensibleGroupType groupType in extensibleGroupTypeProvider.GetExtensibleGroupTypes())
                {
                    extensibleGroupRepository.RegisterGroupType(groupType);
                }
            }
        }

        private IEnumerable<CloudPluginDeviceType> GetPluginDeviceTypes()
        {
            // A new scope is created on every call, so the providers are resolved afresh each time
            // CloudDeviceTypes is read.
            using (IServiceScope scope = _scopeFactory.CreateScope())
            {
                return scope.ServiceProvider
                    .GetServices<IPluginDeviceTypeProvider>()
                    .SelectMany(x => x.GetDeviceTypes());
            }
        }
    }
}
