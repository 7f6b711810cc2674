/*
 * Gives a plugin access to backend services through one property each. Some properties ask the
 * injected resolver again on every read. Others build a plugin-specific wrapper on the first read,
 * store it with ??= in a backing field and hand back that same object afterwards. Several wrappers
 * are tied to the plugin instance or to its Id. Because every property except SessionStorage goes
 * through Resolver, the constructor must assign Resolver before any property is read.
 */
#nullable enable
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    using Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;
    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.Plugin.Storage;
    using Cyravex.Base.Prism.SelectionTool.Printing;
    using Cyravex.Base.Services;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Base.Windows.Settings;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.ComponentModel;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Dos;
    using Cyravex.Plugin.MalwareScan;
    using Cyravex.Plugin.MotionControl;
    using Cyravex.Plugin.Product.LoadFeeder2;
    using Cyravex.Shared.FeatureFlag;
    using Cyravex.Structures;
    using IDeviceFactory = Cyravex.Plugin.IDeviceFactory;
    using INameService = Cyravex.Plugin.INameService;
    using IProfinetService = Cyravex.Plugin.IProfinetService;

    public partial class BackendServiceContainer : IBackendServiceContainer
    {
        /// <summary>
        /// The constructor only stores its four arguments and creates session storage; every other
        /// service is resolved or built when a property is first read.
        /// </summary>
        public BackendServiceContainer(TstPlugin pluginInstance, IResolver resolver, ITransactionNotificationService notificationService, IDialogService dialogService)
        {
            _notificationService = notificationService;
            _dialogService = dialogService;
            _pluginInstance = pluginInstance;
            Resolver = resolver;
            // Unlike the other services, session storage is created eagerly, over a new
            // StructuredContext given the name "#in-memory" for each container instance.
            SessionStorage = new PluginPersistentStorage(new StructuredContext("#in-memory"));
        }

        /// <summary>
        /// Built once from the plugin Id and two settings sources resolved at that moment; later
        /// reads return the cached object, even if the resolver's registrations change.
        /// </summary>
        public IApplicationSettings ApplicationSettings => _applicationSettings ??= new ApplicationSettings(_pluginInstance.Id, Resolver.Resolve<ICustomAppSettings>(), Resolver.Resolve<Base.SelectionTool.Settings.IAppSettings>());

        /// <summary>
        /// Not cached here, so each read returns whatever the resolver gives at that time.
        /// </summary>
        public ICatalogDataProvider CatalogDataProvider => Resolver.Resolve<ICatalogDataProvider>();

        public IChangeTracker ChangeTracker => _changeTracker ??= new PluginChangeTracker(Resolver.Resolve<IChangeTrackingService>());

        public ICultureProvider CultureProvider => Resolver.Resolve<ICultureProvider>();

        public IDeviceFactory DeviceFactory => Resolver.Resolve<IDeviceFactory>();

        public IFeatureService Features => Resolver.Resolve<IFeatureService>();

        /// <summary>
        /// Reads CultureProvider, which resolves again, so the culture provider passed in is the
        /// one resolved on the first FileExchange read.
        /// </summary>
        public IFileExchange FileExchange => _fileExchange ??= new FileExchange(_dialogService, _pluginInstance, Resolver.Resolve<IAppDataPathHelper>(), Resolver.Resolve<ILocaleTextService>(), CultureProvider);

        /// <summary>
        /// Each read calls CreateReadAccessor again, so two reads of Graph can yield different
        /// accessor objects.
        /// </summary>
        public IReadOnlyGraph Graph => Resolver.Resolve<IGraphAccessorFactory>().CreateReadAccessor(Resolver.Resolve<IGraphAccessorServices>());

        /// <summary>
        /// Both this property and MainCircuitEnvironment3 resolve the same
        /// IInternalMainCircuitEnvironment registration; that interface inherits both target
        /// interfaces, so the conversions are implicit.
        /// </summary>
        public IMainCircuitEnvironment2 MainCircuitEnvironment2 => Resolver.Resolve<Base.Prism.SelectionTool.Plugin.Product.LoadFeeder.IInternalMainCircuitEnvironment>();

        public Cyravex.Plugin.Product.ElectricalSettings.IMainCircuitEnvironment3 MainCircuitEnvironment3 => Resolver.Resolve<Base.Prism.SelectionTool.Plugin.Product.LoadFeeder.IInternalMainCircuitEnvironment>();

        public IMotionControl MotionControl => _motionControl ??= new PluginMotionControl(Resolver.Resolve<IGraphAccessorServices>());

        public INameService NameService => Resolver.Resolve<INameService>();

        public IPlcConfiguration PlcConfiguration => Resolver.Resolve<IPlcConfiguration>();

        public IPluginCommandProvider PluginCommandProvider => _pluginCommandProvider ??= new PluginCommandProvider(Resolver.Resolve<IPluginRepository>());

        public IPriceService PriceService => Resolver.Resolve<IPriceService>();

        /// <summary>
        /// Virtual, so a derived container can supply a different project tree.
        /// </summary>
        public virtual IProjectTree ProjectTree => Resolver.Resolve<IProjectTree>();

        /// <summary>
        /// Asks IPluginReporting for an object bound to this plugin instance and caches it for the
        /// container's lifetime.
        /// </summary>
        public IReporting Reporting => _reporting ??= Resolver.Resolve<IPluginReporting>().ReportingFor(_pluginInstance);

        public IStatistics Statistics => _statistics ??= new PluginStatisticsService(_pluginInstance.Id, Resolver.Resolve<IStatisticsService>());

        public IStatusCalculationService StatusCalculationService => Resolver.Resolve<IStatusCalculationService>();

        public IPersistentStorageContainer StorageContainer => Resolver.Resolve<IPersistentStorageContainer>();

        public ITechnicalDataProvider TechnicalDataProvider => _technicalDataProvider ??= new PluginTechnicalDataProvider(Resolver.Resolve<IGraphAccessorServices>(), Resolver.Resolve<ICalculationServiceLocator>());

        public ITransactionNotification TransactionNotification => _transactionNotification ??= new PluginTransactionNotification(_notificationService, Resolver.Resolve<IGraphAccessorFactory>(), Resolver.Resolve<IGraphAccessorServices>(), Resolver.Resolve<IChangeTrackingService>());

        /// <summary>
        /// Passes the current value of Graph, so the factory keeps the one read accessor created at
        /// its first construction.
        /// </summary>
        public ITranslatorFactory TranslatorFactory => _translatorFactory ??= new TranslatorFactory(_pluginInstance, CultureProvider, Resolver.Resolve<IProductService>(), Resolver.Resolve<ILocaleAppComponent>(), Resolver.Resolve<ILocaleTextService>(), Resolver.Resolve<IPluginTextProvider>(), Graph, Resolver.Resolve<IPluginRepository>());

        public IUserSettings UserSettings => _userSettings ??= new UserSettings(_pluginInstance.Id, Resolver.Resolve<ICustomUserSettings>());

        public IContextProvider ContextProvider => Resolver.Resolve<IContextProvider>();

        public IDosService DosService => Resolver.Resolve<IDosService>();

        public IMalwareScanService MalwareScanService => Resolver.Resolve<IMalwareScanService>();

        public IDeviceBuilderFactory DeviceBuilderFactory => Resolver.Resolve<IDeviceBuilderFactory>();

        public IFrequencyConverterModuleService FrequencyConverterModuleService => Resolver.Resolve<IFrequencyConverterModuleService>();

        public IProfinetService ProfinetService => Resolver.Resolve<IProfinetService>();
    }
}
