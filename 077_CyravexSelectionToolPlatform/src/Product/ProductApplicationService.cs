/*
 * Works out which application modules a device, an article or an extensible group offers, and in
 * which order. For a device, the device type's "ApplicationModule" entries from the database and a
 * global "Sustainability" module form the base list. Native entries whose category a plugin
 * provider already covers are dropped, and the plugin modules are inserted after the last
 * non-global entry. The result passes through a fixed chain of filters, and the public device
 * overload then applies article extensions and exclusions and sorts the list. The filter chain is
 * built once in the constructor and shared by both filter methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Product;

internal class ProductApplicationService : IProductApplicationService
{
    private const string ApplicationModuleExclusion = "ApplicationModuleExclusion";

    private const string ApplicationModuleExtension = "ApplicationModuleExtension";

    private readonly IApplicationDatabaseService _databaseService;

    private readonly IProductService _productService;

    private readonly IPluginRepository _pluginRepository;

    private readonly IFeatureService _featureService;

    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;

    private readonly IGroupService _groupService;

    private readonly ISolutionGraph _graph;

    private readonly IEnumerable<IPluginProgramModulesProvider> _programModuleProviders;

    private readonly IApplicationMode _applicationMode;

    private readonly IGraphAccessorFactory _graphAccessorFactory;

    private readonly IGraphAccessorServices _graphAccessorServices;

    private readonly List<IApplicationModuleFilter> _applicationModuleFilters;

    /// <summary>
    /// A module's position in this list, multiplied by ten, is its sort key in GetSorting, so the
    /// order here is the display order of native modules.
    /// </summary>
    protected static readonly IList<string> AppModuleSortOrder = new List<string>
    {
        "ProjectDeviceProperties", "TstCloudTransferModule", "MotionControlCpuAssistant", "SafetyCpuAssistant", "ModularDeviceConfigurator", "PsuConfigurator", "DcUsvConfigurator", "ConfigurationWizard", "ConfigurationWizardAssistent", "SidoorConfigurator",
        "SidoorOverview", "SemanticNetConfigurator", "Limits", "SitopAccessoryConfigurator", "PotentialDistribution", "IpcConfigurator", "PanelControlConfigurator", "ArticleSelector", "MigrationWizard", "SizerConfigurator",
        "PlantConfigurator", "IdentConfigurator", "IwlanConfigurator", "WlanDistanceCalculator", "ProductsConfigurator", "SimaticNetSoftwareConfigurator", "OtherDeviceConfigurator", "MallProductsConfigurator", "TelecontrolConfigurator", "RemoteNetworksConfigurator",
        "DalrilinConfigurator", "DalrilinOverview", "ElectricalLoadConfiguration", "SinumerikMotionControlConfigurator", "SinumerikIPCConfigurator", "SinumerikCncSoftwareConfigurator", "SinumerikPanelsConfigurator", "SinumerikControlPanelsConfigurator", "SinumerikSoftwareConfigurator", "SinumerikPeripheryConfigurator",
        "SiplusRicConfigurator", "SinumerikDocumentationConfigurator", "SinumerikOverview", "RuntimeOptions", "AutomationSoftwareConnections", "EngineeringSoftwareConnections", "RuntimeSoftwareConnections", "FieldPg", "BraridexRemoteConnect", "GeneralConnections",
        "NetworkManagementAndDiagnosticsDirect", "NetworkManagementAndDiagnosticsConfigurator", "ExportTasks"
    };

    /// <summary>
    /// Maps the three native module IDs whose category differs from the ID itself; a plugin module
    /// with one of these categories replaces the matching native module.
    /// </summary>
    private static readonly Dictionary<string, string> NativeModuleCategories = new()
    {
        { "ProjectDeviceProperties", "properties" },
        { "ArticleSelector", "articleselector" },
        { "Limits", "limits" }
    };

    /// <summary>
    /// Returns the mapped category, or the module ID itself when the ID is not in the map, so
    /// "Limits" gives "limits" and "Sustainability" stays "Sustainability".
    /// </summary>
    private static string GetCategoryForNativeModule(ProgramModule module)
    {
        var moduleId = module.ModuleId;
        return NativeModuleCategories.TryGetValue(moduleId, out var category) ? category : moduleId;
    }

    public ProductApplicationService(IApplicationDatabaseService databaseService, IProductService productService, IPluginRepository pluginRepository,
        IFeatureService featureService, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IGroupService groupService, ISolutionGraph graph, IGraphAccessorFactory graphAccessorFactory,
        IGraphAccessorServices graphAccessorServices, IEnumerable<IPluginProgramModulesProvider> programModuleProviders, IApplicationMode applicationMode)
    {
        _databaseService = databaseService;
        _productService = productService;
        _pluginRepository = pluginRepository;
        _featureService = featureService;
        _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
        _groupService = groupService;
        _graph = graph;
        _graphAccessorFactory = graphAccessorFactory;
        _graphAccessorServices = graphAccessorServices;
        _programModuleProviders = programModuleProviders;
        _applicationMode = applicationMode;
        // Must run after the other fields are assigned, because the filters are built from them;
        // the list is built once and reused for every later call.
        _applicationModuleFilters = ApplicationModuleFilters().ToList();
    }

    /// <summary>
    /// Returns the assistant module ID for a device family, falling back to "Assistant" for any
    /// family name other than "Software" or "Ipc".
    /// </summary>
    public string GetAssistentModule(DeviceFamily deviceFamily)
    {
        switch (deviceFamily.Name)
        {
            case "Software":
                return "ConfigurationWizard";
            case "Ipc":
                return "ConfigurationWizardAssistent";
            default:
                return "Assistant";
        }
    }

    /// <summary>
    /// Returns null for a null device or graph, for a device without modules and for any type other
    /// than "Configurator".
    /// </summary>
    public string GetModule(string applicationModuleType, Device device, ISolutionGraph solutionGraph)
    {
        if (null == device || solutionGraph is null) return null;

        var allModules = GetModules(device, solutionGraph);

        var stringListModules = allModules.Select(m => m.ModuleId).ToList();

        if (!stringListModules.Any()) return null;

        if (applicationModuleType == "Configurator")
        {
            // The configurator order from AppModuleTypes decides the result: the first
            // configurator ID that appears among the device's modules wins.
            return AppModuleTypes.GetConfigurators().FirstOrDefault(stringListModules.Contains);
        }

        return null;
    }

    public IEnumerable<ProgramModule> GetModules(Device device, ISolutionGraph solutionGraph)
    {
        // A device with no DeviceTypeId gives an empty sequence rather than an exception.
        if (solutionGraph is null || device == null || string.IsNullOrEmpty(device.DeviceTypeId)) return Enumerable.Empty<ProgramModule>();

        var applicationModules = GetModules(device).ToList();
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false);
        foreach (var article in articles)
        {
            var applicationModulesArticle = GetModules(article).ToList();
            // Article extension modules are merged only when the device type has the
            // NeedArticleForDeviceCreation property set; otherwise the articles can only remove
            // modules.
            if (_productService.GetArticlePropertyValue(device.DeviceTypeId, "NeedArticleForDeviceCreation").AsBool())
            {
                foreach (var applicationModule in applicationModulesArticle.Where(applicationModulesArticle => !applicationModules.Contains(applicationModulesArticle)))
                {
                    applicationModules.Add(applicationModule);
                }
            }

            // Exclusions of each article are removed by list equality, so a module excluded by any
            // one article is gone for the whole device.
            var exclusions = GetModuleExclusions(article.Mlfb).ToList();
            var deviceModules = exclusions.Where(mod => applicationModules.Contains(mod)).ToList();

            foreach (var mod in deviceModules)
            {
                applicationModules.Remove(mod);
            }
        }

        // Plugin devices keep the order in which the modules were assembled; other devices are
        // sorted by GetSorting, and OrderBy is stable, so equal keys keep that order.
        if (_pluginDeviceAnalyzer.IsPluginDevice(device))
        {
            return applicationModules;
        }

        return applicationModules.OrderBy(GetSorting);
    }

    public IEnumerable<ProgramModule> GetModules(ExtensibleGroup extensibleGroup, ISolutionGraph solutionGraph)
    {
        if (solutionGraph is null || extensibleGroup == null) return Enumerable.Empty<ProgramModule>();

        // The group argument only guards against null; every group gets the same list of attached
        // extensible group modules from the plugin repository.
        return GetModules().ToList();
    }

    /// <summary>
    /// Reads the "ApplicationModuleExclusion" entries stored for the MLFB and wraps each ID as a
    /// native module.
    /// </summary>
    public IEnumerable<ProgramModule> GetModuleExclusions(string mlfb)
    {
        return _databaseService.GetApplicationPropertyValue(mlfb, ApplicationModuleExclusion).Select(ConvertToNativeProgramModule);
    }

    private IEnumerable<ProgramModule> GetModules(Article article)
    {
        return _databaseService.GetApplicationPropertyValue(article.Mlfb, ApplicationModuleExtension).Select(ConvertToNativeProgramModule);
    }

    private static NativeProgramModule ConvertToNativeProgramModule(string moduleId)
    {
        return new NativeProgramModule(moduleId);
    }

    private IEnumerable<ProgramModule> GetModules(Device device)
    {
        // The device type's database modules come first and the global modules are appended at the
        // end, so the global ones sit at the tail before plugin insertion.
        var applicationModules = _databaseService.GetApplicationPropertyValue(device.DeviceTypeId, "ApplicationModule").Select(ConvertToNativeProgramModule).Cast<ProgramModule>().ToList();

        var @global = GetGlobalDeviceModules().ToList();

        applicationModules = applicationModules.Concat(@global).ToList();

        var readonlyDevice = (IReadOnlyDevice)_graphAccessorFactory.ReadOnly(_graphAccessorServices, device);
        var nativeModuleCategoryNames = applicationModules.Select(GetCategoryForNativeModule).ToList();
        var pluginProgramModules = GetPluginProgramModules(readonlyDevice).ToList();
        var pluginProgramModuleCategories = pluginProgramModules.Select(m => m.Category).Where(c => c != null);

        // Indices are removed from the highest down so that each removal leaves the remaining
        // indices valid. Example: categories ["properties", "limits", "Sustainability"] with a
        // plugin category "limits" removes index 1 only.
        foreach (var index in nativeModuleCategoryNames.Select((c, i) => pluginProgramModuleCategories.Contains(c) ? i : -1).Where(x => x != -1).OrderByDescending(x => x))
        {
            applicationModules.RemoveAt(index);
        }

        // The global modules are the same instances that were appended, so this finds the last
        // device-type module; if there is none, IndexOf gives -1 and the plugin modules go to the
        // front.
        var toInsertAfter = applicationModules.LastOrDefault(x => !@global.Contains(x));
        applicationModules.InsertRange(applicationModules.IndexOf(toInsertAfter) + 1, pluginProgramModules);

        // The filtered result is produced lazily, so the filters run when the caller enumerates
        // the list.
        return FilterApplicationModules(applicationModules, device);
    }

    public virtual IEnumerable<ProgramModule> GetPluginProgramModules(IReadOnlyDevice readonlyDevice)
    {
        // Concatenates the modules of every registered provider in provider order; a provider that
        // yields none adds nothing.
        return _programModuleProviders.SelectMany(p => p.ProgramModules(readonlyDevice)).ToList();
    }

    private static IEnumerable<NativeProgramModule> GetGlobalDeviceModules()
    {
        yield return ConvertToNativeProgramModule("Sustainability");
    }

    private IEnumerable<ProgramModule> GetModules()
    {
        return _pluginRepository.GetAllModules().OfType<AttachedPluginExtensibleGroupModule>().Cast<ProgramModule>().ToList();
    }

    /// <summary>
    /// Works on plain module IDs for an article number: a null or empty number throws
    /// ArgumentNullException, and asking for device-type modules throws NotImplementedException.
    /// </summary>
    public IEnumerable<string> GetModules(string articleNumber, bool inclusivDeviceType = false)
    {
        if (string.IsNullOrEmpty(articleNumber)) throw new ArgumentNullException("articleNumber");

        if (inclusivDeviceType) throw new NotImplementedException("not specified");

        var databaseApplicationModule = _databaseService.GetApplicationPropertyValue(articleNumber, "ApplicationModule").ToList();
        // Base and extension entries are merged and then de-duplicated, so an ID listed in both
        // appears once.
        databaseApplicationModule.AddRange(_databaseService.GetApplicationPropertyValue(articleNumber, ApplicationModuleExtension));

        return FilterApplicationModules(databaseApplicationModule.Distinct(), articleNumber);
    }

    /// <summary>
    /// Keeps a module only if every filter allows it for the device; with no filters everything
    /// would pass, since All is true on an empty list.
    /// </summary>
    private IEnumerable<ProgramModule> FilterApplicationModules(IEnumerable<ProgramModule> allModulesPossible, Device device)
    {
        foreach (var module in allModulesPossible)
        {
            var allowed = _applicationModuleFilters.All(f => f.IsAllowed(module.ModuleId, device));
            if (allowed)
            {
                yield return module;
            }
        }
    }

    /// <summary>
    /// Same rule as the device overload, but each filter decides from the article number instead of
    /// a device.
    /// </summary>
    private IEnumerable<string> FilterApplicationModules(IEnumerable<string> allModulesPossible, string articleNumber)
    {
        foreach (var module in allModulesPossible)
        {
            var allowed = _applicationModuleFilters.All(f => f.IsAllowed(module, articleNumber));
            if (allowed)
            {
                yield return module;
            }
        }
    }

    private IEnumerable<IApplicationModuleFilter> ApplicationModuleFilters()
    {
        yield return new PowerSupplyApplicationModuleFilter(_productService);
        yield return new DcUpsApplicationModuleFilter(_productService);
        yield return new IpcAndPanelAccessoriesModuleFilter(_productService, _groupService, _graph);
        yield return new IndustrialThinClientsModuleFilter(_productService, _graph);
        yield return new IndustrialEthernetSwitchesModuleFilter(_productService, _groupService, _graph);
        yield return new PotentialDistributionModuleFilter(_featureService);
        yield return new TstCloudTransferModuleFilter(_databaseService, _applicationMode);
        yield return new SustainabilityApplicationModuleFilter();
    }

    /// <summary>
    /// Listed IDs sort by index times ten, for example "MotionControlCpuAssistant" at index 2 gives
    /// 20. Other IDs use the plugin module's Sorting, so a plugin value of 25 lands between index 2
    /// and index 3 (30); unknown IDs get int.MaxValue and go last.
    /// </summary>
    protected int GetSorting(ProgramModule module)
    {
        var id = module.ModuleId;

        var idx = AppModuleSortOrder.IndexOf(id);
        if (idx < 0)
        {
            var pluginProgramModule = _pluginRepository.GetProgramModule(id);
            return pluginProgramModule?.Sorting ?? int.MaxValue;
        }

        if (idx >= 214748364)
        {
            return idx;
        }

        return idx * 10;
    }
}
