/*
 * Collects what the loaded plugin instances contribute and hands it to the host as data sources,
 * container registrations, repository entries and merged WPF resources. Most loaders go through
 * SafelyLoadSequence, which logs and drops any plugin call that throws, returns null or yields
 * null items, so one faulty plugin does not stop the others. RegisterPluginServices creates and
 * configures the plugins. Configure then builds the per-plugin service containers that
 * LoadPluginDataPostConfigure needs to accept device types. Results build up in instance fields,
 * so each step adds to what earlier calls stored.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin.IoC;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using Cyravex.Text;
using Cyravex.Base.SelectionTool;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Desktop;

public class DesktopPluginDataLoader : IPluginDataLoader
{
    private readonly IAppAssemblyService _appAssemblyService;
    /// <summary>
    /// Source of PluginInstances; RegisterPluginServices asks it to create the instances before any
    /// plugin is configured.
    /// </summary>
    private readonly IPluginAssembliesLoader _pluginModulesLoader;
    private readonly IDialogService _dialogService;
    /// <summary>
    /// Used only through ?. in Configure, so a null injector just skips the injection step.
    /// </summary>
    private readonly IServiceContainerResolverInjector _serviceContainerResolverInjector;
    
    /// <summary>
    /// Filled with one calculator per accepted device type in LoadPluginDeviceTypeDataSources;
    /// LoadDc24Calculators later pushes both calculator lists into the repository.
    /// </summary>
    private readonly List<IDc24VoltCalculator> _dc24VoltCalculators = new();
    private readonly List<IDc24VoltSupplyCalculator> _dc24VoltSupplyCalculators = new();
    /// <summary>
    /// Keyed by the device type id; the first definition of an id wins and later ones are logged
    /// and skipped.
    /// </summary>
    private readonly Dictionary<string, PluginDeviceType> _deviceTypes = new();
    /// <summary>
    /// An entry exists only for plugins whose three container-creation calls in Configure all
    /// succeeded; device types of other plugins are rejected later.
    /// </summary>
    private readonly Dictionary<TstPlugin, IServiceContainer> _pluginServiceContainers = new();
    private readonly List<PluginNetworkGraphicsProviderWrapper> _networkGraphicsProviders = new();
    private readonly List<PluginArticleDataProviderWrapper> _articleDataProviders = new();
    /// <summary>
    /// Holds only the first group type seen for each id, in plugin Id order.
    /// </summary>
    private readonly List<ExtensibleGroupType> _extensibleGroupTypes = new();
    private readonly IList<PluginArticleContainerDataProviderWrapper> _articleContainerDataProviders = new List<PluginArticleContainerDataProviderWrapper>();

    /// <summary>
    /// Gets one entry per plugin whose GetQuadatoExportDataProvider call did not throw, stored as
    /// returned.
    /// </summary>
    public IList<IQuadatoExportDataProvider> QuadatoExportDataProviders { get; } = new List<IQuadatoExportDataProvider>();

    public DesktopPluginDataLoader(
        IAppAssemblyService appAssemblyService,
        IPluginAssembliesLoader pluginModulesLoader,
        IDialogService dialogService,
        IServiceContainerResolverInjector serviceContainerResolverInjector)
    {
        _appAssemblyService = appAssemblyService;
        _pluginModulesLoader = pluginModulesLoader;
        _dialogService = dialogService;
        _serviceContainerResolverInjector = serviceContainerResolverInjector;
    }

    public IEnumerable<PluginArticleContainerDataProviderWrapper> ArticleContainerDataProviders => _articleContainerDataProviders;

    public IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders => _articleDataProviders;

    public IReadOnlyDictionary<string, PluginDeviceType> DeviceTypes => _deviceTypes;

    /// <summary>
    /// Uses two separate try blocks: the first covers the selector call, the second covers
    /// enumeration, because lazy sequences such as iterator methods can throw only while being
    /// walked. Items yielded before such a failure stay in the result. For example, a plugin
    /// yielding A, null, B adds A and B and logs the null.
    /// </summary>
    public IEnumerable<T> SafelyLoadSequence<T>(Func<TstPlugin, IEnumerable<T>> selector, string methodNameForExceptions)
    {
        var result = new List<T>();
        // Sorting by Id gives a fixed plugin order regardless of how the loader lists them;
        // OrderBy is stable, so plugins with equal Id keep their loader order.
        foreach (var plugin in _pluginModulesLoader.PluginInstances.OrderBy(p => p.Id))
        {
            var pluginType = plugin.GetType().AssemblyQualifiedName;
            // Stays null when the selector throws, so that plugin is logged twice: once for the
            // exception and again by the "returned null" branch below.
            IEnumerable<T> collection = null;
            try
            {
                collection = selector(plugin);
            }
            catch (Exception e)
            {
                GLog.Error(this, e, "Exception during {methodNameForExceptions}() on plugin {plugin}", methodNameForExceptions, pluginType);
            }

            if (collection != null)
            {
                try
                {
                    foreach (var item in collection)
                    {
                        // For value-type T, such as the tuples built in
                        // LoadPluginDeviceTypeDataSources, this comparison is never true, so null
                        // checks on their contents must happen in the caller.
                        if (item == null)
                        {
                            Log(new NullReferenceException(), "An item in " + methodNameForExceptions +"() was null in plugin " + pluginType);
                        }
                        else
                        {
                            result.Add(item);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log(e, "Exception while enumerating " + methodNameForExceptions + "() in plugin " + pluginType);
                }
            }
            else
            {
                Log(new NullReferenceException(), methodNameForExceptions + "() returned null in plugin " + pluginType);
            }
        }
        return result;
    }

    public DataSource? LoadPluginCatalogDataSources()
    {
        // The entries are materialized into a list before being passed to
        // CatalogHelper.ReorderCatalogEntries, and only then wrapped in the data source.
        List<PluginCatalogEntry> catalogEntries = SafelyLoadSequence(p => p.GetCatalogEntries(), nameof(TstPlugin.GetCatalogEntries)).ToList();
        CatalogHelper.ReorderCatalogEntries(catalogEntries);
        // Always returns a data source, even when no plugin supplied entries.
        return new PluginCatalogDataSource(catalogEntries, _appAssemblyService);
    }

    /// <summary>
    /// This depends on Configure having already run. LoadPluginDeviceTypeDataSources looks up
    /// _pluginServiceContainers by module and logs and skips the device types of a module whose
    /// container creation failed in Configure.
    /// </summary>
    public IEnumerable<DataSource> LoadPluginDataPostConfigure(IIoCContainerWrapper container)
    {
        try
        {
            // Device types must load before LoadDc24Calculators, because that step reads the
            // calculator lists filled while device types are accepted.
            LoadPluginExtensibleGroupTypes();
            IEnumerable<DataSource> dataSources = LoadPluginDeviceTypeDataSources();
            LoadDc24Calculators(container);
            // The catalog source comes first, followed by the device type sources. If any step
            // above throws, the caller gets an empty sequence even though device types and group
            // types may already be stored in fields.
            return EnumerableExtensions.Yield(LoadPluginCatalogDataSources())
                .Concat(dataSources);
        }
        catch (Exception e)
        {
            Log(e, "Failed to load plugins.");
        }
        return Enumerable.Empty<DataSource>();
    }

    /// <summary>
    /// Registers only the group types collected by LoadPluginExtensibleGroupTypes, so before
    /// LoadPluginDataPostConfigure has run it registers nothing.
    /// </summary>
    public void AddExtensibleGroupsTo(IExtensibleGroupRepository extensibleGroupRepository, IEnumerable<IPluginExtensibleGroupTypeProvider>? extensibleGroupTypeProviders = null)
    {
        foreach (ExtensibleGroupType groupType in _extensibleGroupTypes)
        {
            extensibleGroupRepository.RegisterGroupType(groupType);
        }
    }

    public IEnumerable<MenuItem> LoadExportMenuItems()
    {
        // SafelyLoadSequence builds its list eagerly, so every plugin's menu items are fetched at
        // this call, not on enumeration.
        return SafelyLoadSequence(p => p.GetMainMenuExportItems(), nameof(TstPlugin.GetMainMenuExportItems));
    }

    public IEnumerable<MenuItem> LoadImportMenuItems()
    {
        return SafelyLoadSequence(p => p.GetMainMenuImportItems(), nameof(TstPlugin.GetMainMenuImportItems));
    }

    public IEnumerable<DataSource> LoadPluginDataPreConfigure(IIoCContainerWrapper container, CultureInfo currentCulture)
    {
        try
        {
            // Only the article data provider wrappers are returned; every other step here stores
            // its results in fields or in the container. An exception in any step discards this
            // list and returns an empty sequence.
            var providerDataSources = LoadPluginArticleDataProviders(currentCulture);
            LoadPluginArticleContainerDataProviders();
            LoadPluginNetworkGraphicsProviders();
            LoadPluginNetworkTypes();
            LoadQuadatoExportDataProviders();
            LoadResources();
            // Registers factories only for device types already in _deviceTypes at this moment,
            // and only LoadPluginDeviceTypeDataSources fills that dictionary.
            LoadDeviceFactories(container);
            
            return providerDataSources;
        }
        catch (Exception e)
        {
            Log(e, "Failed to load plugins.");
        }
        return Enumerable.Empty<DataSource>();
    }

    public void RegisterMotionControlAccessors(IIoCContainerWrapper container)
    {
        // Both services are resolved before delegating, so a missing registration throws here
        // before any plugin is asked for accessors.
        var motionControlAccessorProvider = container.Resolve<IMotionControlAccessorProvider>();
        var graphServices = container.Resolve<IGraphAccessorServices>();
        RegisterMotionControlAccessorsInternal(motionControlAccessorProvider, graphServices);
    }

    /// <summary>
    /// Always empty in this loader.
    /// </summary>
    public IEnumerable<CloudPluginDeviceType> CloudDeviceTypes { get; } = Enumerable.Empty<CloudPluginDeviceType>();
    public IEnumerable<PluginNetworkGraphicsProviderWrapper> NetworkGraphicsProviders => _networkGraphicsProviders;


    public void Configure(IIoCContainerWrapper wrapper, IIocBridge? iocBridge)
    {
        // Checked before any plugin work, so no plugin gets containers if the bridge is missing.
        if (iocBridge == null)
        {
            throw new InvalidOperationException("Need IIocBridge in Desktop version.");
        }

        iocBridge.Configure(wrapper);

        foreach (var plugin in _pluginModulesLoader.PluginInstances)
        {
            try
            {
                // Resolved inside the per-plugin try, so a resolution failure is logged for each
                // plugin instead of aborting the loop.
                var notificationService = wrapper.Resolve<ITransactionNotificationService>();
                var pluginServiceContainer = iocBridge.CreateServiceContainer(
                    notificationService,
                    _dialogService,
                    plugin);
                var backendServiceContainer = iocBridge.CreateBackendServiceContainer(
                    notificationService,
                    _dialogService,
                    plugin);
                var platformServiceContainer = iocBridge.CreatePlatformServiceContainer(plugin);
                // Stored before the OnConfigured calls, so a plugin whose OnConfigured throws
                // still keeps its container and its device types later. A throw in any of the
                // three create calls leaves no entry.
                _pluginServiceContainers[plugin] = pluginServiceContainer;
                GLog.Info(this, $"OnConfigured started for plugin {plugin.GetType().AssemblyQualifiedName}.");
                // Both OnConfigured overloads are called in this order; if the first throws, the
                // second call and the injection are skipped for that plugin.
                plugin.OnConfigured(wrapper, pluginServiceContainer);
                plugin.OnConfigured(wrapper, backendServiceContainer, platformServiceContainer);
                _serviceContainerResolverInjector?.Inject(plugin.Id, backendServiceContainer, platformServiceContainer);
            }
            catch (Exception e)
            {
                Log(e, "Failed to finish loading " + plugin.GetType().AssemblyQualifiedName);
            }
        }

        // A separate loop, so sanity checks run only after every plugin has been through
        // configuration. A failed check is logged, but the plugin stays loaded.
        foreach (var plugin in _pluginModulesLoader.PluginInstances)
        {
            try
            {
                if (!SanityCheck(plugin))
                {
                    Log(null, "One or more sanity checks failed for plugin " + plugin.GetType().AssemblyQualifiedName + ".");
                }
            }
            catch (Exception e)
            {
                Log(e, "Failed to finish loading " + plugin.GetType().AssemblyQualifiedName);
            }
        }
    }

    public void RegisterPluginServices(IIoCContainerWrapper container, IStaticFeatureService featureService)
    {
        // Built outside any try, so a failed Resolve here propagates to the caller and no plugin
        // is created or configured.
        var pluginPopupService = new PluginPopupService(
            Guid.Empty,
            container.Resolve<IPopupService>(),
            container.Resolve<IPluginRepository>(),
            container.Resolve<ILocaleAppComponent>(),
            container.Resolve<Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService>(),
            container.Resolve<IStructuredContextService>(),
            container.Resolve<IDialogService>(),
            container.Resolve<IProductService>(),
            container.Resolve<ITextAppComponent>(),
            container.Resolve<IAppSettings>(),
            container.Resolve<ITextProvider<string>>(),
            container.Resolve<ICommercialService>(),
            container.Resolve<ITechnicalCompareService>(),
            container.Resolve<IMessenger>(),
            container.Resolve<ISolutionGraph>(),
            container.Resolve<IStateMachineClientBusiness>(),
            container.Resolve<IGroupService>(),
            container.Resolve<ICatalogInfosService>(),
            container.Resolve<IAccessoryTypeService>(),
            container.Resolve<IStatisticsService>(),
            container.Resolve<IControlServices>(),
            container.Resolve<IAppDataPathHelper>(),
            container.Resolve<IUserSelectionService>(),
            container.Resolve<IChangeTrackingService>(),
            container.Resolve<Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService>(),
            container.Resolve<IDeviceFactoryService>()
            );
        // Registered before the plugin instances are created, so each plugin's Configure below can
        // resolve IPluginPopupService.
        container.RegisterInstance<IPluginPopupService>(pluginPopupService);

        // Falls back to the container's feature service when the caller passes null.
        featureService ??= container.Resolve<IStaticFeatureService>();

        _pluginModulesLoader.CreatePluginInstances();

        // Each plugin is configured in its own try, so a plugin that throws is logged and the rest
        // still run.
        foreach (var plugin in _pluginModulesLoader.PluginInstances)
        {
            try
            {
                GLog.Info(this, $"Configure started for plugin {plugin.GetType().AssemblyQualifiedName}.");
                plugin.Configure(container, featureService);
            }
            catch (Exception e)
            {
                Log(e, "Failed to configure " + plugin.GetType().AssemblyQualifiedName);
            }
        }
    }

    protected virtual IEnumerable<DataSource> LoadPluginDeviceTypeDataSources()
    {
        var result = new List<DataSource>();
        
        // Each device type is paired with its plugin so the plugin's service container can be
        // looked up. Because Select is lazy, exceptions from the device types are caught in
        // SafelyLoadSequence's enumeration block. If GetDeviceTypes returns null, Select throws
        // inside the selector and that plugin is logged twice.
        var deviceTypes = SafelyLoadSequence(
            p => p.GetDeviceTypes().Select(t => (Plugin: p, DeviceType: t)), 
            nameof(TstPlugin.GetDeviceTypes));

        foreach (var pair in deviceTypes)
        {
            // Needed because SafelyLoadSequence checks the tuple, never null, and not the device
            // type inside it.
            if (pair.DeviceType == null)
            {
                Log(new NullReferenceException(), "An item in " + nameof(TstPlugin.GetDeviceTypes) +
                                                  "() was null in plugin " + pair.Plugin.GetType().AssemblyQualifiedName);
                continue;
            }
            var id = pair.DeviceType.GetId();
            // The first accepted definition of an id is kept. Because this check runs before the
            // container check, an id is not blocked by an earlier copy that was skipped for lack
            // of a container.
            if (_deviceTypes.ContainsKey(id))
            {
                Log(new NullReferenceException(), "DeviceType " + id + " defined multiple times.");
                continue;
            }
            if (!_pluginServiceContainers.TryGetValue(pair.Plugin, out var serviceContainer))
            {
                Log(new KeyNotFoundException(), "No service container for plugin " +
                                                pair.Plugin.GetType().AssemblyQualifiedName + ", DeviceType " + id + " skipped.");
                continue;
            }
            // An accepted device type produces four things together: the dictionary entry, both
            // calculators bound to the plugin's container, and a data source.
            _deviceTypes.Add(id, pair.DeviceType);
            _dc24VoltCalculators.Add(new PluginDc24VoltCalculator(pair.DeviceType, serviceContainer));
            _dc24VoltSupplyCalculators.Add(new PluginDc24VoltSupplyCalculator(pair.DeviceType, serviceContainer));
            result.Add(new PluginDeviceTypeDataSource(pair.DeviceType));
        }

        return result;
    }

    private protected void RegisterMotionControlAccessorsInternal(IMotionControlAccessorProvider motionControlAccessorProvider, IGraphAccessorServices graphServices)
    {
        // Each call appends wrappers to the provider's list, so calling it twice registers every
        // accessor twice.
        var accessors = SafelyLoadSequence(
            p => p.GetMotionControlConnectionAccessors(),
            nameof(TstPlugin.GetMotionControlConnectionAccessors));
        foreach (var accessor in accessors)
        {
            motionControlAccessorProvider.Providers.Add(new PluginMotionControlConnectionAccessor(graphServices, accessor));
        }
    }

    private void LoadPluginNetworkGraphicsProviders()
    {
        var providers = SafelyLoadSequence(
            p => p.GetNetworkGraphicsProviders(),
            nameof(TstPlugin.GetNetworkGraphicsProviders));
        foreach (var provider in providers)
        {
            // Each provider is wrapped once and kept in load order for NetworkGraphicsProviders.
            _networkGraphicsProviders.Add(new PluginNetworkGraphicsProviderWrapper(provider));
        }
    }

    private void LoadPluginNetworkTypes()
    {
        // Created on the first type only; it exists just to detect repeated ids.
        HashSet<string> seenIds = null;
        var types = SafelyLoadSequence(
            p => p.GetNetworkTypes(),
            nameof(TstPlugin.GetNetworkTypes));
        foreach (var type in types)
        {
            var id = type.GetId();
            // Add returns false for an id already seen, so with ids "a", "b", "a" only the third
            // is logged. Network types themselves are not stored by this method.
            if (!(seenIds ??= new HashSet<string>()).Add(id))
            {
                Log(new Exception(), $"NetworkType {id} defined multiple times");
            }
        }
    }

    private void LoadResources()
    {
        // Walks plugins directly, not through SafelyLoadSequence, because each dictionary path
        // needs the plugin's own assembly name to build its URI.
        foreach (var plugin in _pluginModulesLoader.PluginInstances)
        {
            var name = plugin.GetType().Assembly.GetName();
            var pluginType = plugin.GetType().AssemblyQualifiedName;
            IEnumerable<string>? dictionaryNames;
            try
            {
                dictionaryNames = plugin.GetResourceDictionaries();
            }
            catch (Exception e)
            {
                Log(e, "Exception during GetResourceDictionaries() in plugin " + pluginType);
                continue;
            }

            if (dictionaryNames == null)
            {
                Log(new NullReferenceException(), "GetResourceDictionaries() returned null in " + pluginType);
                continue;
            }

            // Three nested guards: a failed call, a failed enumeration or one bad dictionary each
            // skip only their own scope.
            try
            {
                foreach (var resourceDictionary in dictionaryNames)
                {
                    if (resourceDictionary == null)
                    {
                        Log(new NullReferenceException(), "GetResourceDictionaries() yield returned null in " + pluginType);
                        continue;
                    }
                    try
                    {
                        var part = Path.Combine("component", resourceDictionary);
                        // Builds a pack URI pointing at the resource's component path inside the
                        // plugin assembly.
                        var uri = new Uri($"pack://application:,,,/{name};{part}");
                        // Setting Source loads the XAML right away, so a missing or invalid
                        // dictionary throws here and is logged for this entry only.
                        var merged = new ResourceDictionary { Source = uri };
                        // Merged into the application-wide resources; for keys defined in several
                        // merged dictionaries, WPF uses the one added last.
                        Application.Current.Resources.MergedDictionaries.Add(merged);
                    }
                    catch (Exception e)
                    {
                        Log(e, $"Could not load resource dictionary from {name} > {resourceDictionary}.");
                    }
                }
            }
            catch (Exception e)
            {
                Log(e, "Exception while enumerating GetResourceDictionaries in " + pluginType);
            }
        }
    }

    private void LoadDeviceFactories(IIoCContainerWrapper container)
    {
        foreach (var deviceType in _deviceTypes.Values)
        {
            // Registered as a named instance keyed by the device type id, so each device type
            // resolves to its own factory.
            container.RegisterInstance<IDeviceFactoryPlugin>(deviceType.GetId(), new DeviceFactoryPluginWrapper(deviceType));
        }
    }

    private void LoadQuadatoExportDataProviders()
    {
        // Unlike the other loaders, this one has no null handling. A module that throws here is
        // logged and skipped, so the rest of the pre-configure load continues.
        foreach (var plugin in _pluginModulesLoader.PluginInstances)
        {
            try
            {
                QuadatoExportDataProviders.Add(plugin.GetQuadatoExportDataProvider());
            }
            catch (Exception e)
            {
                Log(e, "Exception during GetQuadatoExportDataProvider() in plugin " + plugin.GetType().AssemblyQualifiedName);
            }
        }
    }

    private void LoadPluginArticleContainerDataProviders()
    {
        var providers = SafelyLoadSequence(
            p => p.GetArticleContainerDataProviders(),
            nameof(TstPlugin.GetArticleContainerDataProviders));
        foreach (var provider in providers)
        {
            _articleContainerDataProviders.Add(new PluginArticleContainerDataProviderWrapper(provider));
        }
    }

    private IEnumerable<DataSource> LoadPluginArticleDataProviders(CultureInfo currentCulture)
    {
        // The same wrapper instance is both kept in _articleDataProviders and returned. It holds
        // the culture given at load time.
        var result = new List<DataSource>();
        var providers = SafelyLoadSequence(
            p => p.GetArticleDataProviders(),
            nameof(TstPlugin.GetArticleDataProviders));
        foreach (var provider in providers)
        {
            var wrapper = new PluginArticleDataProviderWrapper(provider, currentCulture);
            _articleDataProviders.Add(wrapper);
            result.Add(wrapper);
        }
        return result;
    }

    /// <summary>
    /// Probes the module with a fresh random GUID string, which no module should recognize. GetText
    /// must return null for an unknown text id, and ConvertMlfbs must report Unknown for every
    /// result. Either violation makes the check fail, and both are logged separately.
    /// </summary>
    private bool SanityCheck(TstPlugin plugin)
    {
        var name = plugin.GetType().AssemblyQualifiedName;
        var ok = true;
        // A fresh GUID string is used as the probe id for GetText.
        var random = System.Guid.NewGuid().ToString();
        // Exceptions from the module propagate to Configure's second loop, where they are logged
        // as a loading failure and the ConvertMlfbs probe is skipped.
        if (plugin.GetText(random, CultureInfo.CurrentCulture) != null)
        {
            Log(null, "GetText() returns non null for unknown text ids in " + name);
            ok = false;
        }

        var random2 = System.Guid.NewGuid().ToString();
        // Yield wraps the single probe string into a one-element sequence.
        var conversions = plugin.ConvertMlfbs(random2.Yield());
        // A null result fails the check, while an empty result passes because Any finds nothing.
        if (conversions == null || conversions.Any(x => x.Conversion != ConversionType.Unknown))
        {
            Log(null, "ConvertMlfbs() returns data for unknown mlfbs in " + name);
            ok = false;
        }

        return ok;
    }

    private void LoadDc24Calculators(IIoCContainerWrapper container)
    {
        // Both calculator kinds go into the same repository, in the order their device types were
        // accepted. The lists are never cleared, so a second call adds them all again.
        var repository = container.Resolve<IDc24VoltCalculatorRepository>();
        foreach (var calculator in _dc24VoltCalculators)
        {
            repository.Add(calculator);
        }

        foreach (var dc24VoltSupplyCalculator in _dc24VoltSupplyCalculators)
        {
            repository.Add(dc24VoltSupplyCalculator);
        }
    }
    
    private void LoadPluginExtensibleGroupTypes()
    {
        HashSet<string>? seenIds = null;
        var types = SafelyLoadSequence(
            p => p.GetExtensibleGroupTypes(),
            nameof(TstPlugin.GetExtensibleGroupTypes));
        foreach (var type in types)
        {
            var id = type.GetId();
            // Keeps the first type per id; each later type with the same id is logged and dropped.
            if ((seenIds ??= new HashSet<string>()).Add(id))
            {
                _extensibleGroupTypes.Add(type);
            }
            else
            {
                Log(new Exception(), $"ExtensibleGroupType {id} defined multiple times");
            }
        }
    }

    /// <summary>
    /// Every log goes through GLog.Error; exception is null for checks that fail without an
    /// exception.
    /// </summary>
    private void Log(Exception? exception, string message)
    {
        GLog.Error(this, exception, message);
    }
}
