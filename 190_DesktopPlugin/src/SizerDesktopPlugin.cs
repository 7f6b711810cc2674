// The drive-sizing plug-in that the shell loads from this assembly (missing piece, written from what its parts expect): it
// builds the plug-in's dependencies, hands the host's services to them, adds the rules and hands on modules and reports.
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Desktop.Axis.Infrastructure.Rules;
using Desktop.Cable.Infrastructure.Adapter.Rules;
using Desktop.CE.Infrastructure.Rules;
using Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.Infrastructure.Rules;
using Desktop.DCLink.Infrastructure.Rules;
using Desktop.DQ.Infrastructure.Rules;
using Desktop.Load.Infrastructure.Rules;
using Desktop.Motor.Infrastructure.Rules;
using Desktop.Multiaxis.Rules;
using Desktop.Plugin.Cpd;
using Desktop.Plugin.SizerCore;
using Desktop.Plugin.SizerCore.ModuleProviders;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.ProjectVersionControl;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Plugin.SizerCore;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Plugin;

/// <summary>
/// Objects built in the field initializers exist from construction on, but `_instances` and
/// `_migrationManager` are only assigned in `OnConfigured`. The host must therefore call
/// `Configure` and then `OnConfigured` before `CanGraphBeLoaded`, `RepairSolutionGraph`,
/// `OnProjectedLoaded` or `OnProjectClosing`. Otherwise `_instances` is still null, and resolving
/// through it throws a `NullReferenceException`.
/// </summary>
public sealed class SizerDesktopPlugin : TstPlugin
{
    /// <summary>
    /// Static, so other code can read the id without an instance. `Id` returns this same value, so
    /// every instance reports one id.
    /// </summary>
    public static Guid PluginId { get; } = new("6C1F3A52-8E0D-4B7A-9D25-3F4E8B1C7A60");

    public override Guid Id => PluginId;

    /// <summary>
    /// The builder for the plug-in's own container. `Configure` fills it, and `OnConfigured` adds
    /// the host's graph to it. Its `ServiceProvider` then backs `_instances`.
    /// </summary>
    private readonly DependencyBuilder _dependencies = new();
    /// <summary>
    /// Registered into the host's container in `Configure`, but it only gets its project, database
    /// and configurator dependencies in `OnConfigured`.
    /// </summary>
    private readonly LineSideDeviceProvider _lineSideDeviceProvider = new();
    private readonly PrintProvider _printProvider = new();
    /// <summary>
    /// One instance serves as both `ISizerModuleNameResolver` and `ISizerModuleResolver`. It is
    /// registered under both, and it is passed twice to the navigator.
    /// </summary>
    private readonly SizerModuleNameResolver _moduleNameResolver = new();
    private readonly SizerNavigator _navigator = new();
    private readonly PropertiesItemProvider _propertiesItemProvider = new();

    /// <summary>
    /// These eight providers are kept in fields as well as in `_moduleProviders`, because
    /// `GetExtensibleGroupTypes` asks exactly these for their group types.
    /// </summary>
    private readonly AxisModuleProvider _axis = new();
    private readonly DCLinkModuleProvider _dcLink = new();
    private readonly LoadContainerModuleProvider _loadContainer = new();
    private readonly ControlElectronicsModuleProvider _controlElectronics = new();
    private readonly CsmGroupModuleProvider _csmGroup = new();
    private readonly GantryModuleProvider _gantry = new();
    private readonly MainSubModuleProvider _mainSub = new();
    private readonly MultiAxisModuleProvider _multiAxis = new();
    /// <summary>
    /// The order of this array is the order in which the providers are configured. It is also the
    /// order in which their modules and device types are returned.
    /// </summary>
    private readonly IModuleProvider[] _moduleProviders;

    /// <summary>
    /// Null until `OnConfigured` builds it from the dependency builder's service provider.
    /// </summary>
    private InstanceProvider _instances;
    private MigrationManager _migrationManager;

    public SizerDesktopPlugin()
    {
        // Built in the constructor, so `GetProgramModules` and `GetDeviceTypes` can be answered at
        // any time after construction. The providers held in fields appear here as the same
        // objects.
        _moduleProviders = new IModuleProvider[]
        {
            new DriveViewsModuleProvider(), _axis, _dcLink, _loadContainer, _controlElectronics, _csmGroup, _gantry, _mainSub,
            _multiAxis, new LoadCycleModuleProvider(), new LoadCycleImportModuleProvider(), new ConstantLoadModuleProvider(),
            new LoadCharacteristicModuleProvider(), new MechanicalDataModuleProvider(), new MotionProfileModuleProvider(),
            new SpindleWithLoadPointsModuleProvider(), new RotaryMotorModuleProvider(), new AlienMotorModuleProvider(),
            new DriveSystemModuleProvider(), new FrequencyConverterModuleProvider(), new MotorModuleProvider(),
            new SizerCore.LineModuleProvider(), new DcLink24VModuleProvider(), new CsmDeviceModuleProvider(), new ControlUnitModuleProvider(),
            new ControlElectronics24VModuleProvider()
        };
    }

    /// <summary>
    /// Builds the plug-in's own container and hands its line-side device provider to the shared container, where the
    /// control-panel designer finds it.
    /// </summary>
    public override void Configure(IIoCContainer container, IFeatureService featureService)
    {
        // The navigator, module name resolver and properties item provider are registered as the
        // existing instances. Whatever resolves these interfaces therefore gets the same objects
        // that `OnConfigured` later configures.
        _dependencies.BuildFeatureToggleDependencies(featureService)
                     .BuildDependencies()
                     .BuildConfigurationEngineDependencies()
                     .RegisterInstance<ISizerNavigator>(_navigator)
                     .RegisterInstance<ISizerModuleNameResolver>(_moduleNameResolver)
                     .RegisterInstance<ISizerModuleResolver>(_moduleNameResolver)
                     .RegisterInstance<IPropertiesItemProvider>(_propertiesItemProvider);
        // With a null container the null-conditional skips the registration. The line-side device
        // provider then stays reachable only through this plug-in.
        container?.RegisterInstance<ILineSideDeviceProvider>(_lineSideDeviceProvider);
    }

    public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
    {
        // The host's graph goes into the plug-in's container before the instance provider is
        // created over its `ServiceProvider`.
        _dependencies.RegisterInstance(backendServices.Graph);
        // All later `Resolve` calls in this class go through this instance provider.
        _instances = new InstanceProvider(_dependencies.ServiceProvider);
        _migrationManager = new MigrationManager(backendServices);

        // The plug-in's wrappers of the host services get the host's objects.
        _instances.Resolve<INameService>().NameService = backendServices.NameService;
        _instances.Resolve<IStatusCalculationService>().StatusCalculationService = backendServices.StatusCalculationService;
        _instances.Resolve<ICultureProvider>().CultureProvider = backendServices.CultureProvider;
        _instances.Resolve<IPlcConfiguration>().PlcConfiguration = backendServices.PlcConfiguration;
        _instances.Resolve<INavigationService>().NavigationService = platformServices.NavigationService;
        _instances.Resolve<IPluginPopupService>().PluginPopupService = platformServices.PopupService;

        // Every module provider gets the resolver and both host service containers before their
        // modules are collected for the name resolver below.
        foreach (var moduleProvider in _moduleProviders)
        {
            moduleProvider.Configure(_instances, backendServices, platformServices);
        }

        var project = _instances.Resolve<IProject>();
        var globalization = _instances.Resolve<ISizerGlobalization>();
        // `ToList` takes a snapshot, so the resolver keeps the modules listed at this moment.
        _moduleNameResolver.SizerModules = GetProgramModules().ToList();
        _moduleNameResolver.SetProject(project);
        _navigator.Configure(_instances.Resolve<ISizerNavigationService>(), _moduleNameResolver, _moduleNameResolver,
            _instances.Resolve<IMechanicalSystemsLoader>(), _instances.Resolve<ISizerDesktopGlobalization>(),
            _instances.Resolve<ISizerPluginPopUpService>(), _instances.Resolve<IStatisticService>(), project);

        // The engine gets the host services before any rule provider is added. The rules only
        // start running when `Initialize` is called on project load.
        var rules = _instances.Resolve<IAdapterRulesEngine>();
        rules.SetTstServices(backendServices);
        rules.AddRules(new AxisRulesProvider(backendServices.MotionControl, backendServices.Graph, globalization, _instances.Resolve<IMechanicalSystemsLoader>()));
        rules.AddRules(new CableRulesProvider(globalization));
        rules.AddRules(new LoadsRuleProvider());
        rules.AddRules(new MotorRuleProvider(globalization));
        rules.AddRules(new MechanicalBrakeRuleProvider());
        rules.AddRules(new ConverterRuleProvider(globalization));
        rules.AddRules(new MotorModuleRuleProvider(globalization));
        rules.AddRules(new LineModuleRuleProvider(globalization, project, backendServices.NameService));
        rules.AddRules(new DCLinkRuleProvider(_instances.Resolve<IDcLinkArrangementAdapter>()));
        // The control-unit rules are the only ones here that receive the feature toggle state.
        rules.AddRules(new CuRuleProvider(project, _instances.Resolve<IAxisDataForCuFactory>(), _instances.Resolve<IFunctionModuleContainerFactory>(),
            globalization, _instances.Resolve<IConverterForControlUnitFactory>(), _instances.Resolve<IFeatureToggleState>()));
        rules.AddRules(new ControlElectronicsRuleProvider(globalization, project, _instances.Resolve<ICPUDataProvider>(), _instances.Resolve<ICable24VForCeDataFactory>()));
        rules.AddRules(new DriveCliqRuleProvider(globalization));
        rules.AddRules(new MultiAxisRulesProvider());

        // Print providers are configured after the rules, with the same resolver and host
        // services.
        _printProvider.ConfigurePrintProviders(_instances, backendServices);

        // Only the dependencies are handed over here. The line-side devices themselves are read in
        // `Initialize` when a project is loaded.
        _lineSideDeviceProvider.SetDependencies(project, _instances.Resolve<IDBAdapterForFreqConv>(), _instances.Resolve<IDBAdapterForLineModules>(),
            _instances.Resolve<IConfigurator>(), globalization, _instances.Resolve<IConfigInputBuilderFactory>(), _instances.Resolve<IChangeObserver>(),
            _instances.Resolve<ILineModuleDataFactory>(), _instances.Resolve<IDCLinkForLineModuleFactory>());
        _lineSideDeviceProvider.SetTSTServices(backendServices);
        // `GetDeviceTypes` is evaluated here, after every module provider has been configured.
        _propertiesItemProvider.SetDependencies(backendServices.Graph, GetDeviceTypes());
    }

    /// <summary>
    /// Lazy: each enumeration asks every provider again and yields their modules in array order.
    /// </summary>
    public override IEnumerable<PluginModule> GetProgramModules() => _moduleProviders.SelectMany(x => x.GetProgramModules());

    /// <summary>
    /// Only providers that implement `IDeviceModuleProvider` contribute, one device type each. The
    /// others are skipped.
    /// </summary>
    public override IEnumerable<PluginDeviceType> GetDeviceTypes() => _moduleProviders.OfType<IDeviceModuleProvider>().Select(x => x.GetDeviceType());

    /// <summary>
    /// Builds a new array on every call, with one group type from each of the eight providers kept
    /// in fields.
    /// </summary>
    public override IEnumerable<ExtensibleGroupType> GetExtensibleGroupTypes() => new ExtensibleGroupType[]
    {
        _axis.GetGroupType(), _dcLink.GetGroupType(), _loadContainer.GetGroupType(), _controlElectronics.GetGroupType(),
        _csmGroup.GetGroupType(), _gantry.GetGroupType(), _mainSub.GetGroupType(), _multiAxis.GetGroupType()
    };

    /// <summary>
    /// A project without drive objects, or whose drive objects carry one version, this one or a released one still supported,
    /// can be opened.
    /// </summary>
    public override bool CanGraphBeLoaded(IReadOnlyGraph graph, Version sourceVersion, Version appVersion)
        => TstProjectVersionControl.CanProjectBeLoaded(graph, _instances.Resolve<ISizerLogger>());

    /// <summary>
    /// Runs the migration steps from the release that the project's drive objects carry up to this version, every step's
    /// migration before every step's finalization, and marks the objects with this version.
    /// </summary>
    public override void RepairSolutionGraph(IGraph graph, Version sourceVersion, Version appVersion)
    {
        // The version this application writes into migrated projects.
        var currentVersion = TstReadVersionInfo.GetCurrentSizerVersion();
        // If the drive objects carry no single consistent version, or already carry the current
        // one, nothing is migrated and the version mark is left as it is.
        if (!TstProjectVersionControl.TryGetConsistentSizerVersion(graph, TstVersionInfoProvider.GetReadOnlyVersionInfo(graph), out var projectVersion)
            || projectVersion == currentVersion)
        {
            return;
        }

        // For example, a project two releases old gets the steps between those versions from the
        // published list. Steps without a migrator are dropped, and the list is materialized so
        // both passes below use the same migrator objects.
        var steps = _migrationManager.GetNeededMigrationSteps(PublishedSizerVersions.GetList(), projectVersion, currentVersion)
            .Select(_migrationManager.GetMigratorForVersion).Where(step => step != null).ToList();
        steps.ForEach(step => step.DoMigration(graph));
        steps.ForEach(step => step.DoFinalizeMigration(graph));
        // This is reached only after both passes finish. If any step throws, the project keeps its
        // old version mark.
        TstProjectVersionControl.UpdateSizerVersionInProject(graph);
    }

    /// <summary>
    /// With a project open the rules run on its graph and the line-side devices are read from it.
    /// </summary>
    public override void OnProjectedLoaded()
    {
        // The rules engine is started before the line-side devices are read.
        _instances.Resolve<IAdapterRulesEngine>().Initialize();
        _lineSideDeviceProvider.Initialize();
    }

    public override void OnProjectClosing()
    {
        // Shutdown runs in the reverse order of `OnProjectedLoaded`: devices first, then the rules
        // engine.
        _lineSideDeviceProvider.Deinitialize();
        _instances.Resolve<IAdapterRulesEngine>().DeInitialize();
    }
}
