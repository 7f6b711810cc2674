/*
 * Builds and wires the product's services, helpers, validators and listeners onto the host's
 * backend and platform services, and answers the host's requests for catalog entries, modules,
 * device types, group types, texts and disclaimers. The constructors only set up tracing, logging,
 * the assembly file version, the command factory and the device and group type lists. The real
 * object graph is built in OnConfigured, where each Init or CreateAndRegister step reads fields
 * set by earlier steps, so the call order there is a hard dependency. Those steps hook handlers
 * into transaction notifications, change tracking, the project tree and reporting, and set several
 * static properties. OnProjectedLoaded stamps version data into plugin storage, fills IEC loads
 * and registers the infeed position handler, OnProjectClosing clears that state again, and
 * CanGraphBeLoaded and RepairSolutionGraph send older projects through the migration manager.
 */
using Siemens.Dalrilin.CPD.Product.Service.Getter.GetStatusCalculationResult;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.FeatureFlag;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Controls;
using Siemens.Dalrilin.CPD.CpdAssistant.Model;
using Siemens.Dalrilin.CPD.Desktop.Plugin;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Infeed.CloudInfeed;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.DataProvider;
using Siemens.Dalrilin.CPD.Product.DataProvider.Quadato;
using Siemens.Dalrilin.CPD.Product.MainCircuit;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;
using Siemens.Dalrilin.CPD.Product.Objects;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Assistant;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Commands;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Project.FromCloud;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;
using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;
using Siemens.Dalrilin.CPD.Product.Statistics;
using Siemens.Dalrilin.CPD.SLD;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.Product
{
    public partial class CpdDesktopPlugin : CpdPluginBase
    {
        /// <summary>
        /// Fixed identity of the plugin. Id returns it, and OnProjectedLoaded uses it as the key of
        /// the plugin's persistent storage, so the stored version values are filed under this
        /// value.
        /// </summary>
        public static Guid PluginId { get; } = new Guid("DBA554C5-3744-48AD-B992-65B08D84783F");

        public override Guid Id => PluginId;

        /// <summary>
        /// Set by the constructor chain. The injecting constructor replaces the default factory,
        /// and the environments, infeed helpers, catalog entries, command placement, silent
        /// controller and module arguments built later all receive whichever factory is held here.
        /// </summary>
        protected readonly IPluginCommandFactory m_PluginCommandFactory;
        /// <summary>
        /// Created in the constructor. Its OnNewInfeedCreation handler is registered in
        /// OnProjectedLoaded and unregistered in OnProjectClosing, and InitWorkarounds gives it the
        /// data provider it works with.
        /// </summary>
        private readonly InfeedPostionUpdateInMcv m_InfeedPositionUpdateInMcv;
        protected readonly CpdQuadatoExportDataProvider m_QuadatoExportDataProvider = new CpdQuadatoExportDataProvider();
        protected ILoadDataProviderIec m_LoadDataProviderIec;
        protected ILoadDataProviderUl m_LoadDataProviderUl;
        /// <summary>
        /// Combined backend and platform services, built at the start of OnConfigured. Nearly every
        /// later step reads through it, and OnProjectClosing returns early when it is null.
        /// </summary>
        protected ICpdServiceContainer m_Services;
        protected ICpdService m_CpdService;
        protected CpdStatistics m_Statistics;
        protected Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused.IecFuseSelector m_IecFuseSelector;
        protected FeederDevicesCreatorIec m_FeederDevicesCreatorIec;
        protected Objects.FeederUl.FeederDevicesCreatorUl m_FeederDevicesCreatorUl;
        protected AccessoriesCreators m_AccessoriesCreators;
        protected MainSwitchIecRepository m_MainSwitchIecRepository;
        protected MainSwitchUlRepository m_MainSwitchUlRepository;
        protected LoadGroupCbIecRepository m_LoadGroupCbIecRepository;
        protected HybridStarterHelper m_HybridStarterHelper;
        protected ICpdFeatureService m_CpdFeatureService;
        protected Siemens.Dalrilin.CPD.Common.DalrilinSqlCurveDataProvider m_DalrilinSqlCurveDataProvider;
        protected UserSettings m_UserSettings;
        protected MainCircuitDefaults m_MainCircuitDefaults;
        protected SinamicsLoadHelper m_SinamicsLoadHelper;
        protected LoadFeederIecGroupCreator m_LoadFeederIecGroupCreator;
        protected LoadFeederUlGroupCreator m_LoadFeederUlGroupCreator;
        protected FeederIecRepository m_FeederIecRepository;
        protected FeederUlRepository m_FeederUlRepository;
        protected LoadIecValidator m_LoadIecValidator;
        protected LoadUlValidator m_LoadUlValidator;
        protected LoadValidator m_LoadValidator;
        protected CpdDataProvider m_CpdDataProvider;
        protected Siemens.Dalrilin.CableDimensioning.Calculation.CableDimensioningController m_CableDimensioningController;
        protected CableDimensioningHelperIec m_CableDimensioningHelperIec;
        protected CableDimensioningHelperUl m_CableDimensioningHelperUl;
        protected IFrequencyConverterDeviceProviders m_FrequencyConverterDeviceProviders;
        protected HashesChecker m_HashesChecker;
        protected ITextProvider m_TextProvider;
        protected Siemens.Dalrilin.CPD.Common.CommonInterfaces.IGraphHelper m_GraphHelper;
        protected IProjectValidator m_ProjectValidator;
        protected IPersistedStatusChecker m_PersistedStatusChecker;
        protected IProjectMigrationManager m_ProjectMigrator;
        protected IInfeedIecHelper m_InfeedHelperIec;
        protected ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        protected IInfeedUlHelper m_InfeedHelperUl;
        protected CpdModuleCollection m_CpdModules;
        /// <summary>
        /// Device and group type lists are created in the constructor, so GetDeviceTypes and
        /// GetExtensibleGroupTypes do not need OnConfigured to have run.
        /// </summary>
        private readonly CpdDesktopDeviceTypes m_CpdDeviceTypes;
        private readonly CpdDesktopGroupTypes m_GroupTypes;
        protected IDisclaimerService m_DisclaimerService;
        protected AutoCableDimensioningCalculatorIec m_AutoCableDimensioningCalculatorIec;
        protected AutoCableDimensioningCalculatorUl m_AutoCableDimensioningCalculatorUl;
        /// <summary>
        /// Created with the field so Configure can register it in the container before
        /// OnConfigured. It only receives its collaborators in InitWorkarounds at the end of
        /// OnConfigured.
        /// </summary>
        protected readonly SilentTstController m_SilentTstController = new SilentTstController();

        /// <summary>
        /// Parameterless form used by the host; it passes true and so runs dependency verification.
        /// </summary>
        public CpdDesktopPlugin() : this(true)
        {
        }

        /// <summary>
        /// Tracing and the logger are set up before anything else, so the creation message at the
        /// end goes through the logger set up here. The logger is told whether the code runs under
        /// a unit test.
        /// </summary>
        public CpdDesktopPlugin(bool enableVerification)
        {
            CpdTraceListener.Use();
            CPDLogger.Init("cpdlogger", TestDetector.IsUnitTest);

            // Only the parameterless constructor passes true; the injecting constructor passes
            // false and skips the check.
            if (enableVerification)
            {
                CpdDependenciesVerificationHelper.VerifyDependencies();
            }

            // VersionNumber is the file version of the assembly file that contains this class.
            // OnProjectedLoaded writes it into the project's plugin storage.
            VersionNumber = FileVersionInfo.GetVersionInfo(typeof(CpdDesktopPlugin).Assembly.Location).FileVersion;

            // Default command factory; the injecting constructor replaces it right after this
            // constructor returns.
            m_PluginCommandFactory = new PluginCommandFactory();

            m_InfeedPositionUpdateInMcv = new InfeedPostionUpdateInMcv();

            m_CpdDeviceTypes = new CpdDesktopDeviceTypes();
            m_GroupTypes = new CpdDesktopGroupTypes();

            CPDLogger.Info($"{nameof(CpdDesktopPlugin)} created (Version: {VersionNumber} {VersionName} {Utility.BuildConfiguration})");
        }

        /// <summary>
        /// Runs the shared constructor without verification, then overwrites the default command
        /// factory. A readonly field may be assigned again here because this is still constructor
        /// code.
        /// </summary>
        public CpdDesktopPlugin(IPluginCommandFactory pluginCommandFactory)
            : this(false)
        {
            m_PluginCommandFactory = pluginCommandFactory;
        }

        /// <summary>
        /// Runs before OnConfigured and registers the silent controller instance; anything
        /// resolving it before OnConfigured finishes gets that instance before its Init call. A
        /// null container is skipped, and the feature service is not used.
        /// </summary>
        public override void Configure(IIoCContainer container, IFeatureService featureService)
        {
            container?.RegisterInstance<ISilentTstController>(m_SilentTstController);
        }

        /// <summary>
        /// Builds the whole object graph. Each step reads fields set by earlier ones and most Init
        /// and CreateAndRegister methods assert their inputs, so moving a line can break the chain.
        /// For example, the statistics need m_SinamicsLoadHelper from InitSinamicsHelper, the load
        /// feeder group creators assert the statistics, and the infeed helpers take the group
        /// creators.
        /// </summary>
        public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
        {
            // Backend and platform services are asserted; the resolver is not asserted and is only
            // passed on to the frequency converter lookup, which tolerates null.
            ArgumentValidator.AssertNotNull(() => backendServices);
            ArgumentValidator.AssertNotNull(() => platformServices);

            m_Services = new CpdServiceContainer(
                new CpdBackendServiceContainer(backendServices),
                new CpdPlatformServiceContainer(platformServices));

            // Text provider, feature service and user settings come first because
            // InitDisclaimerService asserts all three together with m_Services.
            m_TextProvider = new TextProvider(m_Services.Backend.CultureProvider, m_Services.Backend.TranslatorFactory);
            m_CpdFeatureService = new CpdFeatureService(m_Services.Backend.Features);
            m_UserSettings = new UserSettings(m_Services.Backend.StorageContainer, m_Services.Backend.SessionStorage);
            InitDisclaimerService();
            // One curve data provider instance is shared: the fuse selector, ProjectValidator and
            // the device-in-feeder export provider all receive this object.
            m_DalrilinSqlCurveDataProvider = new DalrilinSqlCurveDataProvider();
            m_IecFuseSelector = new Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused.IecFuseSelector(m_DalrilinSqlCurveDataProvider);
            // The defaults must exist before InitMainCircuitEnviroment, which asserts them and
            // passes them to both environments.
            m_MainCircuitDefaults = new MainCircuitDefaults(m_Services.Backend.MainCircuitEnvironment3);
            // Creates m_MainCircuitEnvironments. The environments are only partly set up here and
            // get their infeed helpers, load data providers and feeder repositories later through
            // Initialize.
            InitMainCircuitEnviroment();
            // Load data providers are built from the environments, and the hybrid starter helper
            // on the next line needs both the environments and the IEC load data provider.
            InitLoadDataProviders();
            m_HybridStarterHelper = new HybridStarterHelper(m_Services, m_TextProvider, m_MainCircuitEnvironments, m_LoadDataProviderIec);

            // Needs the hybrid starter helper and fuse selector created above, which it asserts.
            InitFeederDevicesCreators();
            // Also sets m_FrequencyConverterDeviceProviders and m_SinamicsLoadHelper as side
            // effects. The returned wildcard helper is kept only in a local so it can be handed to
            // InitLoadValidators.
            var sinamicsWildcardSelectionHelper = InitSinamicsHelper(resolver);
            // Must follow InitSinamicsHelper because it takes m_SinamicsLoadHelper.
            m_Statistics = new CpdStatistics(m_Services.Backend.Statistics, m_SinamicsLoadHelper);

            // Asserts m_Statistics and both load data providers; the resulting group creators are
            // passed to the UL and IEC infeed helpers below.
            InitLoadFeederGroupCreators();

            // One dialog service instance is shared by the UL and IEC infeed helpers.
            var addFeederDialogService = new AddFeederDialogService(
                hybridStarterHelper: m_HybridStarterHelper,
                sinamicsLoadHelper: m_SinamicsLoadHelper,
                textProvider: m_TextProvider,
                graph: m_Services.Backend.Graph,
                featureService: m_CpdFeatureService,
                disclaimerService: m_DisclaimerService,
                serviceContainer: m_Services,
                mainCircuitEnvironmentIec: m_MainCircuitEnvironments.Iec,
                popupService: m_Services.Platform.PopupService);

            m_MainSwitchUlRepository = new MainSwitchUlRepository(m_Services);
            m_InfeedHelperUl = new InfeedUlHelper(
                                    m_PluginCommandFactory,
                                    m_MainCircuitEnvironments.Ul,
                                    m_Services.Backend.StatusCalculationService,
                                    m_Statistics,
                                    m_LoadFeederUlGroupCreator,
                                    m_MainSwitchUlRepository,
                                    m_Services.Backend.NameService,
                                    addFeederDialogService);

            // The IEC main switch and load group circuit breaker repositories must exist before
            // the IEC infeed helper is created. The same repositories are later reused by
            // migrators, validators, reporting and the module arguments.
            m_MainSwitchIecRepository = new MainSwitchIecRepository(m_Services);
            m_LoadGroupCbIecRepository = new LoadGroupCbIecRepository(m_MainCircuitDefaults, m_Services.Backend.NameService, m_Services.Backend.DeviceFactory);
            m_InfeedHelperIec = new InfeedIecHelper(
                                    m_MainCircuitEnvironments.Iec,
                                    m_PluginCommandFactory,
                                    m_Services.Backend.StatusCalculationService,
                                    m_Statistics,
                                    m_LoadFeederIecGroupCreator,
                                    m_MainSwitchIecRepository,
                                    m_Services.Backend.NameService,
                                    m_Services.Platform.PopupService,
                                    m_HybridStarterHelper,
                                    m_TextProvider,
                                    m_LoadGroupCbIecRepository,
                                    m_Services,
                                    addFeederDialogService,
                                    m_SinamicsLoadHelper);

            // Feeder repositories come after the infeed helpers but before Initialize, which takes
            // them.
            m_FeederIecRepository = new FeederIecRepository(m_MainCircuitDefaults, m_LoadDataProviderIec);
            m_FeederUlRepository = new FeederUlRepository(m_MainCircuitDefaults, m_LoadDataProviderUl);

            // Completes the two-phase setup: the infeed helpers were built with the environments,
            // and only now do the environments receive those helpers, so both sides hold each
            // other.
            m_MainCircuitEnvironments.Iec.Initialize(m_InfeedHelperIec, m_LoadDataProviderIec, m_FeederIecRepository);
            m_MainCircuitEnvironments.Ul.Initialize(m_InfeedHelperUl, m_LoadDataProviderUl, m_FeederUlRepository);

            // Builds m_LoadIecValidator, m_LoadUlValidator and the combined m_LoadValidator, which
            // CpdDataProvider needs on the next statement.
            InitLoadValidators(sinamicsWildcardSelectionHelper);

            m_CpdDataProvider = new CpdDataProvider(m_Services.Backend.TechnicalDataProvider,
                                                    m_Services.Backend.StorageContainer,
                                                    m_MainCircuitEnvironments.Iec,
                                                    m_MainCircuitEnvironments.Ul,
                                                    m_Services.Backend.StatusCalculationService,
                                                    m_InfeedHelperUl,
                                                    m_InfeedHelperIec,
                                                    m_LoadValidator);

            // The graph helper must exist before InitCableDimensioningStuff, which asserts it.
            m_GraphHelper = new GraphHelper(m_Services);
            // Accessory creators combine both environments, the shared fuse selector and a new
            // fuse holder provider. Their FuseHolderCreator is read later by the IEC fuse
            // validator and by a migrator.
            m_AccessoriesCreators = new AccessoriesCreators(m_MainCircuitEnvironments.Iec,
                                                            m_MainCircuitEnvironments.Ul,
                                                            m_IecFuseSelector,
                                                            new Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseHolderProvider());
            ((InfeedExtensibleGroupTypeBase)CpdGroupTypes.InfeedUl).CreateLoadFeederProjectTreeCommand = new CreateUlLoadFeederProjectTreeCommand(m_InfeedHelperUl, m_Services.Platform.NavigationService);
            ((InfeedExtensibleGroupTypeBase)CpdGroupTypes.InfeedIec).CreateLoadFeederProjectTreeCommand = new CreateIecLoadFeederProjectTreeCommand(m_InfeedHelperIec, m_Services.Platform.NavigationService);

            // Creates the cable dimensioning controller, helpers and auto calculators.
            // ProjectValidator on the next statement needs the helpers, and
            // RegisterChangeTrackingListners needs the calculators.
            InitCableDimensioningStuff();
            m_ProjectValidator = new ProjectValidator(
                m_MainCircuitEnvironments,
                m_CpdDataProvider,
                m_DalrilinSqlCurveDataProvider,
                m_CableDimensioningHelperIec,
                m_CableDimensioningHelperUl,
                m_InfeedHelperIec,
                m_Services.Backend.SessionStorage);

            // Used by OnProjectedLoaded to check the loaded graph for persisted status messages.
            m_PersistedStatusChecker = new PersistedStatusChecker(m_Services.Backend.StatusCalculationService);

            // Runs after the repositories, infeed helpers, accessory creators and frequency
            // converter providers exist, because the migrator list takes them as constructor
            // arguments.
            InitProjectMigrators();
            // m_CpdService must exist before GetCpdModulesArgs copies it into the module arguments
            // and before the listeners and InitWorkarounds below assert it.
            InitCpdService();

            m_CpdModules = new CpdModuleCollection(GetCpdModulesArgs());

            // Must be created before RegisterChangeTrackingListners, which asserts it and
            // registers it with the change tracker.
            m_HashesChecker = new HashesChecker(m_MainCircuitEnvironments, m_Services.Backend.StatusCalculationService, m_CpdDataProvider, m_GraphHelper);

            // Transaction handlers take validators, repositories and the cable dimensioning
            // controller built above, so registration comes after all of them.
            RegisterTransactionNotificationListners();
            RegisterChangeTrackingListners();

            RegisterProjectTreeListners();
            RegisterReportingListners();
            // Sets static properties and initializes the silent controller and export provider. It
            // asserts m_CpdService and the accessory creators, so it stays near the end.
            InitWorkarounds();
            // GetProgramModules appends this static module, so it returns the value assigned here.
            CpdCloudGroupTypes.InfeedInfoModule = new CloudInfeedInfoModule(m_TextProvider, m_Services.Backend.Graph);
        }

        /// <summary>
        /// Yields one placement. Because this is an iterator, its body runs on enumeration and
        /// reads m_Services and the other fields at that moment, not when the method is called.
        /// </summary>
        public override IEnumerable<PluginCommandPlacement> GetPluginCommandPlacements()
        {
            yield return new SitopReturnToLoadButtonPluginCommandPlacement(
                m_PluginCommandFactory,
                m_Services.Backend.ContextProvider,
                m_Services.Platform.NavigationService,
                m_Services.Backend.Graph,
                m_TextProvider,
                m_MainCircuitEnvironments);
        }

        public override IQuadatoExportDataProvider GetQuadatoExportDataProvider()
        {
            return m_QuadatoExportDataProvider;
        }

        /// <summary>
        /// Called for each loaded project. The version, version name and build configuration go
        /// into the storage keyed by the plugin Id, so the project records the build that opened
        /// it.
        /// </summary>
        public override void OnProjectedLoaded()
        {
            IPersistentStorage storage = m_Services.Backend.StorageContainer.GetStorage(Id);
            storage.SetValue(Constants.CpdPluginVersionNumberKey, VersionNumber);
            storage.SetValue(Constants.CpdPluginVersionNameKey, VersionName);
            storage.SetValue(Constants.CpdPluginBuildConfigurationKey, Utility.BuildConfiguration);

            // Uses a fresh UserSettings over the same storage and session storage rather than
            // m_UserSettings.
            CreateDefaultSettings(m_Services);

            // A session flag under Constants.CpdMigration decides whether the IEC loads are read
            // from the graph now; when the flag is set, this step is skipped here.
            var migrationNeeded = false;
            m_Services.Backend.SessionStorage.TryGetValue(Constants.CpdMigration, out migrationNeeded);

            if (!migrationNeeded)
            {
                // Only devices matching the IEC electrical load type are passed to the IEC load
                // data provider; UL loads are not read in this method.
                var iecLoads = m_Services.Backend.Graph.GetDevices().Where(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType);
                m_LoadDataProviderIec.InitLoadsFromLoadDevices(iecLoads);
            }

            // Same method group as the UnRegister call in OnProjectClosing. Delegates for the same
            // method on the same instance compare equal, so that call passes a delegate equal to
            // this one.
            m_Services.Backend.TransactionNotification.Register(m_InfeedPositionUpdateInMcv.OnNewInfeedCreation);
            m_GraphHelper.SetFirstLoadedLoadFeederGroupsFromProject(m_Services.Backend.Graph);
            m_CpdModules?.CpdAssistantModule?.EnableCpdAssistant(true); // inform module to start CPD Assistant

            // Runs last, after loads, the infeed handler and the first load feeder groups are in
            // place; a null checker is skipped.
            m_PersistedStatusChecker?.CheckForPersistedStatusMessages(m_Services.Backend.Graph);
        }

        /// <summary>
        /// Disposes open databases and deletes loads and feeders before the m_Services check; the
        /// session cleanup, handler removal and assistant shutdown run only when services exist.
        /// </summary>
        public override void OnProjectClosing()
        {
            Siemens.Dalrilin.PmdDataLib.Common.PmdHelper.DisposeOpenDatabases();
            m_LoadDataProviderIec.DeleteAllLoads();
            m_MainCircuitEnvironments.Iec.DeleteAllFeeders();
            m_MainCircuitEnvironments.Ul.DeleteAllFeeders();

            if (m_Services == null)
            {
                return;
            }

            // Zoom values live in session storage: one global key for the main circuit view and
            // one key per infeed group, removed for each group in the list returned by the IEC
            // infeed helper.
            m_Services.Backend.SessionStorage?.Remove("MainCircuitZoomPercentage");
            var mainCircuitNavigationLists = m_InfeedHelperIec?.GetInfeedList(m_Services.Backend.Graph);
            if (mainCircuitNavigationLists != null)
            {
                foreach (var navigationList in mainCircuitNavigationLists)
                {
                    m_Services.Backend.SessionStorage?.Remove(navigationList.Group, "CircuitZoomPercentage");
                }
            }

            // Undoes the registration made in OnProjectedLoaded; the assistant is switched off
            // afterwards.
            m_Services.Backend.TransactionNotification?.UnRegister(m_InfeedPositionUpdateInMcv.OnNewInfeedCreation);
            m_CpdModules?.CpdAssistantModule?.EnableCpdAssistant(false); // inform module to stop CPD Assistant
        }

        /// <summary>
        /// Returns true without asking when no migration is needed. Otherwise the result is
        /// whatever AskUserToConfirmMigration returns for that migration result.
        /// </summary>
        public override bool CanGraphBeLoaded(IReadOnlyGraph graph, Version sourceVersion, Version appVersion)
        {
            OverallMigrationNeededResult migrationNeeded = m_ProjectMigrator.NeedsMigration(graph, sourceVersion);
            return !migrationNeeded.MigrationNeeded || m_ProjectMigrator.AskUserToConfirmMigration(migrationNeeded);
        }

        /// <summary>
        /// Migration runs on the writable graph; the source and app versions are not passed on, and
        /// nothing happens if the migrator was never created.
        /// </summary>
        public override void RepairSolutionGraph(IGraph graph, Version sourceVersion, Version appVersion)
        {
            m_ProjectMigrator?.Migrate(graph);
        }

        /// <summary>
        /// Yields four entries. Position values 11, 12 and 13 go to the IEC load feeder, UL load
        /// feeder and IEC fuse entries in the industrial controls category, while the assistant
        /// entry takes none. As an iterator, it reads the fields when enumerated.
        /// </summary>
        public override IEnumerable<PluginCatalogEntry> GetCatalogEntries()
        {
            yield return new LoadFeederIecCatalogEntry(CatalogEntry.IndustrialControls, position: 11, m_InfeedHelperIec, m_Services.Platform.NavigationService, m_PluginCommandFactory);
            yield return new LoadFeederUlCatalogEntry(CatalogEntry.IndustrialControls, position: 12, m_InfeedHelperUl, m_Services.Platform.NavigationService, m_PluginCommandFactory);
            yield return new CpdAssistantCatalogEntry(m_Services, m_CpdModules?.CpdAssistantModule);
            yield return new FuseIecCatalogEntry(CatalogEntry.IndustrialControls,
                                                 position: 13,
                                                 new FuseIecDeviceCreator(m_Services.Backend.NameService, m_Services.Backend.StatusCalculationService, m_PluginCommandFactory),
                                                 m_Services.Platform.NavigationService);
        }

        public override IEnumerable<PluginModule> GetProgramModules()
        {
            // Relies on m_CpdModules and on the static module set at the end of OnConfigured, so
            // it needs OnConfigured to have run.
            return m_CpdModules.GetSupportedModules().Append(CpdCloudGroupTypes.InfeedInfoModule);
        }

        public override IEnumerable<PluginDeviceType> GetDeviceTypes()
        {
            // Product device types first, followed by the cloud device types from a static list.
            return m_CpdDeviceTypes.GetSupportedDeviceTypes().Concat(CpdCloudDeviceTypes.DeviceTypes);
        }

        public override IEnumerable<ExtensibleGroupType> GetExtensibleGroupTypes()
        {
            return m_GroupTypes.GetSupportedExtensibleGroupTypes().Concat(CpdCloudGroupTypes.GroupTypes);
        }

        public override string GetText(string textId, CultureInfo culture)
        {
            return TextProvider.GetText(textId, culture);
        }

        public override IEnumerable<DisclaimerInfo> GetDisclaimers()
        {
            return m_DisclaimerService.GetDisclaimerInfo().Yield();
        }

        /// <summary>
        /// Overwrites these fields for tests. Any parameter left out becomes null, so a call that
        /// passes only services also clears the load data provider, graph helper, validator,
        /// migrator and the rest.
        /// </summary>
        internal void InjectTestInstances(
            ICpdServiceContainer services = null,
            ILoadDataProviderIec loadDataProvider = null,
            Siemens.Dalrilin.CPD.Common.CommonInterfaces.IGraphHelper graphHelper = null,
            IProjectValidator projectValidator = null,
            IProjectMigrationManager projectMigrator = null,
            IDisclaimerService disclaimerService = null,
            ICpdMainCircuitEnvironments mainCircuitEnvironments = null,
            AutoCableDimensioningCalculatorIec autoCableDimensioningCalculatorIec = null,
            AutoCableDimensioningCalculatorUl autoCableDimensioningCalculatorUl = null,
            IPersistedStatusChecker migrationStatusChecker = null)
        {
            m_Services = services;
            m_LoadDataProviderIec = loadDataProvider;
            m_GraphHelper = graphHelper;
            m_ProjectValidator = projectValidator;
            m_ProjectMigrator = projectMigrator;
            m_DisclaimerService = disclaimerService;
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_AutoCableDimensioningCalculatorIec = autoCableDimensioningCalculatorIec;
            m_AutoCableDimensioningCalculatorUl = autoCableDimensioningCalculatorUl;
            m_PersistedStatusChecker = migrationStatusChecker;
        }


        /// <summary>
        /// Creates each transaction handler and registers its OnChange with the backend's
        /// transaction notification, in the sequence listed. Every handler is built from fields set
        /// earlier in OnConfigured, including m_CableDimensioningController for the last one.
        /// </summary>
        private void RegisterTransactionNotificationListners()
        {
            CreateAndRegisterTransactionValidationHandlerIec();
            CreateAndRegisterTransactionValidationHandlerUl();
            CreateAndRegisterLoadIecDeviceValidator();
            CreateAndRegisterLoadUlDeviceValidator();
            CreateAndRegisterPotentialLossOfCertificateChecker();
            CreateAndRegisterFeederIecValidator();
            CreateAndRegisterFeederUlValidator();
            CreateAndRegisterAutoAccessoriesCreatorIec();
            CreateAndRegisterAutoAccessoriesCreatorUl();
            CreateAndRegisterFuseIecDeviceValidator();
            CreateAndRegisterLoadGroupValidator();
            CreateAndRegisterLoadGroupCbDeviceValidator();
            CreateAndRegisterMainSwitchDeviceValidator();
            CreateRegisterAutoLoadGroupCableDim();
        }

        /// <summary>
        /// Load group checks use the hybrid starter helper, both environments, status calculation,
        /// the IEC infeed helper and texts.
        /// </summary>
        private void CreateAndRegisterLoadGroupValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_HybridStarterHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);

            var loadGroupValidator = new LoadGroupValidator(
                m_HybridStarterHelper,
                m_MainCircuitEnvironments,
                m_Services.Backend.StatusCalculationService,
                m_InfeedHelperIec,
                m_TextProvider);

            m_Services.Backend.TransactionNotification.Register(loadGroupValidator.OnChange);
        }

        /// <summary>
        /// Built only from status calculation, both environments and the graph helper.
        /// </summary>
        private void CreateAndRegisterPotentialLossOfCertificateChecker()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            var validator = new PotentialLossOfCertificateChecker(
                m_Services.Backend.StatusCalculationService,
                m_MainCircuitEnvironments,
                m_GraphHelper);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// UL counterpart of the IEC creator below; both share m_AccessoriesCreators, statistics
        /// and naming, and differ only in the environment passed.
        /// </summary>
        private void CreateAndRegisterAutoAccessoriesCreatorUl()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_Statistics);
            ArgumentValidator.AssertNotNull(() => m_AccessoriesCreators);

            var validator = new AutoAccessoriesCreatorUl(
                m_GraphHelper,
                m_MainCircuitEnvironments.Ul,
                m_Services.Backend.StatusCalculationService,
                m_Services.Backend.NameService,
                m_Statistics,
                m_AccessoriesCreators);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        private void CreateAndRegisterAutoAccessoriesCreatorIec()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_Statistics);
            ArgumentValidator.AssertNotNull(() => m_AccessoriesCreators);

            var validator = new AutoAccessoriesCreatorIec(
                m_GraphHelper,
                m_MainCircuitEnvironments.Iec,
                m_Services.Backend.StatusCalculationService,
                m_Services.Backend.NameService,
                m_Statistics,
                m_AccessoriesCreators);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// Uses the IEC load group circuit breaker repository and the IEC infeed helper together
        /// with status calculation and texts.
        /// </summary>
        private void CreateAndRegisterLoadGroupCbDeviceValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadGroupCbIecRepository);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);

            var validator =
                new LoadGroupCbDeviceValidator(
                        m_Services.Backend.StatusCalculationService,
                        m_GraphHelper,
                        m_LoadGroupCbIecRepository,
                        m_InfeedHelperIec,
                        m_TextProvider);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// Takes the fuse holder creator from the shared accessory creators and the same fuse
        /// selector the accessory creators were built with.
        /// </summary>
        private void CreateAndRegisterFuseIecDeviceValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_AccessoriesCreators);
            ArgumentValidator.AssertNotNull(() => m_IecFuseSelector);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            var validator = new FuseIecDeviceValidator(
                m_MainCircuitEnvironments.Iec,
                m_GraphHelper,
                m_AccessoriesCreators.FuseHolderCreator,
                m_IecFuseSelector,
                m_Services.Backend.StatusCalculationService);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// One handler instance receives both repositories and both infeed helpers, so the IEC and
        /// UL sides share it.
        /// </summary>
        private void CreateAndRegisterMainSwitchDeviceValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainSwitchIecRepository);
            ArgumentValidator.AssertNotNull(() => m_MainSwitchUlRepository);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperUl);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);

            var validator = new MainSwitchDeviceValidator(
                        m_Services.Backend.StatusCalculationService,
                        m_GraphHelper,
                        m_MainSwitchIecRepository,
                        m_MainSwitchUlRepository,
                        m_InfeedHelperIec,
                        m_InfeedHelperUl,
                        m_MainCircuitEnvironments,
                        m_CpdDataProvider,
                        m_TextProvider);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// UL feeder checks need only the UL environment and the graph helper.
        /// </summary>
        private void CreateAndRegisterFeederUlValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            var validator = new FeederUlValidator(m_MainCircuitEnvironments.Ul, m_GraphHelper);
            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// The IEC feeder validator also needs the load data provider, data provider, load helper
        /// and culture provider, unlike its UL counterpart.
        /// </summary>
        private void CreateAndRegisterFeederIecValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_SinamicsLoadHelper);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);

            var validator = new FeederIecValidator(
                m_MainCircuitEnvironments.Iec,
                m_Services.Backend.StatusCalculationService,
                m_LoadDataProviderIec,
                m_CpdDataProvider,
                m_SinamicsLoadHelper,
                m_GraphHelper,
                m_Services.Backend.CultureProvider);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        private void CreateAndRegisterLoadUlDeviceValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadUlValidator);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            var validator = new LoadUlDeviceValidator(
                m_MainCircuitEnvironments.Ul,
                m_LoadUlValidator,
                m_Services.Backend.StatusCalculationService,
                m_GraphHelper);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// The frequency converter providers are cast to ILineSideDeviceProvider; the cast throws
        /// InvalidCastException if the object from InitFrequenzyDeviceProviders does not implement
        /// that interface.
        /// </summary>
        private void CreateAndRegisterLoadIecDeviceValidator()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadIecValidator);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);
            ArgumentValidator.AssertNotNull(() => m_SinamicsLoadHelper);
            ArgumentValidator.AssertNotNull(() => m_FrequencyConverterDeviceProviders);

            var validator = new LoadIecDeviceValidator(
                m_MainCircuitEnvironments.Iec,
                m_LoadIecValidator,
                m_Services.Backend.StatusCalculationService,
                m_GraphHelper,
                m_LoadDataProviderIec,
                m_SinamicsLoadHelper,
                m_Services.Backend.CultureProvider,
                (ILineSideDeviceProvider)m_FrequencyConverterDeviceProviders);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// The UL handler combines the UL environment, status calculation, UL load data and
        /// validator, the UL infeed helper and the graph helper.
        /// </summary>
        private void CreateAndRegisterTransactionValidationHandlerUl()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadUlValidator);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderUl);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperUl);
            ArgumentValidator.AssertNotNull(() => m_FrequencyConverterDeviceProviders);


            var handler = new TransactionValidationHandlerUl(
                m_MainCircuitEnvironments.Ul,
                m_Services.Backend.StatusCalculationService,
                m_LoadDataProviderUl,
                m_LoadUlValidator,
                m_InfeedHelperUl,
                m_GraphHelper);

            m_Services.Backend.TransactionNotification.Register(handler.OnChange);
        }

        /// <summary>
        /// Unlike the UL handler, the IEC handler receives the whole service container and the
        /// culture provider.
        /// </summary>
        private void CreateAndRegisterTransactionValidationHandlerIec()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadIecValidator);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);

            var handler = new TransactionValidationHandlerIec(
                m_MainCircuitEnvironments.Iec,
                m_Services,
                m_LoadDataProviderIec,
                m_LoadIecValidator,
                m_InfeedHelperIec,
                m_GraphHelper,
                m_Services.Backend.CultureProvider);

            m_Services.Backend.TransactionNotification.Register(handler.OnChange);

        }

        /// <summary>
        /// Needs the controller from InitCableDimensioningStuff, so that method must run before
        /// RegisterTransactionNotificationListners.
        /// </summary>
        private void CreateRegisterAutoLoadGroupCableDim()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_LoadGroupCbIecRepository);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_CableDimensioningController);

            var validator =
                new AutoLoadGroupCableDimensioningCalculatorIec(
                    m_LoadGroupCbIecRepository,
                    m_MainCircuitEnvironments.Iec,
                    m_Services.Backend.StatusCalculationService,
                    m_CpdDataProvider,
                    m_CableDimensioningController,
                    m_GraphHelper);

            m_Services.Backend.TransactionNotification.Register(validator.OnChange);
        }

        /// <summary>
        /// Builds the frequency converter device providers. With the integration feature flag off,
        /// a set built with no providers is returned and no listeners are registered. With it on,
        /// external and debug providers come from the resolver when present, while the drive and
        /// manually defined providers are always created.
        /// </summary>
        private IFrequencyConverterDeviceProviders InitFrequenzyDeviceProviders(IResolver resolver)
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_CpdFeatureService);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);

            if (!m_CpdFeatureService.IsEnabled<EnableSizerIntegrationFeatureFlag>())
                return new FrequencyConverterDeviceProviders();

            // A null resolver or a null TryResolve result leaves this null, and the wrapper is
            // only created around a resolved provider.
            var externalLineSideDevicesProvider = resolver?.TryResolve<ILineSideDeviceProvider>();
            var sizerLineSideDeviceProvider = externalLineSideDevicesProvider == null
                ? null
                : new SizerLineSideDeviceProviderWrapper(externalLineSideDevicesProvider);

            // The as cast leaves the debug provider null when the resolved object is not an
            // IFrequencyConverterDeviceProvider, so the result may be built with nulls in the
            // first and third positions.
            var debugLineSideDeviceProvider = resolver?.TryResolve<IDebugLineSideDeviceProvider>() as IFrequencyConverterDeviceProvider;

            var dtDriveProvider =
                new DtDrivesDeviceProvider(
                    m_Services.Backend.Graph,
                    m_MainCircuitEnvironments,
                    m_Services.Backend.DeviceFactory,
                    m_Services.Backend.NameService);

            // The listener holds the drive provider and the IEC load data provider and is
            // registered for transaction notifications below.
            var dtDriveListener = new DtDrivesGraphListener(dtDriveProvider, m_LoadDataProviderIec);
            var manuallyDefinedVfdDeviceProvider = new ManuallyDefinedVfdDeviceProvider(m_MainCircuitEnvironments, m_Services.Backend.Graph);
            var result = new FrequencyConverterDeviceProviders(
                sizerLineSideDeviceProvider,
                dtDriveProvider,
                debugLineSideDeviceProvider,
                manuallyDefinedVfdDeviceProvider);

            m_Services.Backend.TransactionNotification.Register(dtDriveListener.OnGraphChange);

            // The wrapper exists exactly when the external provider was resolved, so this check
            // also keeps the registration from dereferencing a null wrapper.
            if (externalLineSideDevicesProvider != null)
            {
                m_Services.Backend.TransactionNotification.Register(sizerLineSideDeviceProvider.OnGraphChange);
            }

            return result;
        }

        /// <summary>
        /// Both environments share the defaults, status calculation service, graph and command
        /// factory; the container object combines them with the graph.
        /// </summary>
        private void InitMainCircuitEnviroment()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitDefaults);
            ArgumentValidator.AssertNotNull(() => m_PluginCommandFactory);

            var environmentIec = new CpdMainCircuitEnvironmentIec(
                                                                m_MainCircuitDefaults,
                                                                m_Services.Backend.StatusCalculationService,
                                                                m_Services.Backend.Graph,
                                                                m_PluginCommandFactory);
            var environmentUl = new CpdMainCircuitEnvironmentUl(
                                                             m_MainCircuitDefaults,
                                                             m_Services.Backend.StatusCalculationService,
                                                             m_Services.Backend.Graph,
                                                             m_PluginCommandFactory);
            m_MainCircuitEnvironments = new CpdMainCircuitEnvironments(environmentIec, environmentUl, m_Services.Backend.Graph);
        }

        /// <summary>
        /// The view factory creates a new DisclaimerFeatureMessageView on each call and sets the
        /// given object as its DataContext; the disclaimer service receives the factory, not a
        /// view.
        /// </summary>
        private void InitDisclaimerService()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_UserSettings);
            ArgumentValidator.AssertNotNull(() => m_CpdFeatureService);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);

            Func<object, object> createMessageViewFunc = dataContext =>
            {
                var ctrl = new DisclaimerFeatureMessageView();
                ctrl.DataContext = dataContext;
                return ctrl;
            };

            m_DisclaimerService = new CpdDisclaimerService(
                m_Services.Platform.PopupService,
                m_UserSettings,
                m_CpdFeatureService,
                m_TextProvider,
                m_Services.Backend.SessionStorage,
                createMessageViewFunc);
        }

        /// <summary>
        /// Creates the project migration manager with every version migrator of the product, oldest first, so
        /// CanGraphBeLoaded and the project load can check and migrate a project from an earlier version.
        /// </summary>
        private void InitProjectMigrators()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            // Two arguments are read with ?., so a null frequency converter set or accessory
            // creator set passes null to those migrators instead of throwing here.
            var migrators = new List<IProjectMigrator>
            {
                new BeforeFp1Migrator(m_Services, m_LoadDataProviderIec, m_TextProvider),
                new BeforeFp2Migrator(m_Services, m_LoadDataProviderIec, m_TextProvider),
                new BeforeFp3Migrator(m_Services, m_InfeedHelperUl, m_MainSwitchIecRepository),
                new BeforeFp3_1Migrator(m_Services.Backend.MainCircuitEnvironment3, m_InfeedHelperIec, m_MainCircuitEnvironments.Iec, m_LoadDataProviderIec, m_FeederIecRepository, m_FeederUlRepository),
                new BeforeFp4Migrator(m_MainSwitchIecRepository, m_MainSwitchUlRepository, m_LoadDataProviderIec, m_LoadDataProviderUl, m_InfeedHelperIec, m_FeederIecRepository, m_TextProvider),
                new BeforeFp4Upd1Migrator(m_MainCircuitEnvironments.Iec),
                new BeforeFp4_1Migrator(m_InfeedHelperIec, m_MainCircuitEnvironments.Iec, m_LoadDataProviderIec),
                new BeforeFp5Migrator(m_HybridStarterHelper, m_MainCircuitEnvironments, m_TextProvider),
                new BeforeFp5_1Migrator(m_MainCircuitEnvironments, m_LoadDataProviderIec),
                new BeforeFp6Migrator(m_MainCircuitEnvironments, m_LoadDataProviderIec, m_LoadDataProviderUl),
                new BeforeFp6_1Migrator(m_MainCircuitEnvironments, m_LoadDataProviderIec, m_LoadDataProviderUl),
                new BeforeFp6_3_Upd1Migrator(m_MainSwitchIecRepository, m_MainSwitchUlRepository, m_MainCircuitEnvironments, m_InfeedHelperIec, m_InfeedHelperUl),
                new BeforeFp6_4Migrator(m_MainCircuitEnvironments.Iec, m_LoadDataProviderIec),
                new BeforeFp6_4_Upd5Migrator(m_MainCircuitEnvironments.Iec),
                new BeforeFp6_4_Upd8ProjectLoadMigrator(m_LoadDataProviderIec, m_FrequencyConverterDeviceProviders?.Sizer),
                new BeforeFp6_4_Upd9Migrator(m_MainCircuitEnvironments.Iec, m_Services.Backend),
                new BeforeFp6_4_Upd10Migrator(m_FeederIecRepository, m_Services.Backend.SessionStorage, m_MainSwitchIecRepository, m_InfeedHelperIec),
                new BeforeFp6_4_Upd11Migrator(m_MainCircuitEnvironments, m_AccessoriesCreators?.FuseHolderCreator, m_IecFuseSelector, m_Services.Backend.StatusCalculationService),
            };
            // The manager receives the popup service together with the list; CanGraphBeLoaded and
            // RepairSolutionGraph both use the manager built here.
            m_ProjectMigrator = new ProjectMigrator(m_Services.Platform.PopupService, migrators);
        }

        /// <summary>
        /// Copies the current field values into the argument objects, so this must run after
        /// InitCpdService and the other Init steps; a field still null at this point stays null for
        /// the modules.
        /// </summary>
        private CpdModuleArguments GetCpdModulesArgs()
        {
            return new CpdModuleArguments
            {
                Services = new CpdModuleServicesArgument
                {
                    CpdService = m_CpdService,
                    Services = m_Services,
                    IecFuseSelector = m_IecFuseSelector,
                    PluginCommandFactory = m_PluginCommandFactory,
                    MainCircuitEnvironments = m_MainCircuitEnvironments,
                },
                Creators = new CpdModulesCreatorArguments
                {
                    FeederDevicesCreatorIec = m_FeederDevicesCreatorIec,
                    FeederDevicesCreatorUl = m_FeederDevicesCreatorUl,
                    AccessoriesCreators = m_AccessoriesCreators
                },
                DataProvider = new CpdModuleDataProviderArguments
                {
                    LoadDataProviderIec = m_LoadDataProviderIec,
                    LoadDataProviderUl = m_LoadDataProviderUl
                },
                Repositories = new CpdModuleRepositoriesArguments
                {
                    MainSwitchIecRepository = m_MainSwitchIecRepository,
                    MainSwitchUlRepository = m_MainSwitchUlRepository,
                    LodGroupCbIecRepository = m_LoadGroupCbIecRepository
                },
                Helpers = new CpdModulesHelpersArguments
                {
                    InfeedIecHelper = m_InfeedHelperIec,
                    InfeedUlHelper = m_InfeedHelperUl,
                    GraphHelper = m_GraphHelper,
                    HybridStarterHelper = m_HybridStarterHelper
                }
            };
        }

        /// <summary>
        /// Static, so it depends only on the passed services. It builds a separate UserSettings
        /// over the project's storage and calls InitValues on it.
        /// </summary>
        private static void CreateDefaultSettings(ICpdServiceContainer services)
        {
            ArgumentValidator.AssertNotNull(() => services);

            var defaultSettings = new UserSettings(services.Backend.StorageContainer, services.Backend.SessionStorage);

            defaultSettings.InitValues();
        }

        /// <summary>
        /// The frequency converter providers are stored first because the load helper takes them;
        /// the wildcard helper is built from the culture provider.
        /// </summary>
        private SinamicsWildcardSelectionHelper InitSinamicsHelper(IResolver resolver)
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);

            m_FrequencyConverterDeviceProviders = InitFrequenzyDeviceProviders(resolver);
            var sinamicsWildcardSelectionHelper = new SinamicsWildcardSelectionHelper(m_Services.Backend.CultureProvider);
            m_SinamicsLoadHelper = new SinamicsLoadHelper(
                m_FrequencyConverterDeviceProviders,
                m_MainCircuitEnvironments,
                m_LoadDataProviderIec,
                sinamicsWildcardSelectionHelper);

            return sinamicsWildcardSelectionHelper;
        }

        /// <summary>
        /// IEC and UL each get a helper and an auto calculator. Only the IEC helper gets user
        /// settings and the feature service; both calculators share statistics, data provider,
        /// graph helper and disclaimer service.
        /// </summary>
        private void InitCableDimensioningStuff()
        {
            ArgumentValidator.AssertNotNull(() => m_UserSettings);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_LoadIecValidator);
            ArgumentValidator.AssertNotNull(() => m_CpdFeatureService);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_Statistics);
            ArgumentValidator.AssertNotNull(() => m_GraphHelper);
            ArgumentValidator.AssertNotNull(() => m_DisclaimerService);
            ArgumentValidator.AssertNotNull(() => m_LoadUlValidator);

            // The controller depends only on user settings; the load group cable dimensioning
            // handler registered later uses it.
            m_CableDimensioningController = new CableDimensioningController(m_UserSettings);
            m_CableDimensioningHelperIec = new CableDimensioningHelperIec(
                                                        m_CpdDataProvider,
                                                        m_UserSettings,
                                                        m_LoadIecValidator,
                                                        m_CpdFeatureService);
            m_AutoCableDimensioningCalculatorIec = new AutoCableDimensioningCalculatorIec(
                                                                    m_MainCircuitEnvironments.Iec,
                                                                    m_Statistics,
                                                                    m_CableDimensioningHelperIec,
                                                                    m_CpdDataProvider,
                                                                    m_GraphHelper,
                                                                    m_DisclaimerService);
            m_CableDimensioningHelperUl = new CableDimensioningHelperUl(m_CpdDataProvider, m_LoadUlValidator);
            m_AutoCableDimensioningCalculatorUl = new AutoCableDimensioningCalculatorUl(
                                                                    m_MainCircuitEnvironments.Ul,
                                                                    m_Statistics,
                                                                    m_CableDimensioningHelperUl,
                                                                    m_CpdDataProvider,
                                                                    m_GraphHelper,
                                                                    m_DisclaimerService);
        }

        private void InitCpdService()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_LoadValidator);
            ArgumentValidator.AssertNotNull(() => m_DisclaimerService);
            ArgumentValidator.AssertNotNull(() => m_CpdFeatureService);
            ArgumentValidator.AssertNotNull(() => m_SinamicsLoadHelper);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperUl);
            ArgumentValidator.AssertNotNull(() => m_Statistics);

            // One navigator is shared by the assistant and CpdService. CpdService receives the
            // assistant, and the project tree listeners later read m_CpdService?.Assistant.
            var navigator = new Navigator(m_Services);
            var assistant = new CPD.CpdAssistant.Model.CpdAssistant(
                                    m_Services,
                                    m_TextProvider,
                                    m_CpdDataProvider,
                                    m_LoadValidator,
                                    navigator,
                                    m_InfeedHelperIec,
                                    m_InfeedHelperUl,
                                    m_Statistics,
                                    MainCircuitBasicViewSubModule.ReferenceInstance);
            // A new Notification object is created for this service alone.
            m_CpdService = new CpdService(
                                    navigator,
                                    m_TextProvider,
                                    m_CpdDataProvider,
                                    m_LoadValidator,
                                    m_Services.Platform.PopupService,
                                    m_DisclaimerService,
                                    m_CpdFeatureService,
                                    m_Services.Backend.SessionStorage,
                                    new Notification(),
                                    m_Services.Backend.ChangeTracker,
                                    m_Services.Backend.StatusCalculationService,
                                    m_Services.Backend.Graph,
                                    m_SinamicsLoadHelper,
                                    m_Statistics,
                                    assistant);
        }

        private void RegisterReportingListners()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_CpdService);
            ArgumentValidator.AssertNotNull(() => m_AccessoriesCreators);
            ArgumentValidator.AssertNotNull(() => m_MainSwitchIecRepository);
            ArgumentValidator.AssertNotNull(() => m_MainSwitchUlRepository);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_Statistics);
            ArgumentValidator.AssertNotNull(() => m_DisclaimerService);
            ArgumentValidator.AssertNotNull(() => m_HybridStarterHelper);

            // The report object creator combines the service, accessory creators, repositories and
            // helpers; the provider registered with reporting wraps it together with statistics
            // and the disclaimer service.
            var objectCreator = new ReportObjectCreator(m_Services,
                                                        m_CpdService,
                                                        m_AccessoriesCreators,
                                                        m_MainSwitchIecRepository,
                                                        m_MainSwitchUlRepository,
                                                        m_InfeedHelperIec,
                                                        m_HybridStarterHelper);

            m_Services.Backend.Reporting.Register(new CpdReportProvider(objectCreator, m_Statistics, m_DisclaimerService));
        }

        private void RegisterProjectTreeListners()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperUl);
            ArgumentValidator.AssertNotNull(() => m_Statistics);
            ArgumentValidator.AssertNotNull(() => m_HybridStarterHelper);


            // ?. on m_CpdService would give these listeners a null assistant if the service were
            // missing; in OnConfigured it is created earlier.
            var loadFeederIecMovedInProjectTreeListener = new LoadFeederIecMovedInProjectTreeListener(m_MainCircuitEnvironments, m_Statistics, m_InfeedHelperIec, m_HybridStarterHelper, m_CpdService?.Assistant);
            var loadFeederUlMovedInProjectTreeListener = new LoadFeederUlMovedInProjectTreeListener(m_MainCircuitEnvironments, m_Statistics, m_InfeedHelperUl, m_HybridStarterHelper, m_CpdService?.Assistant);
            var et200SpMovedInProjectTreeListener = new ET200SpMovedInProjectTreeListener(m_MainCircuitEnvironments, m_HybridStarterHelper);

            m_Services.Backend.ProjectTree.AddListener(loadFeederIecMovedInProjectTreeListener);
            m_Services.Backend.ProjectTree.AddListener(loadFeederUlMovedInProjectTreeListener);
            m_Services.Backend.ProjectTree.AddListener(et200SpMovedInProjectTreeListener);

            // The same IEC listener instance is added to the project tree and handed to the IEC
            // infeed helper, so both share it.
            m_InfeedHelperIec.RegisterProjectTreeListener(loadFeederIecMovedInProjectTreeListener);
        }
           
        private void RegisterChangeTrackingListners()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_AutoCableDimensioningCalculatorIec);
            ArgumentValidator.AssertNotNull(() => m_AutoCableDimensioningCalculatorUl);
            ArgumentValidator.AssertNotNull(() => m_HashesChecker);

            // Six change tracking listeners are registered below; the validation listener also
            // gets both auto cable dimensioning calculators, which are registered on their own as
            // well.
            var contactorChecker = new ContactorChecker(m_MainCircuitEnvironments, m_Services.Backend.StatusCalculationService);
            var projectValidationGraphListener = new ProjectValidationGraphListener(m_ProjectValidator, m_TextProvider, m_Services.Platform.PopupService, m_AutoCableDimensioningCalculatorIec, m_AutoCableDimensioningCalculatorUl);
            var cpdCloudProjectListener = new CpdCloudProjectListener(m_Services.Backend.Graph, m_Services.Backend.StatusCalculationService, m_Statistics);

            m_Services.Backend.ChangeTracker.RegisterListener(m_AutoCableDimensioningCalculatorIec);
            m_Services.Backend.ChangeTracker.RegisterListener(m_AutoCableDimensioningCalculatorUl);
            m_Services.Backend.ChangeTracker.RegisterListener(m_HashesChecker);
            m_Services.Backend.ChangeTracker.RegisterListener(contactorChecker);
            m_Services.Backend.ChangeTracker.RegisterListener(projectValidationGraphListener);
            m_Services.Backend.ChangeTracker.RegisterListener(cpdCloudProjectListener);
        }

        private void InitWorkarounds()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_CpdService);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperIec);
            ArgumentValidator.AssertNotNull(() => m_InfeedHelperUl);
            ArgumentValidator.AssertNotNull(() => m_AccessoriesCreators);
            ArgumentValidator.AssertNotNull(() => m_PluginCommandFactory);
            ArgumentValidator.AssertNotNull(() => m_CpdDataProvider);
            ArgumentValidator.AssertNotNull(() => m_DalrilinSqlCurveDataProvider);
            ArgumentValidator.AssertNotNull(() => m_QuadatoExportDataProvider);

            // These are static properties, so every instance of those types shares them and a
            // later configured plugin instance overwrites the values set here.
            FeederModelBase.Graph = m_Services.Backend.Graph;
            TranslatedTextControl.TextProvider = m_TextProvider;

            m_SilentTstController.Init(
                m_Services,
                m_MainCircuitEnvironments,
                m_CpdService,
                m_InfeedHelperIec,
                m_InfeedHelperUl,
                m_AccessoriesCreators,
                m_PluginCommandFactory);
            // The infeed position updater exists since construction but only gets its data
            // provider here, at the end of OnConfigured.
            m_InfeedPositionUpdateInMcv.CpdDataProvider = m_CpdDataProvider;
            LinkProjectTreeCommand.NavigationService = m_Services.Platform.NavigationService;

            var infeedQuadatoExportDataProvider = new InfeedGroupQuadatoExportDataProvider();
            // The control devices export provider is used both directly and inside the load feeder
            // export provider, so both paths share one instance.
            var controlDevicesQuadatoExportDataProvider =
                new ControlDevicesGroupQuadatoExportDataProvider(
                                    m_CpdDataProvider,
                                    m_MainCircuitEnvironments,
                                    m_AccessoriesCreators,
                                    m_HybridStarterHelper,
                                    m_Services.Backend.Graph);
            var loadFeederQuadatoExportDataProvider = new LoadFeederGroupQuadatoExportDataProvider(controlDevicesQuadatoExportDataProvider);
            var deviceInFeederQuadatoExportProvider = new DeviceInFeederQuadatoExportProvider(m_MainCircuitEnvironments, m_CpdDataProvider, m_DalrilinSqlCurveDataProvider, m_AccessoriesCreators);

            // Four sub-providers are built here. The export provider returned by
            // GetQuadatoExportDataProvider is the same instance created with the field, and it only
            // becomes usable after this call.
            m_QuadatoExportDataProvider.Initialize(
                infeedQuadatoExportDataProvider,
                controlDevicesQuadatoExportDataProvider,
                deviceInFeederQuadatoExportProvider,
                loadFeederQuadatoExportDataProvider);
        }

        private void InitLoadValidators(SinamicsWildcardSelectionHelper sinamicsWildcardSelectionHelper)
        {
            ArgumentValidator.AssertNotNull(() => m_SinamicsLoadHelper);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => sinamicsWildcardSelectionHelper);

            // The UL validator is built without arguments; the combined validator holds the IEC
            // and UL validators it is given.
            m_LoadIecValidator = new LoadIecValidator(m_MainCircuitEnvironments.Iec, m_SinamicsLoadHelper, sinamicsWildcardSelectionHelper);
            m_LoadUlValidator = new LoadUlValidator();
            m_LoadValidator = new LoadValidator(m_LoadIecValidator, m_LoadUlValidator);
        }

        private void InitLoadDataProviders()
        {
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);

            // Each provider is bound to its own standard's environment, which must already exist.
            m_LoadDataProviderIec = new LoadDataProviderIec(m_MainCircuitEnvironments.Iec);
            m_LoadDataProviderUl = new LoadDataProviderUl(m_MainCircuitEnvironments.Ul);
        }

        private void InitFeederDevicesCreators()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_TextProvider);
            ArgumentValidator.AssertNotNull(() => m_HybridStarterHelper);
            ArgumentValidator.AssertNotNull(() => m_IecFuseSelector);

            // The IEC creator needs texts, the hybrid starter helper and the fuse selector; the UL
            // creator gets only the device factory, name service and technical data.
            m_FeederDevicesCreatorIec = new FeederDevicesCreatorIec(
                m_Services.Backend.DeviceFactory,
                m_Services.Backend.NameService,
                m_Services.Backend.TechnicalDataProvider,
                m_TextProvider,
                m_HybridStarterHelper,
                m_IecFuseSelector);

            m_FeederDevicesCreatorUl = new Objects.FeederUl.FeederDevicesCreatorUl(
                m_Services.Backend.DeviceFactory,
                m_Services.Backend.NameService,
                m_Services.Backend.TechnicalDataProvider);
        }

        private void InitLoadFeederGroupCreators()
        {
            ArgumentValidator.AssertNotNull(() => m_Services);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderIec);
            ArgumentValidator.AssertNotNull(() => m_LoadDataProviderUl);
            ArgumentValidator.AssertNotNull(() => m_MainCircuitEnvironments);
            ArgumentValidator.AssertNotNull(() => m_Statistics);

            // Only the IEC group creator receives the device factory; both get their standard's
            // load provider and environment, naming, navigation and statistics.
            m_LoadFeederIecGroupCreator =
                new LoadFeederIecGroupCreator(
                    m_LoadDataProviderIec,
                    m_MainCircuitEnvironments.Iec,
                    m_Services.Backend.NameService,
                    m_Services.Platform.NavigationService,
                    m_Statistics,
                    m_Services.Backend.DeviceFactory);

            m_LoadFeederUlGroupCreator = new LoadFeederUlGroupCreator(
                    m_LoadDataProviderUl,
                    m_MainCircuitEnvironments.Ul,
                    m_Services.Backend.NameService,
                    m_Services.Platform.NavigationService,
                    m_Statistics);
        }
    }
}
