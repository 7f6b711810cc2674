/*
 * Implements the plugin repository for the web host. Its constructor loads the cloud plugin
 * instances once and keeps a copy of that list. Loader errors are logged as warnings, and a total
 * failure leaves an empty list. Desktop-style TstPlugin instances arrive only through
 * InjectPluginInstance and are used for disclaimers and texts. Article, catalog, device type and
 * menu queries go to the injected IPluginDataLoader. Graph operations wrap the given graph in
 * accessor services, with factories taken from the service locator or a new DI scope. Hooks that
 * the web host does not use return empty results, null or false, or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.Plugin.TstEcad;
using Microsoft.Extensions.DependencyInjection;
using ServiceLocator = Cyravex.ServiceLocation.ServiceLocator;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Web
{
    public class WebPluginRepository : IPluginRepository
    {
        /// <summary>
        /// Module lists keyed by plugin. GetAllModules, GetProgramModule and IsPluginModule each
        /// flatten it into one sequence.
        /// </summary>
        private readonly Dictionary<TstPlugin, IEnumerable<PluginModule>> _programModules = new Dictionary<TstPlugin, IEnumerable<PluginModule>>();
        private readonly IPluginDataLoader _pluginDataLoader;
        private readonly IServiceScopeFactory _scopeFactory;
        /// <summary>
        /// A ToList copy made in the constructor, so instances the loader creates later are not
        /// seen here.
        /// </summary>
        private readonly IList<TstPluginCloud> _pluginInstancesCloud;

        public WebPluginRepository(IPluginAssembliesLoader pluginModulesLoader, IPluginDataLoader pluginDataLoader, IServiceScopeFactory scopeFactory)
        {
            _pluginDataLoader = pluginDataLoader;
            _scopeFactory = scopeFactory;
            // If creating the instances or reading them throws, the fallback below sets an empty
            // list, so HasPluginsLoaded is false and no member reads a null list.
            try
            {
                pluginModulesLoader.CreatePluginInstances();
                _pluginInstancesCloud = pluginModulesLoader.PluginInstancesCloud.ToList();
                // The loader reports per-plugin problems through Exceptions. Each one is logged on
                // its own as a warning, and construction continues.
                foreach (PluginLoadException exception in pluginModulesLoader.Exceptions)
                {
                    Log(exception, "Exception in IPluginAssembliesLoader.CreatePluginInstances");
                }
            }
            catch (Exception ex)
            {
                Log(ex, "Failed to load plugins.");
                _pluginInstancesCloud = new List<TstPluginCloud>();
            }
        }

        public IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders => _pluginDataLoader.ArticleDataProviders;
        /// <summary>
        /// True when at least one cloud plugin instance was loaded.
        /// </summary>
        public bool HasPluginsLoaded => _pluginInstancesCloud.Any();

        /// <summary>
        /// Only cloud plugins are loaded on the web host; the non-cloud list holds only instances the host injected.
        /// </summary>
        public IEnumerable<TstPlugin> LoadedPlugins => _injectedPlugins;

        /// <summary>Desktop plug-in instances that the host handed in (InjectPluginInstance); none are loaded from disk.</summary>
        private readonly List<TstPlugin> _injectedPlugins = new List<TstPlugin>();

        public IEnumerable<TstPluginCloud> LoadedPluginsCloud => _pluginInstancesCloud;
        
        /// <summary>
        /// Only the injected desktop instances are cleared; the cloud plugin list is kept.
        /// </summary>
        public void ClearInjectedPlugins()
        {
            _injectedPlugins.Clear();
        }

        public IEnumerable<PluginModule> GetAllModules()
        {
            return _programModules.Values.SelectMany(a => a);
        }

        public IEnumerable<ICatalogItem> GetCatalogItems(ICatalogItem parent)
        {
            // A new data source is built on every call, so the cache is read and reordered again
            // each time.
            return _pluginDataLoader.LoadPluginCatalogDataSources().GetCatalogEntries(parent);
        }

        public MakerInfo GetMakerInfo(Article article)
        {
            // The first non-null result wins, in provider order. With a loader whose
            // ArticleDataProviders is empty, as WebPluginDataLoader's is, this returns null.
            foreach (PluginArticleDataProviderWrapper provider in ArticleDataProviders)
            {
                MakerInfo makerInfo = provider.GetMakerInfo(article);
                if (makerInfo != null)
                {
                    return makerInfo;
                }
            }

            return null;
        }

        public MakerInfo GetMakerInfo(string mlfb)
        {
            foreach (PluginArticleDataProviderWrapper provider in ArticleDataProviders)
            {
                MakerInfo makerInfo = provider.GetMakerInfo(mlfb);
                if (makerInfo != null)
                {
                    return makerInfo;
                }
            }

            return null;
        }

        public string GetName(Article article)
        {
            foreach (PluginArticleDataProviderWrapper provider in ArticleDataProviders)
            {
                string name = provider.GetName(article);
                // An empty name counts as no answer, so the next provider is asked.
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }

            return null;
        }

        public BasePluginDeviceType GetPluginDeviceType(string id)
        {
            // Linear search by id that returns null when nothing matches. With
            // WebPluginDataLoader, each call queries the device type providers again.
            return _pluginDataLoader.CloudDeviceTypes.FirstOrDefault(x => x.DeviceTypeId == id);
        }

        public ProgramModule GetProgramModule(string id)
        {
            IEnumerable<PluginModule> pluginModules = _programModules.SelectMany(pm => pm.Value);

            // The defaults come first, so a plugin module that reuses a default's ModuleId is
            // never returned. For example, the Connections id always yields
            // ProgramModule.Connections.
            return GetDefaultProgramModules().Concat(pluginModules).FirstOrDefault(pm => pm.ModuleId == id);
        }

        public IEnumerable<PluginModuleInfo> GetProgramModules()
        {
            return Enumerable.Empty<PluginModuleInfo>();
        }
        
        public ProjectTreeInfo GetSubTree(ISolutionGraph graph, IProjectNavigationObject navigationObject)
        {
            // Only project nodes whose project is an ExtensibleGroup get a subtree; any other
            // node, or a null node, gives null.
            ExtensibleGroup extensibleGroup = (navigationObject as IProjectNavigationProject)?.Project as ExtensibleGroup;
            if (extensibleGroup == null)
            {
                return null;
            }

            ExtensibleGroupType groupType = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>().GetGroupType(extensibleGroup);

            IGraphAccessorServices graphServices = PrismGraphAccessorServices.Create(graph);
            IGraphAccessorFactory graphFactory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            
            IReadOnlyExtensibleGroup graphGroup = (IReadOnlyExtensibleGroup) graphFactory.ReadOnly(graphServices, extensibleGroup);
            IReadOnlyGraph graphAccess = graphFactory.CreateReadAccessor(graphServices);
            // The group lookup, accessor creation and cast all happen before this try. Only
            // exceptions from the group type's GetProjectSubTree are logged and turned into null.
            try
            {
                return groupType.GetProjectSubTree(graphGroup, graphAccess);
            }
            catch (Exception e)
            {
                Log(e, $"Exception while GetProjectSubTree() for {groupType.GetType().AssemblyQualifiedName}");
                return null;
            }
        }
        public IReadOnlyAccessor GetParentAccessor(ISolutionGraph graph, Identifiable identifiable)
        {
            IGraphAccessorFactory graphFactory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            IGraphAccessorServices graphServices = PrismGraphAccessorServices.Create(graph);
            // Wraps the parent of the given object in a read-only accessor over the same graph.
            return graphFactory.ReadOnly(graphServices, graph.GetParent(identifiable));
        }

        public IList<IQuadatoExportDataProvider> GetQuadatoExportDataProviders()
        {
            // Returns the loader's live list, not a copy, so any changes the caller makes affect
            // later callers.
            return _pluginDataLoader.QuadatoExportDataProviders;
        }
        
        /// <summary>
        /// The five built-in modules, yielded in this fixed order on every call.
        /// </summary>
        private static IEnumerable<ProgramModule> GetDefaultProgramModules()
        {
            yield return ProgramModule.DeviceProperties;
            yield return ProgramModule.GroupProperties;
            yield return ProgramModule.Connections;
            yield return ProgramModule.Dc24VoltConfigurator;
            yield return ProgramModule.ExtensibleGroupContent;
        }

        public IEnumerable<string> GetWatermarks()
        {
            List<string> watermarkList = new List<string>();
            foreach (TstPluginCloud plugin in _pluginInstancesCloud)
            {
                // Each plugin's Watermark is read in its own try. A getter that throws is logged
                // and skipped, so the result can hold fewer entries than there are plugins, while
                // null watermarks are added as they are.
                try
                {
                    watermarkList.Add(plugin.Watermark);
                }
                catch (Exception ex)
                {
                    // AssemblyQualifiedName can be null for some types, so ToString is the
                    // fallback for the log argument.
                    GLog.Error(this, ex, "Exception during GetWatermarks() on plugin {plugin}", plugin.GetType().AssemblyQualifiedName ?? plugin.GetType().ToString());
                }
            }

            return watermarkList;
        }

        public bool IsPluginArticleContainer(ArticleContainer articleContainer)
        {
            return IsPluginArticleContainer(articleContainer?.ContainerType);
        }

        /// <summary>
        /// Any non-empty type that is not one of the built-in container types counts as a plugin
        /// container: an empty string or a built-in type gives false, and any other string gives
        /// true.
        /// </summary>
        public bool IsPluginArticleContainer(string containerType)
        {
            if (string.IsNullOrEmpty(containerType))
            {
                return false;
            }

            return !GraphProperties.ArticleContainer.ContainerTypes.All().Contains(containerType);
        }

        public bool IsPluginModule(string moduleName)
        {
            // Matches the module's full CLR type name, not its ModuleId.
            return GetAllModules().Any(x => x.GetType().FullName == moduleName);
        }

        /// <summary>
        /// The web host never refuses to open a graph.
        /// </summary>
        public bool PluginDeniesLoading(ISolutionGraph graph, string fileVersion, string appVersion)
        {
            return false;
        }

        public IProfinetDataProvider ProfinetDataProvider(Device device)
        {
            return null;
        }

        public void ProjectClosing()
        {
        }

        public void ProjectLoaded()
        {
        }

        public void RepairSolutionGraph(ISolutionGraph graph, Version fileVersion, Version appVersion)
        {
            // A scope is created per repair, and every service resolved here lives until the scope
            // is disposed once all migrations have run.
            using (IServiceScope scope = _scopeFactory.CreateScope())
            {
                IServiceProvider serviceProvider = scope.ServiceProvider;
                IGraphAccessorFactory graphAccess = serviceProvider.GetService<IGraphAccessorFactory>();
                IEnumerable<IGraphMigrationProvider> graphMigrationProviders = serviceProvider.GetServices<IGraphMigrationProvider>();
                IExtensibleGroupRepository extensibleGroupRepository = serviceProvider.GetService<IExtensibleGroupRepository>();
                PrismGraphAccessorServices graphServices = new PrismGraphAccessorServices(
                    serviceProvider.GetService<Business.SelectionTool.Services.IProductService>(),
                    graph,
                    serviceProvider.GetService<Base.Locale.ILocaleAppComponent>(),
                    serviceProvider.GetService<Base.SelectionTool.Settings.IAppSettings>(),
                    serviceProvider.GetService<Business.SelectionTool.Services.IDeviceFactoryService>(),
                    extensibleGroupRepository
                );
                // Providers run in the order the container returns them, and each gets its own new
                // write accessor. A provider that throws is logged, and the remaining providers
                // still run.
                foreach (IGraphMigrationProvider provider in graphMigrationProviders)
                {
                    try
                    {
                        IGraph writeAccessor = graphAccess.CreateWriteAccessor(graphServices);
                        provider.MigrateToCurrentVersion(writeAccessor, fileVersion, appVersion);
                    }
                    catch (Exception e)
                    {
                        GLog.Error(this, e);
                    }
                }
            }
        }
        
        /// <summary>The disclaimers of the injected plug-ins of this type, by priority, with their texts (the text id when a plug-in has no text).</summary>
        public IEnumerable<ThirdPartyInfo> GetDisclaimers(System.Globalization.CultureInfo culture, DisclaimerInfoType disclaimerInfoType)
        {
            // Sorting by Priority happens inside each plugin, so the result is grouped in
            // injection order and sorted only within a plugin. ToList fixes the result, so later
            // injections do not change a returned list.
            return _injectedPlugins.SelectMany(plugin => plugin.GetDisclaimers()
                .Where(disclaimer => disclaimer.DisclaimerInfoType == disclaimerInfoType)
                .OrderBy(disclaimer => disclaimer.Priority)
                .Select(disclaimer => new ThirdPartyInfo(plugin.GetText(disclaimer.TitleTextId, culture) ?? disclaimer.TitleTextId,
                    plugin.GetText(disclaimer.TextId, culture) ?? disclaimer.TextId, disclaimer.AcceptDate)))
                .ToList();
        }

        /// <summary>The text of the first injected plug-in that has one; null if none has.</summary>
        public string GetText(string textId, System.Globalization.CultureInfo culture)
        {
            // Plugins are asked in injection order, so the earliest injected plugin with a
            // non-null text wins.
            return _injectedPlugins.Select(plugin => plugin.GetText(textId, culture)).FirstOrDefault(text => text != null);
        }

        // Commands and product conversions are placed by the desktop bootstrapper, which the web host does not run: the
        // web host has none to offer.
        public IEnumerable<PluginCommandPlacement> GetCommandsFor(Guid location) => Enumerable.Empty<PluginCommandPlacement>();

        /// <summary>
        /// No articles are ever reported as invalid on the web host.
        /// </summary>
        public IEnumerable<ProductStatus> GetInvalidMlfbs(ISolutionGraph solutionGraph, IEnumerable<Article> articles) => Enumerable.Empty<ProductStatus>();

        public IEnumerable<MenuItem> GetImportMenuItems() => _pluginDataLoader.LoadImportMenuItems();

        public IEnumerable<MenuItem> GetExportMenuItems() => _pluginDataLoader.LoadExportMenuItems();

        /// <summary>
        /// Appends without checking for duplicates, so an instance injected twice gives its
        /// disclaimers twice.
        /// </summary>
        public void InjectPluginInstance(TstPlugin instance)
        {
            _injectedPlugins.Add(instance);
        }

        /// <summary>
        /// Wraps the message and cause in a PluginLoadException and logs it as a warning, so load
        /// failures do not stop the host.
        /// </summary>
        private static void Log(Exception innerException, string message)
        {
            GLog.Warning(new PluginLoadException(message, innerException));
        }
    }
}
