/*
 * Loads plugin instances once at construction and answers the application's plugin queries: texts,
 * disclaimers, product conversions, program modules, commands, watermarks, graph repair and load
 * checks. Most calls that go into a plugin are wrapped in try/catch, so a failing plugin is
 * skipped and the rest still run. Failures go either into the _exceptions list through Log,
 * exposed as Exceptions, or to GLog. Data-provider, menu and device-type queries are handed to the
 * IPluginDataLoader. Program modules are fetched per plugin on first request and cached, and
 * commands exist only after InitializePluginCommands has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Cyravex.Base.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.ServiceLocation;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
  public class PluginRepository : IPluginRepository
  {
    private readonly IPluginDataLoader _pluginDataLoader;
    /// <summary>
    /// Holds the loader's exceptions copied at construction plus every message passed to Log;
    /// failures sent to GLog are not added here.
    /// </summary>
    private readonly List<PluginLoadException> _exceptions = new List<PluginLoadException>();
    /// <summary>
    /// The working plugin list; InjectPluginInstance appends to it and ClearInjectedPlugins removes
    /// those entries again. It is empty if plugin creation threw.
    /// </summary>
    private readonly List<TstPlugin> _pluginInstances;
    /// <summary>
    /// Filled only by InjectModule; GetProgramModule searches it last.
    /// </summary>
    private readonly List<ProgramModule> _injectedModules = new List<ProgramModule>();
    /// <summary>
    /// Records which entries of _pluginInstances were injected, so ClearInjectedPlugins removes
    /// only those.
    /// </summary>
    private readonly List<TstPlugin> _injectedPlugins = new List<TstPlugin>();
    /// <summary>
    /// Per-plugin cache of accepted modules and submodules, written by GetProgramModules(plugin). A
    /// plugin whose modules failed to load maps to an empty sequence, so it is not asked again.
    /// </summary>
    private readonly Dictionary<TstPlugin, IEnumerable<PluginModule>> _programModules = new Dictionary<TstPlugin, IEnumerable<PluginModule>>();
    /// <summary>
    /// Keyed by placement location; stays empty until InitializePluginCommands runs.
    /// </summary>
    private readonly Dictionary<Guid, IEnumerable<PluginCommandPlacement>> _commandsDictionary = new Dictionary<Guid, IEnumerable<PluginCommandPlacement>>();
    
    public PluginRepository(IPluginAssembliesLoader pluginModulesLoader, IPluginDataLoader pluginDataLoader)
    {
      _pluginDataLoader = pluginDataLoader;
      // If creating or listing the plugins throws, the repository keeps working with no plugins
      // instead of failing construction.
      try
      {
        pluginModulesLoader.CreatePluginInstances();
        // ToList takes a separate list, so later inject and clear calls change only this
        // repository's list.
        _pluginInstances = pluginModulesLoader.PluginInstances.ToList();
      }
      catch (Exception e)
      {
        Log(e, "Failed to load plugins.");
        _pluginInstances = new List<TstPlugin>();
      }

      // Sits outside the try, so the loader's own exceptions are copied even when plugin creation
      // failed.
      _exceptions.AddRange(pluginModulesLoader.Exceptions);
    }

    public IEnumerable<PluginArticleContainerDataProviderWrapper> ArticleContainerDataProviders => _pluginDataLoader.ArticleContainerDataProviders;

    public IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders => _pluginDataLoader.ArticleDataProviders;

    public IEnumerable<PluginLoadException> Exceptions => _exceptions;

    /// <summary>
    /// Injected plugins count as well.
    /// </summary>
    public bool HasPluginsLoaded => _pluginInstances.Any();
    public IEnumerable<TstPlugin> LoadedPlugins => _pluginInstances;
    /// <summary>
    /// Always an empty sequence.
    /// </summary>
    public IEnumerable<TstPluginCloud> LoadedPluginsCloud => Enumerable.Empty<TstPluginCloud>();
    public IEnumerable<PluginNetworkGraphicsProviderWrapper> NetworkGraphicsProviders => _pluginDataLoader.NetworkGraphicsProviders;

    public void ClearInjectedPlugins()
    {
      foreach(var plugin in _injectedPlugins)
      {
        _pluginInstances.Remove(plugin);
      }

      _injectedPlugins.Clear();
    }

    /// <summary>
    /// Reads only the module cache, so it stays empty until GetProgramModules() has been
    /// enumerated.
    /// </summary>
    public IEnumerable<PluginModule> GetAllModules() => _programModules.Values.SelectMany(a => a);

    /// <summary>
    /// Asks the data loader for the catalog data sources again on every call.
    /// </summary>
    public IEnumerable<ICatalogItem> GetCatalogItems(ICatalogItem parent) => _pluginDataLoader.LoadPluginCatalogDataSources().GetCatalogEntries(parent);

    /// <summary>
    /// Lazy iterator: titles and texts for each plugin's disclaimers of the requested type, in
    /// plugin order and then by ascending Priority. A plugin whose GetDisclaimers call throws is
    /// logged and skipped.
    /// </summary>
    public IEnumerable<ThirdPartyInfo> GetDisclaimers(CultureInfo culture, DisclaimerInfoType disclaimerInfoType)
    {
      foreach(var pluginInstance in _pluginInstances)
      {
        IOrderedEnumerable<DisclaimerInfo> queryPluginDisclaimerInfo;
        try
        {
          // Where and OrderBy are deferred, so the filtering and sorting run when the foreach
          // below enumerates the query.
          queryPluginDisclaimerInfo = pluginInstance.GetDisclaimers().Where(d => d.DisclaimerInfoType == disclaimerInfoType).OrderBy(t => t.Priority);
        }
        catch(Exception e)
        {
          Log(e, $"Exception during GetDisclaimers() in plugin {pluginInstance.GetType().AssemblyQualifiedName}");
          continue;
        }

        foreach(DisclaimerInfo disclaimerInfo in queryPluginDisclaimerInfo)
        {
          string title = GetTranslatedTextWithFallback(pluginInstance, disclaimerInfo.TitleTextId, culture);
          string info = GetTranslatedTextWithFallback(pluginInstance, disclaimerInfo.TextId, culture);

          // With priorities 2 and 1 from one plugin, the priority-1 disclaimer is yielded first.
          yield return new ThirdPartyInfo(title, info, disclaimerInfo.AcceptDate);
        }
      }
    }

    public IEnumerable<MenuItem> GetImportMenuItems() => _pluginDataLoader.LoadImportMenuItems();
    public IEnumerable<MenuItem> GetExportMenuItems() => _pluginDataLoader.LoadExportMenuItems();

    /// <summary>
    /// Builds the distinct MLFB list and the read-only article accessors once, then asks each
    /// plugin in turn. The results of all plugins are concatenated, so one MLFB can show up more
    /// than once.
    /// </summary>
    public IEnumerable<ProductStatus> GetInvalidMlfbs(ISolutionGraph solutionGraph, IEnumerable<Article> articles)
    {
      var articleList = articles.ToList();
      // For example, articles with MLFBs A, A and B give the list A, B.
      var mlfbList = articleList.Select(a => a.Mlfb).Distinct().ToList();
      var graphServices = PrismGraphAccessorServices.Create(solutionGraph);
      var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
      var articleAccessors = articleList.Select(article => (IReadOnlyArticle) factory.ReadOnly(graphServices, article)).ToList();
      
      foreach(var plugin in _pluginInstances)
      {
        IEnumerable<ProductConversion> conversions;
        try
        {
          // ToList runs the plugin's conversion inside the try. The accessor-based overload is
          // asked only when the string-based call gives no conversion other than Unknown.
          conversions = plugin.ConvertMlfbs(mlfbList).Where(x => x.Conversion != ConversionType.Unknown).ToList();
          if (!conversions.Any())
            conversions = plugin.ConvertMlfbs(articleAccessors).Where(x => x.Conversion != ConversionType.Unknown).ToList();
        }
        catch(Exception e)
        {
          Log(e, $"Exception during ConvertMlfbs in plugin {plugin.GetType().AssemblyQualifiedName}");
          continue;
        }

        foreach(var conversion in conversions.Select(ConvertProductStatus))
        {
          yield return conversion;
        }
      }
    }

    /// <summary>
    /// Turns the conversion kind into the lowercase status string. Unknown entries are filtered out
    /// before this point, so the default branch only sees other enum values.
    /// </summary>
    private static ProductStatus ConvertProductStatus(ProductConversion arg)
    {
      string result;
      switch (arg.Conversion)
      {
        case ConversionType.Delete: result = "delete"; break;
        case ConversionType.Replace: result = "replace"; break;
        case ConversionType.Active: result = "active"; break;
        default: result = "unknown"; break;
      }

      return new ProductStatus(arg.OriginalMlfb, arg.NewMlfb, result);
    }

    /// <summary>
    /// Returns the first non-null result, in the order ArticleDataProviders lists the providers, or
    /// null if none has one.
    /// </summary>
    public MakerInfo GetMakerInfo(string mlfb)
    {
      foreach(var dataProvider in ArticleDataProviders)
      {
        var makerInfo = dataProvider.GetMakerInfo(mlfb);
        if(makerInfo != null)
        {
          return makerInfo;
        }
      }

      return null;
    }

    /// <summary>
    /// An empty name counts as missing, so the next provider is asked.
    /// </summary>
    public string GetName(Article article)
    {
      foreach(var articleDataProvider in ArticleDataProviders)
      {
        var name = articleDataProvider.GetName(article);
        if(!string.IsNullOrEmpty(name))
        {
          return name;
        }
      }

      return null;
    }

    public MakerInfo GetMakerInfo(Article article)
    {
      foreach(var dataProvider in ArticleDataProviders)
      {
        var makerInfo = dataProvider.GetMakerInfo(article);
        if(makerInfo != null)
        {
          return makerInfo;
        }
      }

      return null;
    }

    /// <summary>
    /// An unknown id gives null.
    /// </summary>
    public BasePluginDeviceType GetPluginDeviceType(string id) => !_pluginDataLoader.DeviceTypes.TryGetValue(id, out PluginDeviceType result) ? null : result;

    /// <summary>
    /// Search order is built-in modules, then cached plugin modules, then injected modules, and the
    /// first ModuleId match wins. A plugin module that uses a built-in id is therefore never
    /// returned.
    /// </summary>
    public ProgramModule GetProgramModule(string id)
    {
      var allModules = _programModules.SelectMany(pm => pm.Value);
      return GetDefaultProgramModules().Concat(allModules).Concat(GetInjectedProgramModules()).FirstOrDefault(pm => pm.ModuleId == id);
    }
    /// <summary>
    /// Deferred. Enumerating it fills the per-plugin module cache through GetModuleInfos.
    /// </summary>
    public IEnumerable<PluginModuleInfo> GetProgramModules() => _pluginInstances.SelectMany(GetModuleInfos);

    /// <summary>
    /// An unknown location gives an empty sequence rather than null.
    /// </summary>
    public IEnumerable<PluginCommandPlacement> GetCommandsFor(Guid location) => !_commandsDictionary.ContainsKey(location) ? Enumerable.Empty<PluginCommandPlacement>() : _commandsDictionary[location];

    public void InitializePluginCommands()
    {
      // Placements from all plugins are grouped by location. For example, plugin A with loc1 and
      // loc2 plus plugin B with loc1 give loc1 two entries and loc2 one. Dictionary.Add throws
      // ArgumentException for an existing key, so this must run only once.
      foreach(var key in GetPluginsCommandPlacements().SelectMany(p => p).GroupBy(p => p.Location))
      {
        _commandsDictionary.Add(key.Key, key.Select(g => g));
      }
    }

    private IEnumerable<IEnumerable<PluginCommandPlacement>> GetPluginsCommandPlacements()
    {
      foreach(var plugin in _pluginInstances)
      {
        IEnumerable<PluginCommandPlacement> commands = null;
        try
        {
          // ToList forces the plugin's sequence inside the try, so errors raised during
          // enumeration are caught here too.
          commands = plugin.GetPluginCommandPlacements().ToList();
        }
        catch(Exception e)
        {
          // Reported to GLog only, not to Exceptions; the plugin contributes no placements.
          GLog.Error(this, e, "Exception during GetPluginsCommandPlacements() on plugin {plugin}",
            plugin.GetType().AssemblyQualifiedName ?? plugin.GetType().ToString());
        }

        if (commands != null)
          yield return commands;
      }
    }

    public ProjectTreeInfo GetSubTree(ISolutionGraph graph, IProjectNavigationObject navigationObject)
    {
      // Only project navigation objects whose project is an ExtensibleGroup get a subtree;
      // anything else gives null.
      var project = (navigationObject as IProjectNavigationProject)?.Project as ExtensibleGroup;
      if(project == null)
      {
        return null;
      }

      var groupType = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>().GetGroupType(project);
      var services = PrismGraphAccessorServices.Create(graph);
      var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
      IReadOnlyExtensibleGroup readOnlyGroup = (IReadOnlyExtensibleGroup) factory.ReadOnly(services, project);
      IReadOnlyGraph readOnlyGraph = factory.CreateReadAccessor(services);
      try
      {
        // Only the group type's own call is guarded; a failure is logged and gives null.
        return groupType.GetProjectSubTree(readOnlyGroup, readOnlyGraph);
      }
      catch(Exception e)
      {
        Log(e, "Exception while GetProjectSubTree() for " + groupType.GetType().AssemblyQualifiedName);
        return null;
      }
    }

    public IReadOnlyAccessor GetParentAccessor(ISolutionGraph graph, Identifiable identifiable)
    {
      var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
      var services = PrismGraphAccessorServices.Create(graph);
      var parent = graph.GetParent(identifiable);
      // The parent returned by the graph is passed straight to the factory.
      return factory.ReadOnly(services, parent);
    }

    public IList<Cyravex.Plugin.TstEcad.IQuadatoExportDataProvider> GetQuadatoExportDataProviders()
    {
      return _pluginDataLoader.QuadatoExportDataProviders;
    }

    /// <summary>
    /// Get text from first plugin whose GetText() returns not null
    /// </summary>
    /// <returns>may be null</returns>
    public string GetText(string textId, CultureInfo culture)
    {
      // Plugins are tried in list order. A throwing plugin is logged as a warning and the next one
      // is tried. Only null counts as missing, so an empty string ends the search.
      foreach(var pluginInstance in _pluginInstances)
      {
        try
        {
          var text = pluginInstance.GetText(textId, culture);
          if(text != null)
          {
            return text;
          }
        }
        catch(Exception e)
        {
          GLog.Warning(this, e);
        }
      }

      return null;
    }

    public IEnumerable<string> GetWatermarks()
    {
      // Each plugin adds its Watermark value, null included. A plugin whose getter throws adds
      // nothing.
      List<string> watermarks = new List<string>();
      foreach (var plugin in _pluginInstances)
      {
        try
        {
          watermarks.Add(plugin.Watermark);
        }
        catch (Exception e)
        {
          GLog.Error(this, e, "Exception during GetWatermarks() on plugin {plugin}",
            plugin.GetType().AssemblyQualifiedName ?? plugin.GetType().ToString());
        }
      }

      return watermarks;
    }


    /// <summary>
    /// No duplicate check; the same module can be injected twice.
    /// </summary>
    public void InjectModule(ProgramModule pluginModule) => _injectedModules.Add(pluginModule);

    public void InjectPluginInstance(TstPlugin instance)
    {
      _injectedPlugins.Add(instance);
      // Added to both lists so that ClearInjectedPlugins can undo exactly this.
      _pluginInstances.Add(instance);
    }

    /// <summary>
    /// A null container gives a null type, which the string overload treats as false.
    /// </summary>
    public bool IsPluginArticleContainer(ArticleContainer articleContainer) => IsPluginArticleContainer(articleContainer?.ContainerType);
    /// <summary>
    /// A plugin container is any non-empty container type not among the built-in ContainerTypes.
    /// </summary>
    public bool IsPluginArticleContainer(string containerType) => !string.IsNullOrEmpty(containerType) && !GraphProperties.ArticleContainer.ContainerTypes.All().Contains(containerType);

    /// <summary>
    /// Compares the module's runtime type full name against cached modules only.
    /// </summary>
    public bool IsPluginModule(string moduleName) => GetAllModules().Any(x => x.GetType().FullName == moduleName);

    public bool PluginDeniesLoading(ISolutionGraph graph, string fileVersion, string appVersion)
    {
      // Version.Parse throws on malformed strings, and nothing here catches it. "2.1" parses to
      // major 2, minor 1.
      var fileVer = Version.Parse(fileVersion);
      var appVer = Version.Parse(appVersion);
      // A single plugin refusing, or throwing inside SafeCanGraphBeLoaded, makes the whole check
      // return true.
      return _pluginInstances.Any(p => !SafeCanGraphBeLoaded(p, graph, fileVer, appVer));
    }

    public IProfinetDataProvider ProfinetDataProvider(Device device)
    {
      if(!_pluginDataLoader.DeviceTypes.ContainsKey(device.DeviceTypeId))
      {
        return null;
      }

      // The ?. turns a null device-type entry into a null provider.
      return _pluginDataLoader.DeviceTypes[device.DeviceTypeId]?.ProfinetDataProvider();
    }

    public void ProjectClosing()
    {
      // Each plugin is told in turn, and a failing one does not stop the others.
      foreach(var plugin in _pluginInstances)
      {
        try
        {
          plugin.OnProjectClosing();
        }
        catch(Exception e)
        {
          GLog.Error(this, e, "Exception during ProjectClosing() on plugin {plugin}",
            plugin.GetType().AssemblyQualifiedName ?? plugin.GetType().ToString());
        }
      }
    }

    public void ProjectLoaded()
    {
      // Same pattern as ProjectClosing: errors go to GLog and the loop goes on.
      foreach(var plugin in _pluginInstances)
      {
        try
        {
          plugin.OnProjectedLoaded();
        }
        catch(Exception e)
        {
          GLog.Error(this, e, "Exception during ProjectOpened() on plugin {plugin}",
            plugin.GetType().AssemblyQualifiedName ?? plugin.GetType().ToString());
        }
      }
    }

    public void RepairSolutionGraph(ISolutionGraph graph, Version fileVersion, Version appVersion)
    {
      var services = ServiceLocator.Current.GetInstance<IPrismGraphAccessorServices>();
      // Reuses the registered services and swaps only the graph. One writable accessor is shared,
      // so each plugin sees the repairs made by plugins before it in the list.
      var accessor = new GraphAccessor(
        new PrismGraphAccessorServices(services.ProductService, graph, services.LocaleAppComponent,
          services.AppSettings, services.DeviceFactoryService, services.ExtensibleGroupRepository), graph);

      foreach(var plugin in _pluginInstances)
      {
        try
        {
          plugin.RepairSolutionGraph(accessor, fileVersion, appVersion);
        }
        catch(Exception e)
        {
          // A repair failure is recorded in Exceptions and the next plugin still runs.
          Log(e, $"Exception during RepairSolutionGraph in {plugin.GetType().AssemblyQualifiedName}");
        }
      }
    }

    private static PluginModuleInfo CreateModuleInfo(PluginModule module, string assemblyPath, Type type)
    {
      return new PluginModuleInfo
      {
        ModuleName = type.FullName,
        ModuleType = type.AssemblyQualifiedName,
        InitializationMode = InitializationMode.WhenAvailable,
        Ref = new Uri(assemblyPath, UriKind.RelativeOrAbsolute).AbsoluteUri,
        Instance = module
      };
    }

    /// <summary>
    /// The built-in modules that GetProgramModule checks before any plugin module.
    /// </summary>
    private static IEnumerable<ProgramModule> GetDefaultProgramModules()
    {
      yield return ProgramModule.DeviceProperties;
      yield return ProgramModule.GroupProperties;
      yield return ProgramModule.Connections;
      yield return ProgramModule.Dc24VoltConfigurator;
      yield return ProgramModule.ExtensibleGroupContent;
    }

    private IEnumerable<ProgramModule> GetInjectedProgramModules() => _injectedModules;

    /// <summary>
    /// Each module is described by PluginModuleWrapper&lt;T&gt; closed over the module's runtime
    /// type. A FooModule gives PluginModuleWrapper&lt;FooModule&gt; as ModuleName and ModuleType,
    /// while Ref points to FooModule's assembly.
    /// </summary>
    private IEnumerable<PluginModuleInfo> GetModuleInfos(TstPlugin plugin)
    {
      var result = new List<PluginModuleInfo>();
      var openGenericType = typeof(PluginModuleWrapper<>);
      foreach(var module in GetProgramModules(plugin))
      {
        var typeParamType = new[] {module.GetType()};
        var makeGenericType = openGenericType.MakeGenericType(typeParamType);
        result.Add(CreateModuleInfo(module, module.GetType().Assembly.Location, makeGenericType));
      }

      return result;
    }

    private IEnumerable<PluginModule> GetProgramModules(TstPlugin plugin)
    {
      // Cached plugins are answered without calling into the plugin again.
      if(_programModules.ContainsKey(plugin))
      {
        return _programModules[plugin];
      }

      try
      {
        var pluginModules = plugin.GetProgramModules();
        if(pluginModules != null)
        {
          var list = pluginModules.ToList();
          // Null entries are reported and then dropped below.
          if(list.Any(m => m == null))
          {
            Log(new NullReferenceException(), $"GetProgramModules() yield returned null in {plugin.GetType().AssemblyQualifiedName}");
          }
          
          // Groups by runtime type. From A, A, B only the first A and B are kept; the duplicate is
          // reported.
          var groupedModules = list.Where(m => m != null).GroupBy(m => m.GetType()).ToList();
          foreach(var pm in groupedModules)
          {
            if(pm.Count() > 1)
            {
              Log(null, $"ProgramModule {pm.Key.AssemblyQualifiedName} defined multiple times in same plugin.");
            }

            // A base ProgramModule supplied by a plugin is reported but still kept.
            if(pm.Key == typeof(ProgramModule))
            {
              Log(null, $"TST-provided ProgramModule {pm.First().GetId()} specified as plugin-provided ProgramModule.");
            }
          }
          
          var loadedModules = groupedModules.Select(p => p.First());

          var loadedModulesAndSubmodules = new List<PluginModule>();
          foreach(var pm in loadedModules)
          {
            // A false result means the type is already registered, from another plugin. The module
            // is skipped together with all its submodules.
            if(!PluginModuleWrapperBase.RegisterPluginModule(pm))
            {
              Log(null, $"ProgramModule {pm.GetType().AssemblyQualifiedName} defined multiple times in multiple plugins.");
              continue;
            }

            loadedModulesAndSubmodules.Add(pm);
            var asGeneralPluginModule = pm as GeneralPluginModule;

            var subModules = asGeneralPluginModule?.SubModules;
            if(subModules != null)
            {
              foreach(var subModule in subModules)
              {
                // Submodules are registered with their parent. A rejected submodule is skipped
                // while its siblings are still added.
                if(!PluginModuleWrapperBase.RegisterPluginModule(subModule, asGeneralPluginModule))
                {
                  Log(null, $"ProgramModule {subModule.GetType().AssemblyQualifiedName} defined multiple times in multiple plugins.");
                }
                else
                {
                  loadedModulesAndSubmodules.Add(subModule);
                }
              }
            }
          }

          _programModules[plugin] = loadedModulesAndSubmodules;
        }
        else
        {
          _programModules[plugin] = Enumerable.Empty<PluginModule>();
          Log(new NullReferenceException(), $"GetProgramModules() returned null in {plugin.GetType().AssemblyQualifiedName}");
        }
      }
      catch(Exception e)
      {
        // Caching the empty result stops later calls from asking a failing plugin again.
        _programModules[plugin] = Enumerable.Empty<PluginModule>();
        Log(e, $"Could not load program modules from {plugin.GetType().AssemblyQualifiedName}.");
      }

      return _programModules[plugin];
    }

    /// <summary>
    /// Falls back from the requested culture to the fallback culture, then to textId itself, and
    /// whitespace counts as missing. For example, a blank German text and a null fallback text
    /// return textId.
    /// </summary>
    private string GetTranslatedTextWithFallback(TstPlugin pluginInstance, string textId, CultureInfo culture)
    {
      var text = pluginInstance.GetText(textId, culture);
      if (string.IsNullOrWhiteSpace(text))
        text = pluginInstance.GetText(textId, SupportedCultures.FallbackCulture);
      if (string.IsNullOrWhiteSpace(text))
        text = textId;

      return text;
    }

    /// <summary>
    /// Records only into Exceptions, not GLog. innerException may be null for messages that are not
    /// about an exception.
    /// </summary>
    private void Log(Exception innerException, string message)
    {
      _exceptions.Add(new PluginLoadException(message, innerException));
    }

    /// <summary>
    /// Builds a fresh accessor from the service locator for each plugin. Any exception, from lookup
    /// or from the plugin, is logged and gives false, which counts as denying the load.
    /// </summary>
    private bool SafeCanGraphBeLoaded(TstPlugin plugin, ISolutionGraph graph, Version fileVersion, Version appVersion)
    {
      try
      {
        var services = ServiceLocator.Current.GetInstance<IProductService>();
        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        var appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        var deviceFactoryService = ServiceLocator.Current.GetInstance<IDeviceFactoryService>();
        var extensibleGroupRepository = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();

        var accessor = new GraphAccessor(
          new PrismGraphAccessorServices(services, graph, localeAppComponent, appSettings, deviceFactoryService, extensibleGroupRepository),
          graph);
        return plugin.CanGraphBeLoaded(accessor, fileVersion, appVersion);
      }
      catch(Exception e)
      {
        GLog.Error(this, e);
        return false;
      }
    }
  }
}
